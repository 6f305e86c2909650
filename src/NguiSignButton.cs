/*
 * Wraps an NGUI prompt built from a DragContent child that holds a Sign sprite with a sprite
 * animation and a Text label. The prompt is either loaded from the "Stuff/NguiSignContainer"
 * resource or passed in by the caller. Init looks these children up by name, so they must exist
 * before any other call. Showing, moving and labelling act on DragContent, while SetParent and
 * Destruct act on the whole clip.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

public class NguiSignButton
{
    public GameObject clip;
    private UISprite _signSprite;
    private UILabel _textLabel;
    private UISpriteAnimation _animation;
    private GameObject DragContent;
    private bool _isShow;

    public NguiSignButton()
    {
        clip = GOManager.LoadFromResources("Stuff/NguiSignContainer");
        Init();
    }

    public NguiSignButton(GameObject clip)
    {
        this.clip = clip;
        Init();
    }

    /// <summary>
    /// Reflects only the last SetActive call; it stays false until SetActive is first called.
    /// </summary>
    public bool IsShow
    {
        get { return _isShow; }
    }

    public void Init()
    {
        DragContent = GOManager.GetChildByName(clip, "DragContent");
        GameObject sign = GOManager.GetChildByName(DragContent, "Sign");
        _signSprite = sign.GetComponent<UISprite>();
        _textLabel = GOManager.GetChildByName(DragContent, "Text").GetComponent<UILabel>();
        _animation = sign.GetComponent<UISpriteAnimation>();
    }

    public void SetParent(GameObject parent, Vector3 localPosition)
    {
        clip.transform.parent = parent.transform;
        clip.transform.localScale = Vector3.one;
        clip.transform.localPosition = Vector3.zero;
        DragContent.transform.localScale = Vector3.one;
        SetPosition(localPosition);
        SetText(string.Empty);
    }

    public void Play(string animation, int frameRate = 30)
    {
        _animation.namePrefix = animation;
        _animation.framesPerSecond = frameRate;
        // If the atlas has a sprite named exactly like the animation, it is shown as a still image
        // with the frame rate set to 0. Otherwise the animation plays the sprites whose names
        // begin with that prefix.
        if (_signSprite.atlas.spriteList.Exists(e => e.name == animation))
        {
            _signSprite.spriteName = animation;
            _signSprite.MakePixelPerfect();
            _animation.framesPerSecond = 0;
        }
        else
        {
            _animation.Play();
        }
    }

    public void SetText(string text)
    {
        _textLabel.text = text;
    }

    public void SetActive(bool value)
    {
        // After Destruct DragContent is null, so this method and SetPosition do nothing.
        if (DragContent == null)
        {
            return;
        }
        _isShow = value;
        DragContent.SetActive(value);
    }

    public void SetPosition(Vector3 pos, bool local = true)
    {
        if (DragContent == null)
        {
            return;
        }
        if (local)
        {
            DragContent.transform.localPosition = pos;
        }
        else
        {
            DragContent.transform.position = pos;
        }
    }

    public void Destruct()
    {
        DragContent = null;
        _textLabel = null;
        _animation = null;
        _signSprite = null;
        if (clip != null)
        {
            NGUITools.Destroy(clip);
        }
    }
}

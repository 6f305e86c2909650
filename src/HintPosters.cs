/*
 * Shows a hint bubble whose DragContent child opens and closes by tweening its horizontal scale,
 * with text, color, position and parent set by the caller.
 */
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Holoville.HOTween;
using UnityEngine;

public class HintPosters 
{
    public GameObject clip;
    public GameObject _dragContent;
    
    private UISprite _bg;
    private UILabel _text;

    private Vector3 _offset = new Vector3(0, 20, 0);
    
    public HintPosters(GameObject Clip)
    {
        clip = Clip;
        
        _dragContent = GOManager.GetChildByName(clip, "DragContent");
        _bg = GOManager.GetChildByName(_dragContent, "Bg").GetComponent<UISprite>();
        _text = GOManager.GetChildByName(_dragContent, "Text").GetComponent<UILabel>();

        // Starts collapsed to zero width, without a tween, so the hint stays hidden until
        // Show(true).
        _dragContent.transform.localScale = new Vector3(0, 1, 1);
    }

    public void SetText(string text)
    {
        _text.text = text;
    }

    public void SetColor(Color clr)
    {
        _text.color = clr;
    }

    public void Show(bool state)
    {
        Vector3 scale = !state ? new Vector3(0f, 1f, 1f) : new Vector3(1f, 1f, 1f);
        // HOTween animates localScale over 0.1 seconds between x 0 and x 1; y and z stay 1.
        HOTween.To(_dragContent.transform, 0.1f, new TweenParms().Prop("localScale", scale));
    }

    public void SetLocalPosition(Vector3 position)
    {
        // The hint sits 20 units above the given position.
        _dragContent.transform.localPosition = position + _offset;
    }

    public void SetParet(Transform parent)
    {
        clip.transform.parent = parent;
    }

    public void Destruct()
    {
        _bg = null;
        _text = null;
        NGUITools.Destroy(clip);
    }
}

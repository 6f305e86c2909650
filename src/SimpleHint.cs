/*
 * Wraps an NGUI hint panel object: it caches the panel's title and text sprites and labels, fills
 * them from hint data looked up by id, and places and measures the panel from its background
 * sizes. Destruct ends the wrapper's use.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

public class SimpleHint {
    public GameObject clip;
    public UISprite _titleBg;
    public UISprite _textBg;
    public UILabel _titleLabel;
    public UILabel _textLabel;

    /// <summary>
    /// Finds the four named children of clip once, so later calls reuse the cached components
    /// without searching again.
    /// </summary>
    public SimpleHint(GameObject clip) {
        this.clip = clip;
        _titleBg = GOManager.GetChildByName(clip, "TitleBg").GetComponent<UISprite>();
        _titleLabel = GOManager.GetChildByName(clip, "TitleLabel").GetComponent<UILabel>();
        _textBg = GOManager.GetChildByName(clip, "TextBg").GetComponent<UISprite>();
        _textLabel = GOManager.GetChildByName(clip, "TextLabel").GetComponent<UILabel>();
    }

    public void SetTitle(string text) {
        _titleLabel.text = text;
    }

    public void SetText(string text) {
        _textLabel.text = text;
    }

    public void UpdatePosText() {
        // Keeps x and z and puts the text 5 units below the title background; a height of 40 gives
        // y = -45.
        _textLabel.cachedTransform.localPosition = new Vector3(_textLabel.cachedTransform.localPosition.x, -_titleBg.height - 5, _textLabel.cachedTransform.localPosition.z);
    }

    public void SetWidth(int width) {
        // Only the labels are resized; neither background is changed here.
        _titleLabel.width = width;
        _textLabel.width = width;
    }

    public int GetWidth() {
        return _titleBg.width;
    }

    public int GetHeight() {
        // Title and text backgrounds are stacked, so their heights add.
        return _titleBg.height + _textBg.height;
    }

    public void SetData(int id)
    {
        var data = PartyData.GetHintData(id);
        SetTitle(data.title);
        SetText(data.text);
    }

    public void SetActive(bool value) {
        clip.SetActive(value);
    }

    /// <summary>
    /// After this the cached fields are null, so calls such as SetTitle on this instance will
    /// throw.
    /// </summary>
    public void Destruct() {
        _titleBg = null;
        _titleLabel = null;
        _textBg = null;
        _textLabel = null;
        NGUITools.Destroy(clip);
    }
}

/*
 * Wraps one sign slot's object tree. Init finds the animated, sliced and text sign children and
 * the emitters by child name, then hides the three sign variants. UpdateContainer hides all three
 * variants and shows the one that matches the sign's container type. It then sets the mod
 * background and enables the emitter for that sign, so each call fully replaces the previous
 * sign's look.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.ParticlesSystem;
using Assets.Scripts.Npc;
using UnityEngine;

public class SignContainer
{
    public GameObject Clip;
    public tk2dSpriteAnimator SignNormalAnimator;
    public tk2dSlicedSprite SignSliced;
    public tk2dTextMesh SignText;
    private tk2dSprite _bgSprite;
    public GameObject EmmitersContainer;
    public ZennerelEmitter SirenEmmiter;
    public ZennerelEmitter MaxSuspEmmiter;

    private NpcBase _npc;

    private SignBase _signData;

    public SignContainer()
    {
    }

    /// <summary>
    /// Requires children named SignNormal (with a SignBg child), SignSliced, SignText and Emmiters
    /// (holding SirenEmmiter and MaxSuspEmmiter), or the lookups fail.
    /// </summary>
    public void Init(GameObject clip, NpcBase npc = null)
    {
        Clip = clip;
        _npc = npc;
        SignNormalAnimator = GOManager.GetChildByName(Clip, "SignNormal").GetComponent<tk2dSpriteAnimator>();
        _bgSprite = GOManager.GetChildByName(SignNormalAnimator.gameObject, "SignBg").GetComponent<tk2dSprite>();
        SignSliced = GOManager.GetChildByName(Clip, "SignSliced").GetComponent<tk2dSlicedSprite>();
        SignText = GOManager.GetChildByName(Clip, "SignText").GetComponent<tk2dTextMesh>();
        EmmitersContainer = GOManager.GetChildByName(Clip, "Emmiters");
        SirenEmmiter = GOManager.GetChildByName(EmmitersContainer, "SirenEmmiter").GetComponent<ZennerelEmitter>();
        MaxSuspEmmiter = GOManager.GetChildByName(EmmitersContainer, "MaxSuspEmmiter").GetComponent<ZennerelEmitter>();

        SignNormalAnimator.gameObject.SetActive(false);
        SignSliced.gameObject.SetActive(false);
        SignText.gameObject.SetActive(false);
    }

    public void UpdateContainer(SignBase sign)
    {
        SignNormalAnimator.gameObject.SetActive(false);
        SignSliced.gameObject.SetActive(false);
        SignText.gameObject.SetActive(false);

        Clip.SetActive(true);
        this._signData = sign;

        // A FloatSignPool type matches no branch, so none of the three variants is shown.
        if (sign.SignContainerType == SignBase.SignClipTypeE.AnimatorSign)
        {
            UpdateAnimated();
        }
        else if (sign.SignContainerType == SignBase.SignClipTypeE.Textsign)
        {
            UpdateText();
        }
        else if (sign.SignContainerType == SignBase.SignClipTypeE.SlicedSign)
        {
            UpdateSliced();
        }

        // SignBg is a child of SignNormal, so it is visible only when the animated variant is
        // active.
        _bgSprite.gameObject.SetActive(_signData.isModIcon);
        _bgSprite.color = _signData.IsNegativeColor ? new Color(0.76f, 0.03f, 0.10f) : new Color(0f, 0.65f, 0.4f);
        UpdateEmmiters();
    }

    private void UpdateAnimated()
    {
        SignNormalAnimator.Sprite.color = _signData.SignColor;
        SignNormalAnimator.gameObject.SetActive(true);

        // The clip is not restarted if it is already playing, so a redraw with the same sign does
        // not reset the animation.
        if (!SignNormalAnimator.IsPlaying(_signData.Name))
        {
            SignNormalAnimator.Play(_signData.Name);
        }
    }

    private void UpdateText()
    {
        SignText.gameObject.SetActive(true);
        SignText.color = _signData.SignColor;
        SignText.text = _signData.TextSign;
    }

    private void UpdateSliced()
    {
        SignSliced.gameObject.SetActive(true);
        SignSliced.color = _signData.SignColor;
        SignSliced.dimensions = _signData.Dimensions;
    }

    private void UpdateEmmiters()
    {
        // All emitters are turned off first, so only the emitter of the current sign stays on.
        GOManager.DeactivateAllChilds(EmmitersContainer);
        if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.Siren)
        {
            SirenEmmiter.gameObject.SetActive(true);
        }

        if (_signData.SignEmmiterType == SignBase.SignEmmiterTypeE.MaxSusp)
        {
            // Turns on only when the bar is full; for example, with a one-percent width of 0.5 the
            // threshold is 50, and a width of 49.6 rounds up to 50 and qualifies.
            MaxSuspEmmiter.gameObject.SetActive(Mathf.Ceil(SignSliced.dimensions.x) >= Mathf.Ceil(_signData.DimensionsOnePercent.x * 100));
        }
    }
}

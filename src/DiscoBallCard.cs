/*
 * Builds and drives one reward card loaded from the "DiscoBall/Card" resource. The constructor
 * picks one content container by reward type, caches that container's sprites and text meshes, and
 * parents the card under a given clip. UpdateCard fills the name, type, face, optional cost,
 * capacity or description, and colors from a QuestReward, looking up room, person or theme data by
 * its Value. RevealCard and DisepearWithFlash tween a flash sprite to opaque and back, hiding
 * either the cover or the whole content at the peak. ShowHighlight scales the card and toggles an
 * extra border. Destruct drops the cached references and ends use of the instance.
 */
using App.View.Screens;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Holoville.HOTween;
using System;
using UnityEngine;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

public class DiscoBallCard {

    private GameObject _clip;
    private GameObject _cardClip;
    private GameObject _borderAdd;
    private tk2dBaseSprite _borderFrameAdd;
    private tk2dBaseSprite _borderFrame;
    private tk2dBaseSprite _face;
    private tk2dBaseSprite _back;
    private tk2dBaseSprite _flashSprite;
    private tk2dBaseSprite _coverSprite;
    private tk2dTextMesh _typeTxt;
    private tk2dTextMesh _typeShadowTxt;
    private tk2dTextMesh _nameTxt;
    /// <summary>
    /// Tracks whether the card clip is active. It is read from the prefab in the constructor,
    /// changed only through SetActive, and exposed through IsActive.
    /// </summary>
    private bool _isActive;
    private bool _isHighlight;
    public bool CanBePicked;
    /// <summary>
    /// RevealCard sets this as soon as the reveal starts, before the cover is actually hidden.
    /// </summary>
    public bool IsRevealed;

    private tk2dTextMesh _costText;
    private tk2dTextMesh _capacityText;
    private tk2dTextMesh _costLabel;
    private tk2dTextMesh _capacityLabel;
    private tk2dTextMesh _discriptionLabel;
    /// <summary>
    /// The single reward-type container chosen in the constructor. Face, name, type text and the
    /// optional labels are all looked up inside it.
    /// </summary>
    private GameObject _activeContainer;
    private GameObject _contentContainer;

    /// <summary>
    /// An empty QuestReward until UpdateCard replaces it.
    /// </summary>
    private QuestReward _data = new QuestReward();

    public DiscoBallCard (GameObject parentClip, QuestReward.RewardType type)
    {
        _clip = parentClip;
        // The card is loaded without a parent; it is attached under parentClip further down.
        _cardClip = GameObjectManager.GOManager.LoadFromResources("DiscoBall/Card", null);
        _contentContainer = GameObjectManager.GOManager.GetChildByName(_cardClip, "ContentContainer");
        // MoneyContainer is the default. It stays chosen for CashCnt and for every type not
        // matched below, such as fan rewards.
        _activeContainer = GameObjectManager.GOManager.GetChildByName(_contentContainer, "MoneyContainer");

        if (type == QuestReward.RewardType.ThemeToOpen)
        {
            _activeContainer = GameObjectManager.GOManager.GetChildByName(_contentContainer, "ThemeContainer");
        }
        else if (type == QuestReward.RewardType.PersonToOpen)
        {
            _activeContainer = GameObjectManager.GOManager.GetChildByName(_contentContainer, "CharacterContainer");
        }
        else if (type == QuestReward.RewardType.RoomToOpen)
        {
            _activeContainer = GameObjectManager.GOManager.GetChildByName(_contentContainer, "LocationContainer");
        }

        // Only the chosen container is switched on here; the other containers keep whatever state
        // the prefab gives them.
        _activeContainer.SetActive(true);
        _face = GameObjectManager.GOManager.GetChildByName(_activeContainer, "Face").GetComponent<tk2dBaseSprite>();
        _nameTxt = GameObjectManager.GOManager.GetChildByName(_activeContainer, "NameTxt").GetComponent<tk2dTextMesh>();
        _typeTxt = GameObjectManager.GOManager.GetChildByName(_activeContainer, "TypeTxt").GetComponent<tk2dTextMesh>();
        // The shadow text is a child of the type text, not of the container.
        _typeShadowTxt = GameObjectManager.GOManager.GetChildByName(_typeTxt.gameObject, "TypeShadowTxt").GetComponent<tk2dTextMesh>();
        _back = GameObjectManager.GOManager.GetChildByName(_contentContainer, "Back").GetComponent<tk2dBaseSprite>();
        _borderAdd = GameObjectManager.GOManager.GetChildByName(_contentContainer, "BorderAdd");
        _borderFrameAdd = GameObjectManager.GOManager.GetChildByName(_borderAdd, "CardBorderAdd").GetComponent<tk2dBaseSprite>();
        _borderFrame = GameObjectManager.GOManager.GetChildByName(_contentContainer, "CardBorder").GetComponent<tk2dBaseSprite>();
        _flashSprite = GameObjectManager.GOManager.GetChildByName(_cardClip, "Flash").GetComponent<tk2dBaseSprite>();
        _coverSprite = GameObjectManager.GOManager.GetChildByName(_contentContainer, "Cover").GetComponent<tk2dBaseSprite>();

        // Cost, capacity and description labels exist only in some containers. When one is
        // missing, its fields stay null and SetCost, SetCapacity or SetDiscription simply return.
        var costTextClip = GameObjectManager.GOManager.GetChildByName(_activeContainer, "CostLabel");
        if (costTextClip != null)
        {
            _costLabel = costTextClip.GetComponent<tk2dTextMesh>();
            _costLabel.text = Lang.Transl("Cost");
            _costText = GameObjectManager.GOManager.GetChildByName(_costLabel.gameObject, "CostTxt").GetComponent<tk2dTextMesh>();
        }

        var capacityTextClip = GameObjectManager.GOManager.GetChildByName(_activeContainer, "CapacityLabel");
        if (capacityTextClip != null)
        {
            _capacityLabel = capacityTextClip.GetComponent<tk2dTextMesh>();
            _capacityLabel.text = Lang.Transl("Capacity");
            _capacityText = GameObjectManager.GOManager.GetChildByName(_capacityLabel.gameObject, "CapacityTxt").GetComponent<tk2dTextMesh>(); 
        }

        var discriptionTextClip = GameObjectManager.GOManager.GetChildByName(_activeContainer, "DiscriptionLabel");
        if (discriptionTextClip != null)
        {
            _discriptionLabel = discriptionTextClip.GetComponent<tk2dTextMesh>();
        }

        // Parenting with unit local scale, zero local offset and the parent's world rotation
        // places the card at the clip's origin, matching its orientation.
        _cardClip.transform.parent = _clip.transform;
        _cardClip.transform.localScale = Vector3.one;
        _cardClip.transform.localPosition = Vector3.zero;
        _cardClip.transform.rotation = _clip.transform.rotation;

        // The card starts with the flash fully transparent and the cover hidden. ShowCover turns
        // the cover on, and RevealCard removes it again.
        GameObjectManager.GOManager.SetAlpha(_flashSprite.gameObject, 0);
        _coverSprite.gameObject.SetActive(false);

        _isActive = _cardClip.gameObject.activeSelf;
    }

    public void ShowCover()
    {
        _coverSprite.gameObject.SetActive(true);
    }

    public GameObject GetContentContainer()
    {
        return _contentContainer;
    }

    public void RevealCard()
    {
        IsRevealed = true;

        // Kill stops any running tween on the flash so two fades don't fight over its color. The
        // flash fades in over 0.35 s, the cover is hidden at full white, then a 0.35 s linear
        // fade-out follows, about 0.7 s in all.
        HOTween.Kill(_flashSprite);
        HOTween.To(_flashSprite, 0.35f, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(EaseType.EaseInOutBack)
        .OnComplete(() =>
        {
            _coverSprite.gameObject.SetActive(false);
            HOTween.To(_flashSprite, 0.35f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        })
        );
    }

    /// <summary>
    /// Uses the same flash sequence as RevealCard, but hides the whole content container at the
    /// peak. Nothing in this class turns that container back on.
    /// </summary>
    public void DisepearWithFlash()
    {
        HOTween.Kill(_flashSprite);
        HOTween.To(_flashSprite, 0.35f, new TweenParms().Prop("color", new Color(1, 1, 1, 1)).Ease(EaseType.EaseInOutBack)
        .OnComplete(() =>
        {
            _contentContainer.SetActive(false);
            HOTween.To(_flashSprite, 0.35f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.Linear));
        })
        );
    }

    public GameObject GetCardClip(){
        return _cardClip;
    }

    private void SetCost(int value){
        if (_costText == null)
            return;
        _costText.text =  value.ToString();
    }

    private void SetCapacity(int value){
        if (_capacityText == null)
            return;
        _capacityText.text = (value).ToString();
    }

    private void SetDiscription(String text)
    {
        if (_discriptionLabel == null)
            return;
        _discriptionLabel.text = text;
    }

    public GameObject GetClip(){
        return _clip;
    }

    public bool IsActive{
        get{
            return _isActive;
        }
    }

    public bool IsHighlight(){
        return _isHighlight;
    }

    /// <summary>
    /// Returns at once when the state already matches, so repeated calls don't restart the tween.
    /// Highlighting scales x and y to 1.25, taking z from _borderAdd's scale, over 0.3 s with an
    /// elastic ease; unhighlighting returns to (1,1,1).
    /// </summary>
    public void ShowHighlight (bool state, bool showBorder = true){

        if (_isHighlight == state) 
            return;

        _isHighlight = state;

        Vector3 scale = Vector3.one;
        if (state)
            scale = new Vector3(1.25f, 1.25f, _borderAdd.transform.localScale.z);      

        HOTween.To(_cardClip.transform, 0.3f, new TweenParms().Prop("localScale", scale).Ease(EaseType.EaseOutElastic));

        // showBorder=false only keeps the extra border hidden; the scale and _isHighlight still
        // follow the requested state.
        if (!showBorder)
            state = false;

        _borderAdd.SetActive(state);
    }

    /// <summary>
    /// The back sprite's Unity instance ID serves as the card's identifier and is unique among live
    /// objects.
    /// </summary>
    public int CardObjId(){
        return _back.gameObject.GetInstanceID();
    }

    private void SetFace(string name){
        SpriteManager.SetSprite(_face, name, _face.name);
    }

    private void SetTypeText(string type){
        _typeTxt.text = type;
        _typeShadowTxt.text = type;
    }

    private void SetName(string name){
        _nameTxt.text = name;
    }

    public void SetActive(bool state) {
        _cardClip.gameObject.SetActive(state);
        _isActive = state;
    }

    /// <summary>
    /// With paintFace false the face stays white, while the border, extra border, name and type
    /// text take the CalendarDay color. The type shadow text is never tinted.
    /// </summary>
    public void UpgradeColors(CalendarDay.ColorE color, bool paintFace = false)
    {
        if(paintFace == false)
        {
            _face.color = Color.white;
        }
        else
        {
            _face.color = CalendarDay.GetColor(color);
        }

        _borderFrame.color = CalendarDay.GetColor(color);
        _borderFrameAdd.color = CalendarDay.GetColor(color);
        _nameTxt.color = CalendarDay.GetColor(color);
        _typeTxt.color = CalendarDay.GetColor(color);
        // Iterating a Transform visits only its direct children. Each child's tk2dBaseSprite is
        // used without a null check, so every face child needs one.
        foreach(Transform child2 in _face.transform)
        {
            child2.GetComponent<tk2dBaseSprite>().color = CalendarDay.GetColor(color);
        }   
    }

    public QuestReward GetData()
    {
        return _data;
    }

    /// <summary>
    /// Fills the card from the container chosen in the constructor, so data.Type should match the
    /// type passed there. A room shows its icon, cost and capacity (room.square) with dayType
    /// colors. A person or theme has its grade or dayType string converted by Enum.Parse, which
    /// throws for names not in ColorE.
    /// </summary>
    public virtual void UpdateCard(QuestReward data)
    {
        _data = data;
        if(data.Type == QuestReward.RewardType.RoomToOpen)
        {
            RoomData room = PartyData.GetRoomData(data.Value);
            SetName(room.name);
            SetTypeText(Lang.Transl("Location"));
            SetFace(room.icon);
            SetCost(room.cost);
            SetCapacity(room.square);
            UpgradeColors(room.dayType, false);
        }
        else if(data.Type == QuestReward.RewardType.PersonToOpen)
        {
            PersonData person = PartyData.GetPersonData(data.Value);
            SetName(person.name);
            SetTypeText(Lang.Transl("Character"));
            SetFace(person.face);
            SetDiscription(person.description);
            UpgradeColors((CalendarDay.ColorE)System.Enum.Parse(typeof(CalendarDay.ColorE), person.grade), false);
        }      
        else if(data.Type == QuestReward.RewardType.ThemeToOpen)
        {
            ThemeData theme = PartyData.GetThemeData(data.Value);
            SetName(theme.name);
            SetTypeText(Lang.Transl("Theme"));
            SetFace(theme.face);
            UpgradeColors((CalendarDay.ColorE)System.Enum.Parse(typeof(CalendarDay.ColorE), theme.dayType), false);
        }
        else if(data.Type == QuestReward.RewardType.CashCnt)
        {
            // Cash shows the value with a dollar sign, for example 500 becomes "500$", using
            // Common colors.
            SetName(data.Value.ToString() + "$");
            SetTypeText(Lang.Transl("Money"));
            SetFace("Money");
            UpgradeColors(CalendarDay.ColorE.Common, false);
        }
        else
        {
            // Every other type is shown as a fan count with the Crowd face. This is the only
            // branch that tints the face, using the color from ConvertColorToDaysE.
            SetName(data.Value.ToString());
            SetTypeText(Lang.Transl("Fans"));
            SetFace("Crowd");
            UpgradeColors(QuestReward.ConvertColorToDaysE(data.Type), true);
        }
    }

    /// <summary>
    /// Only nulls references. The loaded card GameObject is not destroyed here, and the cost,
    /// capacity and description fields are left as they are.
    /// </summary>
    public void Destruct()
    {
        _data = null;
        _borderAdd = null;
        _activeContainer = null;
        _borderFrameAdd = null;
        _borderFrame = null;
        _cardClip = null;
        _face = null;
        _typeTxt = null;
        _typeShadowTxt = null;
        _nameTxt = null;
        _flashSprite = null;
        _coverSprite = null;
        _contentContainer = null;
        _clip = null;
    }
}

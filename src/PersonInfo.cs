/*
 * Shows the details panel for the hovered person: avatar, icon, name, description with cost, and
 * up to eight mod icons. SetInfo fills all of it from a PersonData and PartyData's mod lists.
 * ShowInfo tweens the avatar's scale in or out, and restores the placeholder text when hiding.
 * PersonChoose creates one instance, which every poster shares.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Holoville.HOTween;
using UnityEngine;

public class PersonInfo
{
    public GameObject cachedGameObject;
    /// <summary>
    /// A fixed pool of eight icons; an icon whose type is None counts as free.
    /// </summary>
    List<ModsController.ModIcon> _modIconList = new List<ModsController.ModIcon>();
    private UISprite _avatar;
    private UISprite _icon;
    private UILabel _infoLabel;
    private UILabel _nameLabel;

    private Vector3 _avatarCachedPos;
    /// <summary>
    /// The avatar's shown scale; face offsets are multiplied by the same factor so they line up at
    /// that scale.
    /// </summary>
    private const float AVATAR_SCALE_MOD = 4f;
    private UIGrid _modsGrid;

    public PersonInfo(GameObject gameobject)
    {
        cachedGameObject = gameobject;
        _avatar = cachedGameObject.GetChildByName("Avatar").GetComponent<UISprite>();
        _icon = cachedGameObject.GetChildByName("Icon").GetComponent<UISprite>();
        _infoLabel = cachedGameObject.GetChildByName("InfoLabel").GetComponent<UILabel>();
        _infoLabel.text = Lang.Transl("Character info here");
        _nameLabel = cachedGameObject.GetChildByName("NameLabel").GetComponent<UILabel>();
        _nameLabel.text = Lang.Transl("Character");
        _avatarCachedPos = _avatar.cachedTransform.localPosition;
        _modsGrid = cachedGameObject.GetChildByName("Mods").GetComponent<UIGrid>();

        InitMods();
        ShowInfo(false);
    }

    void InitMods()
    {
        GameObject prefab = Resources.Load("Windows/ThemeSelectionWindow/Mod") as GameObject;
        for (int i = 0; i < 8; i++)
        {
            _modIconList.Add(new ModsController.ModIcon(NGUITools.AddChild(_modsGrid.gameObject, prefab), false));
        }

        _modIconList.ForEach(e => e.SetActive(false));
    }

    ModsController.ModIcon GetFreeIconMod()
    {
        // Returns null once all eight icons are in use. More than eight mods in total would then
        // make SetMods throw on the null icon.
        return _modIconList.Find(e => e.type == NpcStatusDataController.StatusModE.None);
    }

    void ResetMods()
    {
        _modIconList.ForEach((e) =>
        {
            // Setting the type back to None returns the icon to the free pool.
            e.SetType(NpcStatusDataController.StatusModE.None);
            e.SetActive(false);
        });
    }

    /// <summary>
    /// Positive mods take the free icons first, then negative ones, in list order.
    /// </summary>
    void SetMods(List<NpcStatusDataController.StatusModE> positiveMod, List<NpcStatusDataController.StatusModE> negativeMod)
    {
        ResetMods();
        foreach (var mod in positiveMod)
        {
            var i = GetFreeIconMod();

            i.SetIsNegative(false);
            i.SetType(mod);
            i.ShowHint(true);
            i.SetActive(true);
        }

        foreach (var mod in negativeMod)
        {
            var i = GetFreeIconMod();

            i.SetIsNegative(true);
            i.SetType(mod);
            i.ShowHint(true);
            i.SetActive(true);

        }
        _modsGrid.Reposition();
    }

    public void SetInfo(PersonData data) {
        _avatar.spriteName = data.face;
        _avatar.MakePixelPerfect();
        // Recomputed from the cached start position each time, so offsets do not add up across
        // calls. For example, an offset of (5, -3) moves the avatar by (20, -12).
        _avatar.cachedTransform.localPosition = _avatarCachedPos + new Vector3(data.faceOffset[0], data.faceOffset[1], 0) * AVATAR_SCALE_MOD;
        // Uses NGUI color tags: [RRGGBB] starts a color and [-] ends it.
        _infoLabel.text = "[4F71B2]" + data.description + "[-]\n\n[ee6600]" + Lang.Transl("Cost") + ": " + data.cost + " $[-]";
        // The icon sprite name is the data's icon name followed by "_icon_HD".
        _icon.spriteName = data.icon + "_icon_HD";
        _nameLabel.text = data.name.ToUpper();
        _icon.MakePixelPerfect();
        SetMods(PartyData.GetModsPerson(data.id, false), PartyData.GetModsPerson(data.id, true));
    }

    public void ShowInfo(bool state) {
        // Tweens the avatar's x and y scale to 0 when hiding and to 4 when showing, over 0.2 s.
        // The false argument makes the target absolute, not relative.
        var scale = !state ? new Vector3(0f, 0f, 1f) : new Vector3(AVATAR_SCALE_MOD, AVATAR_SCALE_MOD, 1f);
        HOTween.To(_avatar.cachedTransform, 0.2f, new TweenParms().Prop("localScale", scale, false).Ease(EaseType.Linear));
        if (!state)
        {
            _infoLabel.text = Lang.Transl("Character info here");
        }
    }
}

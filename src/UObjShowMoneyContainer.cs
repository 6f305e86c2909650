/*
 * Floating popup for money changes and warning text. Init must run first: it loads the prefab
 * under the objects container, hides it and wraps its Bg and Money children. Each Show call places
 * the popup 15 above the given position and 8 lower in z, sets text, colour and background width,
 * then tweens the scale from 1.5 down to 1 over 0.6 seconds and hides the popup at the end.
 */
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Holoville.HOTween;
using UnityEngine;
using Random = UnityEngine.Random;

public class UObjShowMoneyContainer : MonoBehaviour {
    private GameObject clip;
    private App.View.TKSlicedSprite bg;
    private App.View.TKText text;

    public void Init() {
        clip = GOManager.LoadFromResources("Stuff/UObjShowMoneyContainer", Assets.Scripts.Controllers.Game.GameController.Instance.UObjectsContainer);
        clip.SetActive(false);

        bg = new App.View.TKSlicedSprite(GOManager.GetChildByName(clip, "Bg"));
        text = new App.View.TKText(GOManager.GetChildByName(clip, "Money"), false);
    }

    public void ShowMoneyContainer(int money, Vector3 pos) {
        clip.transform.position = pos + new Vector3(0.0f, +15.0f, -8.0f);
        clip.SetActive( true );

        // Zero counts as a loss. For example, 50 shows "+50" in green, -20 shows "-20" in red and
        // 0 shows "0" in red.
        Color col = (money <= 0) ? Color.red : Color.green;
        string sign = (money <= 0) ? "" : "+";
        text.SetText(sign + money, false);
        text.SetColor(col);

        // anim
        clip.transform.localScale = new Vector3(1.5f,1.5f,1.5f);
        // Width comes from the absolute value: 500 gives 30, 999 gives 40 and 50000 gives 50.
        // Values of 99999 or more pass no branch and keep 30.
        int width = 30;
        int absMoney = Mathf.Abs(money);
        if (absMoney < 999) width = 30;
        else if (absMoney <  9999) width = 40;
        else if (absMoney < 99999) width = 50;

        bg.SetWidth(width);

        // The false flag makes the target scale absolute, so the popup always settles at 1.
        HOTween.To(clip.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false).Ease(EaseType.EaseOutCubic).OnComplete(() => {
            clip.SetActive(false);
        }));
    }

    public void ShowWarningText(string str, Vector3 pos) {
        clip.transform.position = pos + new Vector3(0.0f, +15.0f, -8.0f);
        clip.SetActive(true);

        Color col = Color.red;
        string sign = "";
        text.SetText(sign + str, false);
        text.SetColor(col);

        // anim
        clip.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        // 8 units per character. For example, an 8-character warning gives a width of 64.
        int width = str.Length * 8;

        bg.SetWidth(width);

        HOTween.To(clip.transform, 0.6f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f), false).Ease(EaseType.EaseOutCubic).OnComplete(() => {
            clip.SetActive(false);
        }));
    }
}

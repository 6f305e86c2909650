/*
 * Wraps a scene object that has a ButtonReciever, a "Background" sprite and a "Text" child. It
 * forwards clicks to a caller-given action and fades the background's alpha on hover. Both
 * children must exist when the constructor runs, and every tint reuses the sprite's starting RGB.
 */
using System;
using App.View;
using Assets.Scripts.Core.GameObjectManager;
using Holoville.HOTween;
using UnityEngine;

public class UObjButtonWrapper
{
	public UObjButtonWrapper(GameObject go, Action clickAction)
	{
		this.gameObject = go;
		this.button = go.GetComponent<ButtonReciever>();
		this.bg = GOManager.GetChildByName(go, "Background").GetComponent<tk2dBaseSprite>();
		// The receiver calls ClickAction, which reads the action field only at click time, so
		// assigning it later in this constructor still takes effect.
		this.button.SetAction(new Action(this.ClickAction));
		this.button.SetHoverEnter(new Action(this.HoverEnterAction));
		this.button.SetHoverExit(new Action(this.HoverExitAction));
		this.text = new TKText(GOManager.GetChildByName(this.gameObject, "Text"), false);
		this.action = clickAction;
		// For a starting colour (1,0,0,1), idle is (1,0,0,0.55) and hover is (1,0,0,1).
		this._normal = new Color(this.bg.color.r, this.bg.color.g, this.bg.color.b, 0.55f);
		this._selected = new Color(this.bg.color.r, this.bg.color.g, this.bg.color.b, 1f);
		this._transparent = new Color(this.bg.color.r, this.bg.color.g, this.bg.color.b, 0f);
		this.bg.color = this._normal;
	}

	private void HoverEnterAction()
	{
		// Tweens from whatever colour is current over 0.2 seconds.
		HOTween.To(this.bg, 0.2f, new TweenParms().Prop("color", this._selected));
	}

	private void HoverExitAction()
	{
		HOTween.To(this.bg, 0.2f, new TweenParms().Prop("color", this._normal));
	}

	private void ClickAction()
	{
		// With a null action, a click does nothing.
		if (this.action != null)
		{
			this.action();
		}
	}

	public void SetActive(bool val)
	{
		this.gameObject.SetActive(val);
	}

	public void SetText(string txt)
	{
		if (this.text == null)
		{
			return;
		}
		this.text.SetText(txt, false, default(Color));
	}

	public void SetPosition(Vector3 pos)
	{
		this.gameObject.transform.position = pos;
	}

	private ButtonReciever button;

	private tk2dBaseSprite bg;

	private Action action;

	public GameObject gameObject;

	private TKText text;

	private bool _isShown;

	private Color _normal;

	private Color _selected;

	private Color _transparent;
}

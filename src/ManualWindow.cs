/*
 * Shows a paged info window. Init loads the prefab, wires the close, next and previous buttons,
 * and builds the page list; each page holds a translated name, a texture name and a translated
 * text. Showing fills the labels from the current page, turns off player control and stops
 * notification previews. Hiding returns to the first page and restores both. Next and Prev move
 * the page index within the list bounds and refill the labels.
 */
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManualWindow : WindowBase
{
	private ButtonBase closeButton;
	private ButtonBase nextButton;
	private ButtonBase prevButton;
	private UILabel titleLabel;
	private UILabel nameLabel;
	private UILabel textLabel;
	private UITexture texture;
	private bool isShown;
	private int index;
	private ManualInfo currentPage;

	public WindowBase Init(WindowsController.WindowTidE windowtid)
	{
		GameObject gameObject = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ManualWindow/ManualWindow"));
		UIPanel component = gameObject.GetComponent<UIPanel>();
		base.Init(component, windowtid);
		GameObject child;
		child = GOManager.GetChildByName(base.DragContent.gameObject, "CloseButton");
		this.closeButton = this.AddButton(child.GetComponent<UIButton>(), delegate
		{
			HideOutWindow(null);
		}, "button");
		GameObject child2;
		child2 = GOManager.GetChildByName(base.DragContent.gameObject, "NextButton");
		this.nextButton = this.AddButton(child2.GetComponent<UIButton>(), new Action(NexButtonClick), "button");
		GameObject child3;
		child3 = GOManager.GetChildByName(base.DragContent.gameObject, "PrevButton");
		this.prevButton = this.AddButton(child3.GetComponent<UIButton>(), new Action(PrevButtonClick), "button");
		this.texture = GOManager.GetChildByName(base.DragContent.gameObject, "ScrnTexture").GetComponent<UITexture>();
		this.titleLabel = GOManager.GetChildByName(base.DragContent.gameObject, "TitleLabel").GetComponent<UILabel>();
		this.titleLabel.text = Lang.Transl("Info").ToUpper();
		this.nameLabel = GOManager.GetChildByName(base.DragContent.gameObject, "NameLabel").GetComponent<UILabel>();
		this.textLabel = GOManager.GetChildByName(base.DragContent.gameObject, "TextLabel").GetComponent<UILabel>();
		this.index = 0;
		this.InitList();
		return this;
	}

	private List<ManualInfo> manualList = new List<ManualInfo>();

	/// <summary>
	/// The pages must exist before ShowInWindow, because SetUpData indexes manualList. Both pages
	/// use the same texture name.
	/// </summary>
	private void InitList()
	{
		this.manualList.Add(new ManualInfo("People", "capacityScrn0", "Test text People"));
		this.manualList.Add(new ManualInfo("Money", "capacityScrn0", "Test text MONEY"));
		this.currentPage = this.manualList[0];
	}

	/// <summary>
	/// The name and text are translated and upper-cased once, when the page is built, so they keep
	/// the language that was active at that time.
	/// </summary>
	public class ManualInfo
	{
		public string name;
		public string textureName;
		public string textKey;

		public ManualInfo(string targetName, string targetTextureName, string targetTextKey)
		{
			this.name = Lang.Transl(targetName).ToUpper();
			this.textureName = targetTextureName;
			this.textKey = Lang.Transl(targetTextKey).ToUpper();
		}
	}

	private void SetUpData()
	{
		this.currentPage = this.manualList[this.index];
		this.nameLabel.text = this.currentPage.name;
		// The texture is loaded from Resources by name each time the page changes.
		this.texture.mainTexture = Resources.Load<Texture>("Textures/MessagePhotos/" + this.currentPage.textureName);
		this.textLabel.text = this.currentPage.textKey;
	}

	/// <summary>
	/// Works as a toggle: a call while the window is already shown hides it instead.
	/// </summary>
	public override void ShowInWindow(Action onShow = null)
	{
		if (this.isShown)
		{
			HideOutWindow(null);
			return;
		}
		this.SetUpData();
		this.isShown = true;
		base.ShowInWindow(onShow);
		NpcController.SwitchPlayerControll(false);
		if (WindowsController.Instance.NotificationPreviewWindow != null)
		{
			WindowsController.Instance.NotificationPreviewWindow.CanShowMessages = false;
			WindowsController.Instance.NotificationPreviewWindow.HideAll();
		}
	}

	public override void HideOutWindow(Action onHide = null)
	{
		// Resetting the page here makes every later show start on the first page.
		this.index = 0;
		this.currentPage = this.manualList[this.index];
		this.isShown = false;
		base.HideOutWindow(onHide);
		NpcController.SwitchPlayerControll(true);
		if (WindowsController.Instance.NotificationPreviewWindow != null)
		{
			WindowsController.Instance.NotificationPreviewWindow.CanShowMessages = true;
		}
	}

	private void NexButtonClick()
	{
		// Next does nothing on the last page; with two pages, Next at index 1 is ignored.
		if (this.index == this.manualList.Count - 1)
		{
			return;
		}
		this.index++;
		this.SetUpData();
	}

	private void PrevButtonClick()
	{
		if (this.index == 0)
		{
			return;
		}
		this.index--;
		this.SetUpData();
	}
}

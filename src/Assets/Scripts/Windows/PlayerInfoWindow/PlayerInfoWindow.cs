/*
 * Creates and drives the player info popup. Init instantiates the prefab under the NGUI root,
 * wires the close and shadow buttons, fills the level and XP bar, builds the three tab contents
 * and opens on the theme tab. The popup starts scaled to zero with a transparent shadow. Showing
 * tweens both in and pauses the calendar, and hiding tweens them out. Closing hides the window and
 * then tears down each tab and the shadow button.
 */
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.PlayerInfoWindow
{
	public class PlayerInfoWindow : WindowBase
	{
		private GameObject _clip;
		
		private UILabel _windowTitle;

		private PlayerInfoThemeTab _themeTab;
		private PlayerInfoPersonalTab _personalTab;
		private PlayerInfoLocationTab _locationTab;

		private UISprite _shadow;
		private ButtonBase _shadowButton;
		private BoxCollider _collider;

		private GameObject _tabs;
		private ButtonBase _themeTabBtn;
		private ButtonBase _personalTabBtn;
		private ButtonBase _locationTabBtn;

		private GameObject _themeGroup;
		private GameObject _personalGroup;
		private GameObject _locationGroup;

		private UILabel _levelTitle;
		private UILabel _levelNumber;
		private UILabel _xpCurrLabel;
		private UILabel _xpTitle;
		private UISlider _slider;
		
		public WindowBase Init(WindowsController.WindowTidE windowtid)
		{
			var root = GameObject.FindGameObjectWithTag("NguiRoot");
			var main = NGUITools.AddChild(root, Resources.Load<GameObject>("Windows/GameHUDWindow/PlayerInfoWindow"));
			var panel = main.GetComponent<UIPanel>();
			
			// Base setup with the new panel comes first, because the lookups below go through base
			// members such as DragContent and Clip.
			Init(panel, windowtid);

			_clip = GOManager.GetChildByName(main, "DragContent");

			_windowTitle = GOManager.GetChildByName(_clip, "TitleLabel").GetComponent<UILabel>();
			_windowTitle.text = Lang.Transl("Player Info").ToUpper();

			var closeButton = GOManager.GetChildByName(DragContent.gameObject, "CloseButton");
			AddButton(closeButton.GetComponent<UIButton>(), CloseButtonClick);

			_shadow = GOManager.GetChildByName(Clip.gameObject, "Shadow").GetComponent<UISprite>();
			// Clicking the dimmed background closes the window just as the close button does.
			_shadowButton = AddButton(_shadow.GetComponent<UIButton>(), CloseButtonClick);
			_collider = _shadow.GetComponent<BoxCollider>();
			// The shadow's collider stays off until the show tween completes, so a click on the
			// background cannot close the window mid-animation.
			_collider.enabled = false;
			_shadow.alpha = 0;
			DragContent.transform.localScale = Vector3.zero;

			InitLevelProgress();
			InitTabs();
			// The theme tab is the one shown first.
			ThemeTabClick();
			return this;
		}

		private void InitTabs()
		{
			_tabs = GOManager.GetChildByName(_clip, "Tabs");
			
			var themeTab = GOManager.GetChildByName(_tabs, "ThemeTab");
			_themeTabBtn = AddButton(themeTab.GetComponent<UIButton>(), ThemeTabClick);
			_themeTabBtn.SetLabel(Lang.Transl(_themeTabBtn.GetLabel().text));
			
			var personTab = GOManager.GetChildByName(_tabs, "PersonalTab");
			_personalTabBtn = AddButton(personTab.GetComponent<UIButton>(), PersonalTabClick);
			_personalTabBtn.SetLabel(Lang.Transl(_personalTabBtn.GetLabel().text));
			
			var locationTab = GOManager.GetChildByName(_tabs, "LocationTab");
			_locationTabBtn = AddButton(locationTab.GetComponent<UIButton>(), LocationTabClick);
			_locationTabBtn.SetLabel(Lang.Transl(_locationTabBtn.GetLabel().text));
			
			
			_themeGroup = GOManager.GetChildByName(_clip, "ThemeGroup");
			_personalGroup = GOManager.GetChildByName(_clip, "PersonalGroup");
			_locationGroup = GOManager.GetChildByName(_clip, "LocationGroup");

			_themeTab = new PlayerInfoThemeTab(_themeGroup, this);
			_personalTab = new PlayerInfoPersonalTab(_personalGroup, this);
			_locationTab = new PlayerInfoLocationTab(_locationGroup, this);
		}

		public void CloseButtonClick()
		{
			HideOutWindow(null);

			_themeTab.Destruct();
			_personalTab.Destruct();
			_locationTab.Destruct();
			
			_shadowButton.Destruct();
		}

		/// <summary>
		/// Each tab click shows only its own group, then makes its button white and disabled so the
		/// active tab cannot be clicked again. ResetTabs first re-enables all three buttons.
		/// </summary>
		private void ThemeTabClick()
		{
			_themeGroup.SetActive(true);
			_personalGroup.SetActive(false);
			_locationGroup.SetActive(false);
			ResetTabs();
			_themeTabBtn.SetLabelColor(Color.white);
			_themeTabBtn.GetButtonComp().isEnabled = false;
		}

		private void PersonalTabClick()
		{
			_themeGroup.SetActive(false);
			_personalGroup.SetActive(true);
			_locationGroup.SetActive(false);
			ResetTabs();
			_personalTabBtn.SetLabelColor(Color.white);
			_personalTabBtn.GetButtonComp().isEnabled = false;
		}

		private void LocationTabClick()
		{
			_themeGroup.SetActive(false);
			_personalGroup.SetActive(false);
			_locationGroup.SetActive(true);
			ResetTabs();
			_locationTabBtn.SetLabelColor(Color.white);
			_locationTabBtn.GetButtonComp().isEnabled = false;
		}

		private void ResetTabs()
		{
			_themeTabBtn.ResetLabelColor();
			_personalTabBtn.ResetLabelColor();
			_locationTabBtn.ResetLabelColor();
			
			_themeTabBtn.GetButtonComp().isEnabled = true;
			_personalTabBtn.GetButtonComp().isEnabled = true;
			_locationTabBtn.GetButtonComp().isEnabled = true;
		}

		private void InitLevelProgress()
		{
			var levelProgress = GOManager.GetChildByName(_clip, "LevelProgress");
			
			var levelGroup = GOManager.GetChildByName(levelProgress, "LevelGroup");
			_levelTitle = GOManager.GetChildByName(levelGroup, "LevelLabel").GetComponent<UILabel>();
			_levelTitle.text = Lang.Transl("Level").ToUpper();
			_levelNumber = GOManager.GetChildByName(levelGroup, "Level").GetComponent<UILabel>();
			
			_slider = GOManager.GetChildByName(levelProgress, "ProgressBar").GetComponent<UISlider>();
			_xpCurrLabel = GOManager.GetChildByName(_slider.gameObject, "PointsLabel").GetComponent<UILabel>();
			_xpTitle = GOManager.GetChildByName(_xpCurrLabel.gameObject, "PtsLabel").GetComponent<UILabel>();
			_xpTitle.text = Lang.Transl("pts");
			
			var playerData = PlayerDataController.GetPlayerData();
			
			int level = playerData.GetLevel();
			_levelNumber.text = level.ToString();

			// The label shows total XP against the next level's threshold, while the slider shows
			// progress within the current level. With GetExp(3)=100, GetExp(4)=250 and 160 XP at
			// level 3, the label reads "160 / 250" and the slider is 60 / 150 = 0.4.
			_xpCurrLabel.text = string.Format("{0} / {1}", playerData.GetXP(), PartyData.GetExp(level + 1));
			_slider.value = (float)(playerData.GetXP() - PartyData.GetExp(level)) / (float)(PartyData.GetExp(level + 1) - PartyData.GetExp(level));
		}

		public override void ShowInWindow(System.Action onShow = null)
		{
			base.ShowInWindow(onShow);
			
			TweenPlayerInfoTabletWindow(true);
		}

		public override void HideOutWindow(System.Action onHide = null)
		{
			base.HideOutWindow(onHide);
			
			TweenPlayerInfoTabletWindow(false);
		}

		private void TweenShow()
		{
			// Fades the shadow in and scales the content to full size, both linearly over 0.35
			// seconds.
			HOTween.To(_shadow, 0.35f, new TweenParms().Prop("alpha", 0.549f).Ease(EaseType.Linear));
			HOTween.To(DragContent.transform, 0.35f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.Linear).
				OnComplete(() => { _collider.enabled = true; }));
					
			// Pauses the calendar as soon as the show tweens start.
			CalendarDataController.ChangePlaySpeed(CalendarDataController.TimerStatusE.Paused);
		}

		public void TweenPlayerInfoTabletWindow(bool show)
		{
			if (show)
			{
				// If the theme selection window is fully shown, it is hidden first, and the popup
				// tweens in only from that hide callback, so it appears after the other window has
				// gone.
				if (WindowsController.Instance.ThemeSelectionWindow.GetViewPhase() == ShowPhaseE.Showed)
				{
					WindowsController.Instance.ThemeSelectionWindow.HideWindow(() => { TweenShow(); });
				}
				else
				{
					TweenShow();
				}
			}
			else
			{
				// The collider goes off at once, before the fade, so the background cannot be
				// clicked again while the popup shrinks.
				_collider.enabled = false;
				HOTween.To(DragContent.transform, 0.35f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.Linear));
				HOTween.To(_shadow, 0.35f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear));
			}
		}
	}
}

/*
 * Runs the edit overlay of a placed scene object: two rotate buttons under a top anchor and a sell
 * button under a low anchor, which scale in and out with tweens. The constructor finds the child
 * objects by name, sets the anchors to the collapsed, hidden state, wires the button callbacks and
 * builds the tween sequences. Selling takes two presses. The first prices the selected workshop
 * items and widens the button to show the total. The second shows the money and sells those items.
 * A rotate press collapses a widened sell button, flips the object's parts and runs an optional
 * callback, while IsHover follows the pointer over any button.
 */
using Assets.Scripts.Workshop;
using Assets.Scripts.Core.GameObjectManager;
using System.Linq;
using Holoville.HOTween;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;
namespace Assets.Scripts.SceneObjects
{
	public class UObjectEditUIController
	{
		private GameObject _clip;
		private UObjectBase _uobj;
		private UObjectAnchorController _anchorController;

		private PlayerItemData.PlayerItemDataElement _itemData;

		private GameObject _topAnchor;
		private GameObject _lowAnchor;

		private ButtonReciever _rotateLeftBtn;
		private ButtonReciever _rotateRightBtn;
		private ButtonReciever _sellBtn;

		private GameObject _rotateLeftHighlight;
		private GameObject _rotateRightHighlight;

		private tk2dSprite _sellIcon;
		private tk2dSlicedSprite _sellNormal;
		private tk2dSlicedSprite _sellHighlight;
		private tk2dTextMesh _sellLabel;
		private BoxCollider _sellCollider;

		private float _width;

		private Sequence _showUiSeq = new Sequence();
		private Sequence _hideUiSeq = new Sequence();
		private Sequence _sellBtnSeq = new Sequence();
		private Sequence _sellBtnSmallSeq = new Sequence();

		/// <summary>
		/// Scale range for the show/hide tweens: anchors are set to half scale before showing and
		/// grow to full scale.
		/// </summary>
		private Vector3 _minSize = new Vector3(0.5f, 0.5f, 1f);
		private Vector3 _maxSize = new Vector3(1f, 1f, 1f);

		private float _time = 0.15f;

		/// <summary>
		/// True between the first and second sell press; cleared by HideUI, ResetSellButton,
		/// ResetBtnTween and the confirming press.
		/// </summary>
		private bool _isSellPressed;
		/// <summary>
		/// Width of the widened sell button, set by SetItemData; it is 0 when the constructor first
		/// builds the sell tween, which is rebuilt on every first press.
		/// </summary>
		private int _buttonWidth;

		/// <summary>
		/// Total sale value worked out on the first sell press and paid out on the second.
		/// </summary>
		private int _summ;

		private System.Action _rotateAct;

		public UObjectEditUIController(GameObject clip, UObjectBase obj)
		{
			_clip = clip;
			_uobj = obj;
			_anchorController = _uobj.GetSignAnchorController();

			_topAnchor = GOManager.GetChildByName(_clip, "TopAchor");
			_lowAnchor = GOManager.GetChildByName(_clip, "LowAchor");

			_rotateLeftBtn = GOManager.GetChildByName(_topAnchor, "RotateLeftBtn").GetComponent<ButtonReciever>();
			_rotateRightBtn = GOManager.GetChildByName(_topAnchor, "RotateRightBtn").GetComponent<ButtonReciever>();
			_sellBtn = GOManager.GetChildByName(_lowAnchor, "SellBtn").GetComponent<ButtonReciever>();

			_rotateLeftHighlight = GOManager.GetChildByName(_rotateLeftBtn.gameObject, "Highlight");
			_rotateRightHighlight = GOManager.GetChildByName(_rotateRightBtn.gameObject, "Highlight");
			_sellIcon = GOManager.GetChildByName(_sellBtn.gameObject, "Icon").GetComponent<tk2dSprite>();
			_sellNormal = GOManager.GetChildByName(_sellBtn.gameObject, "Normal").GetComponent<tk2dSlicedSprite>();
			_sellHighlight = GOManager.GetChildByName(_sellBtn.gameObject, "Highlight").GetComponent<tk2dSlicedSprite>();
			_sellLabel = GOManager.GetChildByName(_sellBtn.gameObject, "Label").GetComponent<tk2dTextMesh>();
			_sellCollider = _sellBtn.gameObject.GetComponent<BoxCollider>();

			_rotateLeftHighlight.SetActive(false);
			_rotateRightHighlight.SetActive(false);
			_sellHighlight.gameObject.SetActive(false);
			// Anchors first take the local offsets from the anchor controller; their world
			// positions are overwritten further down.
			_topAnchor.transform.localPosition = _anchorController.TopAnchor;
			_lowAnchor.transform.localPosition = _anchorController.BottomAnchor;
			// Starts the sell button collapsed: icon visible, label transparent, 44x36 frame.
			ResetSellButton();

			_topAnchor.gameObject.SetActive(false);
			_lowAnchor.gameObject.SetActive(false);

			_isSellPressed = false;

			InitEvents();

			// World y sits below the sign anchor (45 for the low anchor, 12 for the top) and the
			// earlier local x is reused as world x; e.g. a sign anchor at y=100 puts the low
			// anchor at 55 and the top anchor at 88.
			_lowAnchor.transform.position = new Vector3(_lowAnchor.transform.localPosition.x, _uobj.GetSignAnchor().transform.position.y - 45, 0);
			_topAnchor.transform.position = new Vector3(_topAnchor.transform.localPosition.x, _uobj.GetSignAnchor().transform.position.y - 12, 0);

			InitTweens();
			InitSellTween();
		}

        public bool IsHover { get; private set; }

        public void SetPosition(Vector3 topPos, Vector3 lowPos)
		{
			GOManager.SetPosition(_topAnchor, topPos, true);
			GOManager.SetPosition(_lowAnchor, lowPos, true);
		}

		/// <summary>
		/// Holds a single callback; a later call replaces the earlier one.
		/// </summary>
		public void AddTaskOnRotate(System.Action act)
		{
			_rotateAct = act;
		}

		public void SetItemData()
		{
			// Only selected items with an object reference are priced, which matches the items
			// that the second sell press sells.
			var sellItems = WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected && e.GetData().UobjRef != null).ToList().ConvertAll(e => e.GetData().UobjRef.GetPlayerItemData());
			_summ = 0;
			sellItems.ForEach(e => 
				_summ += DayEventsController.ProcessValueByDay(e.GetSellPrice(), 
		                          (DayEventsController.DayEventType)System.Enum.Parse(typeof(DayEventsController.DayEventType),(e.fnc + "Cost"))));
			// Items whose supply is full also add back supplyCount * supplyReloadPrice, e.g. 3 of
			// 3 at 5 adds 15.
			sellItems.ForEach(e =>
			{
				if (e.supplyCount == e.maxSupplyCount)
				{
					_summ += e.supplyCount * e.supplyReloadPrice;
				}
			});
			_sellLabel.text = "SELL: " + _summ + "$";
			// Width grows 10 units per label character plus 6: "SELL: 115$" has 10 characters,
			// giving 106; with nothing selected "SELL: 0$" gives 86.
			_buttonWidth = _sellLabel.text.Length * 10 + 6;
		}

		/// <summary>
		/// Inits controler events
		/// </summary>
		private void InitEvents()
		{
			_rotateLeftBtn.SetAction(RotateLeftClickAction);
			_rotateLeftBtn.SetHoverEnter(RotateLeftHoverEnterAction);
			_rotateLeftBtn.SetHoverExit(RotateLeftHoverExitAction);

			_rotateRightBtn.SetAction(RotateRightClickAction);
			_rotateRightBtn.SetHoverEnter(RotateRightHoverEnterAction);
			_rotateRightBtn.SetHoverExit(RotateRightHoverExitAction);

			_sellBtn.SetAction(SellClickAction);
			_sellBtn.SetHoverEnter(SellHoverEnterAction);
			_sellBtn.SetHoverExit(SellHoverExitAction);
		}

		/// <summary>
		/// Inits controler tweens
		/// </summary>
		private void InitTweens()
		{
			// Each sequence is killed before being rebuilt so the old one stops driving the same
			// transforms; autoKillOnComplete is off so the sequence can be restarted many times.
			_showUiSeq.Kill();
			_showUiSeq = new Sequence();
			_showUiSeq.autoKillOnComplete = false;
			_showUiSeq.id = "UObjectEditUiController _showUISeq";

			// Both anchors grow together from time 0 over _time (0.15 s), even if one of them
			// stays inactive.
			_showUiSeq.Insert(0f, HOTween.To(_topAnchor.gameObject.transform, _time, new TweenParms().Prop("localScale", _maxSize).Ease(EaseType.EaseInSine)));
			_showUiSeq.Insert(0f, HOTween.To(_lowAnchor.gameObject.transform, _time, new TweenParms().Prop("localScale", _maxSize).Ease(EaseType.EaseInSine)));

			_hideUiSeq.Kill();
			_hideUiSeq = new Sequence();
			_hideUiSeq.autoKillOnComplete = false;
			_hideUiSeq.id = "UObjectEditUiController _hideUiSeq";

			// After shrinking, each anchor is deactivated; the low anchor's callback also
			// collapses the sell button so the next ShowUI starts from the small state.
			_hideUiSeq.Insert(0f, HOTween.To(_topAnchor.gameObject.transform, _time, new TweenParms().Prop("localScale", _minSize).Ease(EaseType.EaseInQuint).OnComplete(() =>
			{
				_topAnchor.gameObject.SetActive(false);
			})));
			_hideUiSeq.Insert(0f, HOTween.To(_lowAnchor.gameObject.transform, _time, new TweenParms().Prop("localScale", _minSize).Ease(EaseType.EaseInQuint).OnComplete(() =>
			{
				_lowAnchor.gameObject.SetActive(false);
				ResetSellButton();
			})));
		}

		private void InitSellTween()
		{
			_sellBtnSeq.Kill();
			_sellBtnSeq = new Sequence();
			_sellBtnSeq.autoKillOnComplete = false;
			_sellBtnSeq.id = "UObjectEditUiController _sellBtnSeq";

			// Label x-scale snaps to 0 and then grows back to 1 over 0.3 s while fading in; the
			// collider widens to half the button width (106 gives 53) and 15 high.
			_sellBtnSeq.Insert(0f, HOTween.To(_sellLabel.gameObject.transform, 0.01f, new TweenParms().Prop("localScale", new Vector3(0, 1, 1))));
			_sellBtnSeq.Insert(0f, HOTween.To(_sellCollider, 0.1f, new TweenParms().Prop("size", new Vector3(_buttonWidth / 2, 15, 1))));

			// Frame and highlight stretch from 44 to _buttonWidth while the icon fades out, so the
			// price text takes the icon's place.
			_sellBtnSeq.Insert(0f, HOTween.To(_sellNormal, 0.15f, new TweenParms().Prop("dimensions", new Vector2(_buttonWidth, 36)).Ease(EaseType.EaseInSine)));
			_sellBtnSeq.Insert(0f, HOTween.To(_sellHighlight, 0.15f, new TweenParms().Prop("dimensions", new Vector2(_buttonWidth, 36)).Ease(EaseType.EaseInSine)));
			_sellBtnSeq.Insert(0f, HOTween.To(_sellIcon, 0.3f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.EaseInSine)));
			_sellBtnSeq.Insert(0f, HOTween.To(_sellLabel, 0.3f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInSine)));
			_sellBtnSeq.Insert(0f, HOTween.To(_sellLabel.gameObject.transform, 0.3f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInSine)));


			_sellBtnSmallSeq.Kill();
			_sellBtnSmallSeq = new Sequence();
			_sellBtnSmallSeq.autoKillOnComplete = false;
			_sellBtnSmallSeq.id = "UObjectEditUiController _sellBtnSmallSeq";

			// Collapse back to the 44x36 frame used by ResetSellButton: the label fades and
			// squeezes to zero width, then at 0.2 s its scale is restored to 1 while still
			// transparent, and the icon fades back in.
			_sellBtnSmallSeq.Insert(0f, HOTween.To(_sellNormal, 0.15f, new TweenParms().Prop("dimensions", new Vector2(44, 36)).Ease(EaseType.EaseInSine)));
			_sellBtnSmallSeq.Insert(0f, HOTween.To(_sellHighlight, 0.15f, new TweenParms().Prop("dimensions", new Vector2(44, 36)).Ease(EaseType.EaseInSine)));
			_sellBtnSmallSeq.Insert(0f, HOTween.To(_sellLabel, 0.15f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Ease(EaseType.EaseInSine)));
			_sellBtnSmallSeq.Insert(0f, HOTween.To(_sellLabel.gameObject.transform, 0.15f, new TweenParms().Prop("localScale", new Vector3(0, 1, 1)).Ease(EaseType.EaseInSine)));
			_sellBtnSmallSeq.Insert(0.2f, HOTween.To(_sellLabel.gameObject.transform, 0.01f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.EaseInSine)));
			_sellBtnSmallSeq.Insert(0f, HOTween.To(_sellIcon, 0.3f, new TweenParms().Prop("color", Color.white).Ease(EaseType.EaseInSine)));
		}

		/// <summary>
		/// Shows UI
		/// </summary>
		public void ShowUI()
		{
			// Resetting first drops any half-finished sell confirmation left from the last time
			// the overlay was open.
			ResetSellButton();

			// Only the anchors the anchor controller allows are activated; the other stays hidden
			// even though the show tween scales it.
			if (_anchorController.Sellable)
			{
				_lowAnchor.gameObject.transform.localScale = _minSize;
				_lowAnchor.gameObject.SetActive(true);
			}
			if (_anchorController.Rotatable)
			{
				_topAnchor.gameObject.transform.localScale = _minSize;
				_topAnchor.gameObject.SetActive(true);
			}
			// Pausing the hide sequence keeps it from shrinking the anchors while they grow.
			_hideUiSeq.Pause();
			_showUiSeq.Restart();

			// The supply button is hidden while editing; HideUI asks the object's UI controller to
			// restore it.
			_uobj.GetUobjectUIController().GetSupplyButton().SetActive(false);
		}

		/// <summary>
		/// Hides UI
		/// </summary>
		public void HideUI()
		{
			_isSellPressed = false;
			_showUiSeq.Pause();
			_hideUiSeq.Restart();

			// Supply button visibility is decided again by the object's UI controller rather than
			// simply turned back on.
			_uobj.GetUobjectUIController().CheckAiTypeAndEnableSupplyBtn();
		}

		#region Left rotate button functions
		/// <summary>
		/// Left rotate button hover enter action
		/// </summary>
		private void RotateLeftHoverEnterAction()
		{
			IsHover = true;
			// Completing the show tween snaps the anchors to full size when the pointer reaches a
			// button mid-animation.
			_showUiSeq.Complete();
			ActiveRotateLeftHightLight(true);
		}

		/// <summary>
		/// Left rotate button hover exit action
		/// </summary>
		private void RotateLeftHoverExitAction()
		{
			IsHover = false;
			ActiveRotateLeftHightLight(false);
		}

		/// <summary>
		/// Left rotate button click action
		/// </summary>
		private void RotateLeftClickAction()
		{
			AudioController.Instance.PlayAudio("button");
			IsHover = true;
			// A rotate press cancels a pending sell confirmation and animates the sell button back
			// to its small form.
			ResetBtnTween();
			// true selects the left-rotation direction for the parts that take one.
			RotateAction(true);
		}
		#endregion

		#region Right rotate button functions
		/// <summary>
		/// Right rotate button hover enter action
		/// </summary>
		private void RotateRightHoverEnterAction()
		{
			IsHover = true;
			_showUiSeq.Complete();
			ActiveRotateRightHightLight(true);
		}

		/// <summary>
		/// Right rotate button hover exit action
		/// </summary>
		private void RotateRightHoverExitAction()
		{
			IsHover = false;
			ActiveRotateRightHightLight(false);
		}

		/// <summary>
		/// Right rotate button click action
		/// </summary>
		private void RotateRightClickAction()
		{
			AudioController.Instance.PlayAudio("button");
			IsHover = true;
			ResetBtnTween();
			RotateAction(false);
		}
		#endregion

		#region Sell button functions
		/// <summary>
		/// Sell button hover enter action
		/// </summary>
		private void SellHoverEnterAction()
		{
			IsHover = true;
			_showUiSeq.Complete();
			ActiveSellHightLight(true);
		}

		/// <summary>
		/// Sell button hover exit action
		/// </summary>
		private void SellHoverExitAction()
		{
			IsHover = false;
			ActiveSellHightLight(false);
		}

		private void ActiveSellHightLight(bool value)
		{
			// The highlight is toggled only when its state differs, avoiding repeated SetActive
			// calls on every hover event.
			if (_sellHighlight.gameObject.activeSelf != value)
			{
				_sellHighlight.gameObject.SetActive(value);
			}
		}

		private void ActiveRotateLeftHightLight(bool value)
		{
			if (_rotateLeftHighlight.activeSelf != value)
			{
				_rotateLeftHighlight.SetActive(value);
			}
		}

		private void ActiveRotateRightHightLight(bool value)
		{
			if (_rotateRightHighlight.activeSelf != value)
			{
				_rotateRightHighlight.SetActive(value);
			}
		}

		/// <summary>
		/// Sell button click action
		/// </summary>
		private void SellClickAction()
		{
			IsHover = true;
			AudioController.Instance.PlayAudio("button");
			// First press only prepares and shows the price; the sale happens on the next press
			// while _isSellPressed is still true.
			if (!_isSellPressed)
			{
				_isSellPressed = true;
				// Pricing must come before InitSellTween, because the widening targets are built
				// from the _buttonWidth it sets.
				SetItemData();
				InitSellTween();
				_sellBtnSeq.Restart();
				_sellBtnSeq.Play();
			}
			else
			{
				_isSellPressed = false;
				// Snaps the widened animation to its end before the sale goes ahead.
				_sellBtnSeq.Complete();
				// Shows the total worked out on the first press at the object's position.
				UObjectsController.Instance.showMoneyContainer.ShowMoneyContainer(_summ, _uobj.transform.position);
				// Same selection filter as SetItemData, so the items sold are the ones that were
				// priced.
				var sellItems = WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected && e.GetData().UobjRef != null).ToList();
				sellItems.ForEach(e =>
				{
					e.GetData().UobjRef.SellItem(true);
				});

			}
		}
		#endregion

		/// <summary>
		/// Rotate objects
		/// </summary>
		private void RotateAction(bool conversely)
		{
			// Speakers and lights get the direction; table rotation and air-hockey flip take none.
			// The callback from AddTaskOnRotate runs last, after all parts have been turned.
			_uobj.SpeakerFlip(conversely);
			_uobj.TableRotate();
			_uobj.LightFlip(conversely);
			_uobj.AirHockeyFlip();
			if (_rotateAct != null)
				_rotateAct();
		}

		/// <summary>
		/// Resets sell buttons
		/// </summary>
		private void ResetSellButton()
		{
			// Resets the sell button to its collapsed look without animating: transparent label,
			// opaque icon, 44x36 frame and a 25x15 collider.
			_isSellPressed = false;
			_sellLabel.color = new Color(1, 1, 1, 0);
			_sellIcon.color = Color.white;
			var size = new Vector2(44f, 36f);
			_sellNormal.dimensions = size;
			_sellHighlight.dimensions = size;
			_sellCollider.size = new Vector3(25, 15, 1);
		}

		private void ResetBtnTween()
		{
			// Collapses the sell button only when it is widened, so rotate presses without a
			// pending sale start no animation.
			if (_isSellPressed)
			{
				_isSellPressed = false;
				_sellBtnSmallSeq.Restart();
				_sellBtnSmallSeq.Play();
			}
		}

		/// <summary>
		/// Kills all four sequences so none keeps tweening these objects once the controller is
		/// dropped.
		/// </summary>
		public void Destruct()
		{
			_showUiSeq.Kill();
			_hideUiSeq.Kill();
			_sellBtnSeq.Kill();
			_sellBtnSmallSeq.Kill();
		}

	}
}

/*
 * Runs an upgrade-choice scene with mostly static, shared state. Rewards are queued with
 * AddDataToShow before Init runs, because CreateCards reads the first queued entry. Init loads
 * DiscoContainer, builds five cards, registers frame callbacks through FrameCreator and lays out
 * one, two or three cards. Input stays off until AnimationFinished turns it on. Choosing a card
 * animates the camera and card, applies the reward through QuestContoller, and allows skipping
 * once the flash finishes. Any input then calls ExitScreen, which destroys everything and may load
 * WorldMapRes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Audio;
using Assets.Scripts.View.Interface.ShadowNgui;
using Holoville.HOTween;
using InControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;


	namespace Assets.Scripts.View.Interface.DiscoBall
	{
		public class DiscoBallController
		{
			private static readonly DiscoBallController _instance = new DiscoBallController();
			/// <summary>
			/// After CreateCards this holds five cards, in order, built from children Card1 to
			/// Card5.
			/// </summary>
			private static List<DiscoBallCard> _cardsList = new List<DiscoBallCard>();
			/// <summary>
			/// Rewards queued for the next Init; only Destruct clears the queue.
			/// </summary>
			private static List<QuestReward> _dataToShowList = new List<QuestReward>();
			private static GameObject _clip;
			private static GameObject _discoSphere;
			private static GameObject _lowerBorder;
			private static GameObject _upperBorder;
			private static Camera _camera;
			private static Vector3 _cameraStartPos = Vector3.zero;
			private static Quaternion _cameraStartRot;
			private static tk2dBaseSprite _flash;
			private static Animator _discoBallAnim;
			private static bool _isInit = false;
			private static bool _isAnimFinished = false;
			/// <summary>
			/// Gates mouse, arrow and stick input; set by AnimationFinished and cleared as soon as
			/// a card is chosen.
			/// </summary>
			private static bool _canControll = false;
			private static bool _canSkipScreen = false;
			private static Ray _ray;
			private static RaycastHit _hit;

			private static UILabel _upTitleLabel;
			private static UIPanel _upTitlePanel;
			/// <summary>
			/// Instance fields used for keyboard and gamepad hovering, reached from the static
			/// UpdateControll through _instance.
			/// </summary>
			private int _currentHoveredCardIndex;
			private DiscoBallCard _currentCard;

			public static DiscoBallController Instance { get { return _instance; } }
			
			public static void Init()
			{
				_clip = GOManager.LoadFromResources("DiscoBall/DiscoContainer");
				_camera = GOManager.GetChildByName(_clip, "Camera").GetComponent<Camera>();
				// Sets the field of view from the screen shape: 1920x1080 gives 1080/1920*100+10 =
				// 66.25 degrees, and taller screens get a wider view.
				_camera.fieldOfView = (float)Screen.height / (float)Screen.width * 100f + 10f;
				CreateCards();
				_lowerBorder = GOManager.GetChildByName(_camera.gameObject, "Low");
				_upperBorder = GOManager.GetChildByName(_camera.gameObject, "Up");
				_flash = GOManager.GetChildByName(_camera.gameObject, "Flash").GetComponent<tk2dBaseSprite>();
				var discoBallGO = GOManager.GetChildByName(_clip, "DiscoBall");
				_discoBallAnim = discoBallGO.GetComponent<Animator>();
				_discoSphere = GOManager.GetChildByName(discoBallGO, "Sphere001");
				_upTitlePanel = GameObject.Find("Message").GetComponent<UIPanel>();
				var dragContent = GOManager.GetChildByName(_upTitlePanel.gameObject, "DragContent");
				_upTitleLabel = GOManager.GetChildByName(dragContent, "TitleLabel").GetComponent<UILabel>();
				_upTitleLabel.text = Lang.Transl("Choose your upgrade").ToUpper();
				_discoBallAnim.StopPlayback();
				FrameCreator.Init();
				// SphereRotation runs on the fixed tick and UpdateControll on the normal tick;
				// Destruct removes both.
				FrameCreator.AddFixed(SphereRotation, 0.0f, false);
				FrameCreator.AddNormal(UpdateControll, 0.0f, false);
				// Saved after loading; ShowCards restores this pose, and the mouse parallax
				// offsets from it.
				_cameraStartPos = _camera.transform.localPosition;
				_cameraStartRot = _camera.transform.rotation;
				_canControll = false;
				_canSkipScreen = false;
				ShowCards();
			}

			/// <summary>
			/// Destroys the old cards and builds five inactive ones. With one reward, every card
			/// gets entry 0. With two, cards 4 and 5 get entries 0 and 1. With three or more, cards
			/// 1 to 3 get entries 0 to 2. Any other card gets entry 0, so at least one reward must
			/// be queued.
			/// </summary>
			public static void CreateCards()
			{
				_cardsList.ForEach(e=>e.Destruct());
				_cardsList.Clear();
				AudioController.Instance.PlayAudio("new_level");
				for (var i = 0; i < 5; i++)
				{
					var data = _dataToShowList[0];
					if (_dataToShowList.Count == 1 && i == 1)
					{
						data = _dataToShowList[i - 1];
					}
					if (_dataToShowList.Count == 2)
					{
						if (i == 3 || i == 4)
						{
							data = _dataToShowList[i - 3];
						}
					}
					if (_dataToShowList.Count > 2 && i<3)
					{
						data = _dataToShowList[i];
					}
					var card = new DiscoBallCard(GOManager.GetChildByName(_clip, "Card" +(i + 1)),data.Type);
					_cardsList.Add(card);
					card.SetActive(false);
				}
			}

			private static void UpdateControll()
			{
				// Checked before the control gate, so skipping still works after a choice has
				// turned control off.
				if (_canSkipScreen == true)
				{
					if (Input.GetMouseButtonDown(0) || Input.anyKey || (InputManager.ActiveDevice != null && InputManager.ActiveDevice.AnyButton.WasPressed))
					{
						ExitScreen();
					}
				}
				if (_canControll == false) return;
				// Mouse parallax: x shifts by (mouseX - width/2)/width*20, from -10 to +10, and y
				// by mouseY/(height/2), from 0 to 2.
				_camera.gameObject.transform.localPosition = new Vector3(_cameraStartPos.x + (Input.mousePosition.x - Screen.width / 2f) / Screen.width * 20f, _cameraStartPos.y + Input.mousePosition.y / (Screen.height * 0.5f), _cameraStartPos.z);
				_ray = _camera.ScreenPointToRay(Input.mousePosition);
				// The mask 1 << 13 limits hits to layer 13; on a miss, _hit.transform is null.
				Physics.Raycast(_ray, out _hit, float.PositiveInfinity, 1 << 13);
				DiscoBallCard hoveredCard = null;
				// Highlight follows the hovered card each frame, and a click stops the loop at the
				// clicked card.
				foreach (var card in _cardsList)
				{
					var isMouseCollideCard = _hit.transform != null && _hit.transform.gameObject.GetInstanceID() == card.GetCardClip().GetInstanceID();
					card.ShowHighlight(isMouseCollideCard);
					if (Input.GetMouseButtonDown(0))
					{
						if (isMouseCollideCard == true)
						{
							hoveredCard = card;
							break;
						}
					}
				}
				if (hoveredCard != null)
				{
					// On a click, every other card is unhighlighted and the clicked card is
					// highlighted, then chosen while the button is held.
					_cardsList.Where(e => e != hoveredCard).ToList().ForEach(e => e.ShowHighlight(false, true));
					hoveredCard.ShowHighlight(true, true);
					if (Input.GetMouseButton(0))
					{
						ChooseCard(hoveredCard);
					}
				}
				
				if ((InputManager.ActiveDevice != null && (
					InputManager.ActiveDevice.RightStick.Left.WasPressed ||
					InputManager.ActiveDevice.LeftStick.Left.WasPressed)) || Input.GetKeyDown(KeyCode.LeftArrow))
				{
					// The index is stepped first and then wrapped by ChangeHoverCard.
					_instance._currentHoveredCardIndex--;
					_instance.ChangeHoverCard(ref _instance._currentHoveredCardIndex);
				}
				if ((InputManager.ActiveDevice != null && (
					InputManager.ActiveDevice.RightStick.Right.WasPressed ||
					InputManager.ActiveDevice.LeftStick.Right.WasPressed)) || Input.GetKeyDown(KeyCode.RightArrow))
				{
					_instance._currentHoveredCardIndex++;
					_instance.ChangeHoverCard(ref _instance._currentHoveredCardIndex);
				}
				if ((InputManager.ActiveDevice != null && InputManager.ActiveDevice.Action1.WasPressed) || Input.GetKeyDown(KeyCode.Return))
				{
					// Does nothing until arrows or sticks have set a current card.
					_instance.ChooseCurrentCard();
				}
			}

			/// <summary>
			/// The index counts only active cards and wraps, writing back through ref: with three
			/// active cards, -1 becomes 2 and 3 becomes 0.
			/// </summary>
			private void ChangeHoverCard(ref int index)
			{
				var orederedCards = _cardsList.Where(e => e.IsActive).ToList();
				if(index < 0)
				{
					index = orederedCards.Count-1;
				}
				else if(index > orederedCards.Count - 1)
				{
					index = 0;
				}
				DeHoveredAllCards();
				_currentCard = orederedCards[index];
				_currentCard.ShowHighlight(true, true);
			}
			private void ChooseCurrentCard()
			{
				if (_currentCard == null) return;
				ChooseCard(_currentCard);
			}

			private void DeHoveredAllCards()
			{
				_cardsList.ForEach(e=>e.ShowHighlight(false, true));
			}

			/// <summary>
			/// Tears the scene down. WorldMapRes loads after a 0.5 second fade only when
			/// WinScreenWindow.СanOpenObjects returns false.
			/// </summary>
			private static void ExitScreen()
			{
				FrameCreator.RemoveNormal(UpdateControll);
				Destruct();
				if (!WinScreenWindow.СanOpenObjects())
				{
					var time = 0.5f;
					ShadowNguiController.FadeIn(time, () =>
					{
						SceneManager.LoadScene("WorldMapRes");
					}, ShadowNguiController.LoaderImageE.Random);
				}
			}

			/// <summary>
			/// Control is turned off first so only one card is chosen. The camera moves to the
			/// card, offset by 35 up and 146 in z, and tilts 10 degrees. The card spins -720
			/// degrees, two turns, relative to its current angle. The flash rises to full alpha and
			/// back over two 0.45 second yoyo loops, then skipping is allowed and the prompt
			/// changes.
			/// </summary>
			private static void ChooseCard(DiscoBallCard card)
			{
				_canControll = false;
				AudioController.Instance.PlayAudio("button");
				HOTween.To(_camera.gameObject.transform, 1.0f, new TweenParms().Prop("position", new Vector3(card.GetClip().transform.position.x, card.GetClip().transform.position.y + 35, _camera.gameObject.transform.position.z + 146), false).Ease(EaseType.EaseOutSine));
				HOTween.To(_camera.gameObject.transform, 1.0f, new TweenParms().Prop("eulerAngles", new Vector3(_camera.gameObject.transform.eulerAngles.x + 10, _camera.gameObject.transform.eulerAngles.y, _camera.gameObject.transform.eulerAngles.z), false).Ease(EaseType.EaseOutSine));
				HOTween.To(card.GetCardClip().transform, 1.0f, new TweenParms().Prop("eulerAngles", new Vector3(0, -720, 0), true).Ease(EaseType.EaseOutElastic));
				HOTween.To(_flash, 0.45f, new TweenParms().Prop("color", new Color(_flash.color.r,_flash.color.g,_flash.color.b,1)).Ease(EaseType.EaseInBack).Loops(2, LoopType.Yoyo).OnComplete(() =>
				{
					_canSkipScreen = true;
					_upTitleLabel.text = Lang.Transl("Click any key to continue").ToUpper();
				}));
				
				// Cards left unhighlighted move 300 back in local z over 0.1 seconds. The chosen
				// card is still highlighted at this point and is unhighlighted only afterwards.
				foreach (var cardToDue in _cardsList)
				{
					if (cardToDue.IsHighlight() == false)
					{
						HOTween.To(cardToDue.GetClip().transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(cardToDue.GetClip().transform.localPosition.x, cardToDue.GetClip().transform.localPosition.y, cardToDue.GetClip().transform.localPosition.z-300), false).Ease(EaseType.Linear));
					}
				}
				// The reward is applied at once, before the tweens finish.
				QuestContoller.ApplyChoosenData(card.GetData());
				card.ShowHighlight(false, true);
			}
			
			private static void SphereRotation()
			{
				if (_discoSphere != null)
				{
					_discoSphere.transform.Rotate(0, 0, 1);
				}
			}
			
			public static void AddDataToShow(QuestReward data)
			{
				_dataToShowList.Add(data);
			}

			/// <summary>
			/// Borders jump to ±30 and tween to ±19.5 over 0.5 seconds, the flash is made
			/// transparent and the camera pose is restored. One reward shows Card2, two show Card4
			/// and Card5, and three or more show Card1 to Card3; rewards past the third are not
			/// shown.
			/// </summary>
			private static void ShowCards()
			{
				GOManager.SetY(_lowerBorder, -30f, true);
				GOManager.SetY(_upperBorder, 30f, true);
				_flash.color = new Color(_flash.color.r,_flash.color.g,_flash.color.b,0);
				_camera.gameObject.transform.localPosition = _cameraStartPos;
				_camera.gameObject.transform.rotation = _cameraStartRot;
				
				HOTween.To(_lowerBorder.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(_lowerBorder.transform.localPosition.x, -19.5f, _lowerBorder.transform.localPosition.z), false).Ease(EaseType.Linear));
				HOTween.To(_upperBorder.transform, 0.5f, new TweenParms().Prop("localPosition", new Vector3(_lowerBorder.transform.localPosition.x, 19.5f, _lowerBorder.transform.localPosition.z), false).Ease(EaseType.Linear));

				_cardsList.ForEach(e=>e.SetActive(false));
				_isAnimFinished = false;
				if (_dataToShowList.Count == 2)
				{
					_cardsList[3].SetActive(true);
					_cardsList[4].SetActive(true);
					_cardsList[3].UpdateCard(_dataToShowList[0]);
					_cardsList[4].UpdateCard(_dataToShowList[1]);
				}
				else if (_dataToShowList.Count == 1)
				{
					_cardsList[1].SetActive(true);
					_cardsList[1].UpdateCard(_dataToShowList[0]);
				}
				else if (_dataToShowList.Count >= 3)
				{
					_cardsList[0].SetActive(true);
					_cardsList[1].SetActive(true);
					_cardsList[2].SetActive(true);
					_cardsList[0].UpdateCard(_dataToShowList[0]);
					_cardsList[1].UpdateCard(_dataToShowList[1]);
					_cardsList[2].UpdateCard(_dataToShowList[2]);
				}
				// Rebind resets the animator so its animation starts again.
				_discoBallAnim.Rebind();
			}

			/// <summary>
			/// Reached through DiscoBallEvents; this is what enables card input.
			/// </summary>
			public static void AnimationFinished()
			{
				_isAnimFinished = true;
				_canControll = true;
			}
			
			/// <summary>
			/// Unregisters the frame callbacks, empties the reward queue, stops tweens on every
			/// animated target, destroys the cards and drops the references. Init has to run again
			/// with freshly queued rewards.
			/// </summary>
			public static void Destruct()
			{
				FrameCreator.RemoveFixed(SphereRotation);
				FrameCreator.RemoveNormal(UpdateControll);
				_dataToShowList.Clear();
				HOTween.Kill(_upperBorder.transform);
				HOTween.Kill(_lowerBorder.transform);
				HOTween.Kill(_camera.gameObject.transform);
				HOTween.Kill(_flash);
				foreach (var card in _cardsList)
				{
					HOTween.Kill(card.GetClip().transform);
				}
				_cardsList.ForEach(e=>e.Destruct());
				_cardsList.Clear();
				_discoBallAnim = null;
				_camera = null;
				_discoSphere = null;
				_upperBorder = null;
				_lowerBorder = null;
				_flash = null;
				_upTitleLabel = null;
				_upTitlePanel = null;
				_isInit = false;
			}
		}
	}

/*
 * Builds and animates one chat bubble for the tablet messenger from a dialogue database entry. The
 * constructor finds child widgets by name for the message type and hides the background. FillData
 * then fills text, photo and avatar and queues delayed tasks through FrameCreator: layout after 1,
 * copying the background height into Height after 3, and an entrance animation after 6. Show,
 * SetPositionY and Destruct control the bubble afterwards. Show is ignored until the first
 * SetPositionY ends the creating phase, and once Destruct's delayed task runs, the destructed flag
 * turns later calls into no-ops.
 */
using System.Linq;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.QuestDialog;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Font = UnityEngine.Font;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
	public class MobileTabletMessage
	{
		/// <summary>
		/// Root object of the bubble; Destruct destroys it and sets this to null.
		/// </summary>
		private GameObject _clip;
		private MobileTabletMessenger.MessageType _type;
		private UIWidget _widget;
		private UISprite _corner;
		private UISprite _bg;
		private UILabel _message;
		private UITexture _photo;
		private UITexture _avatarSprite;
		private DialogMessageData _data;
		private DialogueEntry _dialogEntryData;
		/// <summary>
		/// Marks the first bubble in a run: it alone shows the corner, the avatar and the
		/// speaker-name prefix.
		/// </summary>
		private bool _isFirst;
		private bool _isShow;
		private bool _hasPhoto;
		private bool _hasMessage;
		/// <summary>
		/// Stays true from construction until the first SetPositionY call, and blocks Show during
		/// that time.
		/// </summary>
		private bool _isCreating;
		private bool _isDestructed;
		/// <summary>
		/// Last move tween, checked so that a new move is not animated while an earlier one is
		/// still running.
		/// </summary>
		private Tweener _moveTween;
		/// <summary>
		/// Padding in widget units between the background edges and its content, used by every
		/// layout method.
		/// </summary>
		private int _gapY = 16;
		private int _gapX = 16;


		/// <summary>
		/// The clip must contain "Bg" with a "Message" child; Mine and Someone bubbles also need
		/// "Photo" and "Corner" under Bg, and Someone needs "Avatar" on the clip. When isShow is
		/// false, the bubble starts fully transparent. The tween argument picks the bounce entrance
		/// over the plain fade.
		/// </summary>
		public MobileTabletMessage(GameObject clip, DialogMessageData data, MobileTabletMessenger.MessageType type
			, bool isFirst, bool tween, bool isShow = true)
		{
			_isCreating = true;
			_clip = clip;
			_type = type;
			_data = data;
			_isFirst = isFirst;
			_isShow = isShow;

			_widget = clip.GetComponent<UIWidget>();
			_widget.alpha = !_isShow ? 0 : 1;

			_bg = GameObjectManager.GOManager.GetChildByName(_clip, "Bg").GetComponent<UISprite>();
			// The background stays invisible until a layout or entrance animation raises its
			// alpha.
			_bg.alpha = 0;
			_message = GameObjectManager.GOManager.GetChildByName(_bg.gameObject, "Message").GetComponent<UILabel>();
			_message.text = string.Empty;

			if (_type == MobileTabletMessenger.MessageType.Mine || 
				_type == MobileTabletMessenger.MessageType.Someone)
			{
				_photo = GameObjectManager.GOManager.GetChildByName(_bg.gameObject, "Photo").GetComponent<UITexture>();
				_corner = GameObjectManager.GOManager.GetChildByName(_bg.gameObject, "Corner").GetComponent<UISprite>();
				_corner.gameObject.SetActive(_isFirst);
			}

			if (_type == MobileTabletMessenger.MessageType.Someone)
			{
				_avatarSprite = GameObjectManager.GOManager.GetChildByName(_clip, "Avatar").GetComponent<UITexture>();
				_avatarSprite.gameObject.SetActive(_isFirst);
				_avatarSprite.alpha = 0;
			}
			_isDestructed = false;
			_hasPhoto   = false;
			_hasMessage = true;
			// Placeholder until the delayed task copies the real background height.
			Height = 75;

			FillData(tween);
		}

		public int Height { get; set; }

		public DialogueEntry GetDialogEntryData()
		{
			return _dialogEntryData;
		}

		public DialogMessageData GetMessageData()
		{
			return _data;
		}

		private void FillData(bool tween)
		{
			if (_isDestructed) return;
			var conv = DataBaseSyncController.DialogSysController.initialDatabase.GetConversation(_data.ConversationId);
			_dialogEntryData = conv.GetDialogueEntry(_data.DialogId);
			var dataBase = DataBaseSyncController.DialogSysController.initialDatabase;
			var diagEntry = dataBase.GetDialogueEntry(_data.ConversationId, _data.DialogId);
			// System messages return early and never schedule an entrance tween;
			// SystemMessFillPositions makes them visible by setting the background alpha to 1.
			if (_type == MobileTabletMessenger.MessageType.System)
			{
				SetPositionX(10);
				switch (_data.SystemMessageType)
				{
					case DialogMessageData.SystemMessageE.LeftTheGroup:
						_message.text = Lang.Transl("left chat");
						break;
					case DialogMessageData.SystemMessageE.JoinedTheGroup:
						// Uses the conversant of the entry, and First throws if no actor has that
						// id.
						_message.text = dataBase.actors.First(e => e.id == diagEntry.ConversantID).LocalizedName +
							" " +
							Lang.Transl("joined chat");
						break;
					case DialogMessageData.SystemMessageE.InvitedToTheChat:
						_message.text = Lang.Transl("invited to chat");
						break;
				}

				FrameCreator.AddDelayedTask(SystemMessFillPositions, 1, "Message FillPositions");
				FrameCreator.AddDelayedTask(() => { Height = _bg.height; }, 3, "Message Heigth");
				return;
			}
			// Takes the text from the entry's field for the current localisation and schedules the
			// same tasks as System messages; the else branch is skipped, so no entrance tween runs
			// here either.
			if (_type == MobileTabletMessenger.MessageType.SystemMess)
			{
				SetPositionX(10);
				_message.text = DataBaseSyncController.TryGetDiagFieldValue(diagEntry,
					Localisator.Localisation.ToString());
				FrameCreator.AddDelayedTask(SystemMessFillPositions, 1, "Message FillPositions");
				FrameCreator.AddDelayedTask(() => { Height = _bg.height; }, 3, "Message Heigth");
			}
			else
			{

				// Mine bubbles sit at x = 675, and every other type reaching this branch sits at x
				// = -670.
				SetPositionX(_type == MobileTabletMessenger.MessageType.Mine ? 675 : -670);
				var dialogueActor = dataBase.actors.First(e => e.id == diagEntry.ActorID);
				string characterName = dialogueActor.Name;
				var dialogueEntry = diagEntry;
				string diagText =
					DataBaseSyncController.TryGetDiagFieldValue(dialogueEntry, Localisator.Localisation.ToString());
				// Leading and trailing newlines are removed. If nothing is left, the message
				// counts as absent and the label stays empty.
				string dialogMessage = diagText.Trim('\n');
				if (string.IsNullOrEmpty(dialogMessage)) _hasMessage = false;
				if (_hasMessage)
				{
					if (dialogMessage.Length < 12)
					{
						// Short texts get trailing spaces so the bubble keeps a minimum width; for
						// example, "Hi" becomes "Hi" followed by 10 spaces.
						dialogMessage = dialogMessage.PadRight(12);
					}
					_message.text = string.Empty;
					// Puts the speaker name in NGUI colour markup ahead of the text, only on the
					// first non-Mine bubble.
					if (!string.IsNullOrEmpty(characterName) && _isFirst && _type != MobileTabletMessenger.MessageType.Mine)
					{
						_message.text += "[166BA1]" + characterName + ":[-] ";
					}

					_message.text += _type == MobileTabletMessenger.MessageType.Mine
						? "[FFFFFF]" + dialogMessage + "[-]"
						: "[081D47]" + dialogMessage + "[-]";
				}

				// Loads the image named in the entry's "Photo" field from Resources. If the load
				// fails, the failure is logged and the bubble is treated as having no photo.
				// MineMessFillPositions hides the photo anyway.
				string photoName = GetPhotoName(diagEntry);
				if (!string.IsNullOrEmpty(photoName))
				{
					_hasPhoto = true;
					Texture photoTex =
						(Texture) Resources.Load("Textures/MessagePhotos/" + photoName);
					if (photoTex != null)
					{
						_photo.mainTexture = photoTex;
						_photo.width = photoTex.width;
						_photo.height = photoTex.height;
					}
					else
					{
						Debug.Log("MessPhoto can`t load: <color=yellow>" + photoName + "</color>");
						_hasPhoto = false;
					}
				}
				if (_type == MobileTabletMessenger.MessageType.Someone)
				{
					_avatarSprite.mainTexture = DataBaseSyncController.DialogSysController.initialDatabase
						.GetActor(_dialogEntryData.ActorID).portrait;
				}
				if (_type == MobileTabletMessenger.MessageType.Mine)
				{
					FrameCreator.AddDelayedTask(MineMessFillPositions, 1, "Message FillPositions");
				}
				else
				{
					FrameCreator.AddDelayedTask(SomeMessFillPositions, 1, "Message FillPositions");
				}
				// Height is read only after the layout task has resized the background.
				FrameCreator.AddDelayedTask(() => { Height = _bg.height;}, 3, "Message Heigth");
				if (tween)
				{
					FrameCreator.AddDelayedTask(ShowTween, 6, "Show message");
				}
				else
				{
					FrameCreator.AddDelayedTask(FadeInTween, 6, "Show message");
				}
			}
		}

		/// <summary>
		/// The avatar pops in only on the first Someone bubble, scaling from 0.2 up to its current
		/// scale. The background wobbles: it goes to 0.5 degrees at 0.1 s, then moves relatively by
		/// -1 (to -0.5) and by +1 (back to 0.5), and returns to 0 at 0.4 s.
		/// </summary>
		private void ShowTween()
		{
			var tween = new Sequence();
			tween.id = "MobileTabletMessage ShowTween";
			if (_type == MobileTabletMessenger.MessageType.Someone && _isFirst)
			{
				tween.Insert(0, HOTween.To(_avatarSprite, 0.1f, new TweenParms()
					.Prop("alpha", 1)
					.Ease(EaseType.EaseInSine)));
				tween.Insert(0, HOTween.From(_avatarSprite.transform, 0.1f, new TweenParms().Prop("localScale"
					, new Vector3(0.2f ,0.2f, 0)).Ease(EaseType.EaseInSine)));
			}
			tween.Insert(0, HOTween.To(_bg, 0.35f, new TweenParms()
				.Prop("alpha", 1)
				.Ease(EaseType.EaseOutBounce)));
			tween.Insert(0.1f, HOTween.To(_bg.transform, 0.1f, new TweenParms()
				.Prop("eulerAngles", new Vector3(0, 0, 0.5f))
				.Ease(EaseType.EaseOutBounce)));
			tween.Insert(0.2f, HOTween.To(_bg.transform, 0.1f, new TweenParms()
				.Prop("eulerAngles", new Vector3(0, 0, -1f), true)
				.Ease(EaseType.EaseOutBounce)));
			tween.Insert(0.3f, HOTween.To(_bg.transform, 0.1f, new TweenParms()
				.Prop("eulerAngles", new Vector3(0, 0, 1f), true)
				.Ease(EaseType.EaseOutBounce)));
			tween.Insert(0.4f, HOTween.To(_bg.transform, 0.1f, new TweenParms()
				.Prop("eulerAngles", new Vector3(0, 0, 0f))
				.Ease(EaseType.EaseOutBounce)));
			tween.Play();
		}

		/// <summary>
		/// Animates the avatar for every Someone bubble without checking _isFirst, but the
		/// constructor left the avatar inactive on bubbles that are not first.
		/// </summary>
		private void FadeInTween()
		{
			var tween = new Sequence();
			tween.id = "MobileTabletMessage FadeInTween";
			if (_type == MobileTabletMessenger.MessageType.Someone)
			{
				tween.Insert(0, HOTween.To(_avatarSprite, 0.1f, new TweenParms()
					.Prop("alpha", 1)
					.Ease(EaseType.EaseInSine)));
				tween.Insert(0, HOTween.From(_avatarSprite.transform, 0.1f, new TweenParms().Prop("localScale"
					, new Vector3(0.2f ,0.2f, 0)).Ease(EaseType.EaseInSine)));

			}
			tween.Insert(0, HOTween.To(_bg, 0.35f, new TweenParms()
				.Prop("alpha", 1)
				.Ease(EaseType.EaseOutBounce)));
			tween.Play();
		}

		/// <summary>
		/// Centres the text horizontally and wraps it with padding; for example, a 200x30 label
		/// gives a 232x62 background.
		/// </summary>
		private void SystemMessFillPositions()
		{
			SetPosition(_message, new Vector3(0, -_gapY, 0));
			_bg.alpha = 1;
			_bg.width = _message.width + (2 * _gapX);
			_bg.height = _message.height + (2 * _gapY);
		}

		/// <summary>
		/// Offsets the text left by one gap and hides the photo, then sizes the background from the
		/// text alone.
		/// </summary>
		private void MineMessFillPositions()
		{
			SetPosition(_message, new Vector3(-_gapX, -_gapY, 0));
			_photo.gameObject.SetActive(false);
			_bg.width = _message.width + (2 * _gapX);
			_bg.height = (2 * _gapY) + _message.height;
		}

		/// <summary>
		/// Picks one of three layouts: text only, photo only, or photo below the text. The last
		/// layout also handles a bubble with neither text nor photo.
		/// </summary>
		private void SomeMessFillPositions()
		{
			if (_hasMessage && !_hasPhoto)
			{
				SetPosition(_message, new Vector3(_gapX, -_gapY, 0));
				_photo.gameObject.SetActive(false);
				_bg.width = _message.width + (2 * _gapX);
				_bg.height = (2 * _gapY) + _message.height;
			}
			else if (!_hasMessage && _hasPhoto)
			{
				SetPosition(_photo, new Vector3(_gapX, -_gapY, 0));
				_message.gameObject.SetActive(false);
				// A photo-only bubble is at least 100 wide before padding, so a 60-wide photo
				// gives a background 132 wide.
				var minWidth = _photo.width <= 100 ? 100 : _photo.width;
				_bg.width = minWidth + (2 * _gapX);
				_bg.height = (2 * _gapY) + _photo.height;
			}
			else
			{
				SetPosition(_message, new Vector3(_gapX, -_gapY, 0));
				// Puts the photo one gap below the text. For example, a 200x40 label over a
				// 150x100 photo gives a background 232 wide and 188 high.
				SetPosition(_photo, new Vector3(_gapX, -((2 * _gapY) + _message.height), 0));
				_bg.width = _photo.width <= _message.width ? _message.width + (2 * _gapX) : _photo.width + (2 * _gapX);
				_bg.height = (3 * _gapY) + _message.height + _photo.height;
			}
		}
		private void SetPosition(UIRect obj, Vector3 pos)
		{
			obj.gameObject.transform.localPosition = pos;
		}

		/// <summary>
		/// Returns the value of the first field titled "Photo", or an empty string if there is no
		/// such field or its value is empty.
		/// </summary>
		private string GetPhotoName(DialogueEntry dialog)
		{
			Field photoField = null;
			foreach (var field in dialog.fields)
			{
				if (field.title == "Photo")
				{
					photoField = field;
					break;
				}
			}

			return photoField != null && !string.IsNullOrEmpty(photoField.value) ? photoField.value : string.Empty;
		}

		/// <summary>
		/// Does nothing if the state is unchanged, after destruction, or during creation. Running
		/// widget tweens are killed before a 0.15 s alpha tween. Hiding deactivates the clip when
		/// the tween completes, and showing activates it when the tween starts. Each update stops
		/// the tween if the bubble is destroyed meanwhile.
		/// </summary>
		public void Show(bool show)
		{
			if (show == _isShow || _isDestructed || _isCreating) return;
			_isShow = show;
			HOTween.Kill(_widget);
			if (_widget != null)
			{
				HOTween.To(_widget, 0.15f, !show
					? new TweenParms().Prop("alpha", 0f).Ease(EaseType.EaseOutQuad)
						.OnComplete(() => { _clip.SetActive(false); })
						.OnUpdate(() =>
						{
							if (_isDestructed) HOTween.Kill(_widget);
						})
					: new TweenParms().Prop("alpha", 1f).Ease(EaseType.EaseOutQuad)
						.OnStart(() => { _clip.SetActive(true); })
						.OnUpdate(() =>
						{
							if (_isDestructed) HOTween.Kill(_widget);
						})
				);
			}
		}

		/// <summary>
		/// With relative set, y is added to the current height; for example, y = 100 with a current
		/// y of -50 gives 50.
		/// </summary>
		public void SetPositionY(float y, bool relative = false, bool tween = false)
		{
			if (_isDestructed) return;
			var pos = _clip.transform.localPosition;
			pos.y = !relative ? y : pos.y + y;
			// Moves are animated only when no earlier move is still running; otherwise the
			// position is applied directly.
			if (tween && (_moveTween == null || _moveTween.isComplete))
			{
				// Stops any other tween on the transform first, so only this move drives
				// localPosition.
				HOTween.Kill(_clip.transform);
				_moveTween = HOTween.To(_clip.transform, 0.15f, new TweenParms()
					.Prop("localPosition", pos)
					.Ease(EaseType.EaseOutQuad).Id("Message SetPositionY"));
			}
			else
			_clip.transform.localPosition = pos;
			// The first position call ends the creating phase, so Show starts to work from here
			// on.
			_isCreating = false;
		}

		private void SetPositionX(float x)
		{
			var pos = _clip.transform.localPosition;
			pos.x = x;
			_clip.transform.localPosition = pos;
		}

		/// <summary>
		/// Fades the bubble out through Show(false), which is skipped while it is still creating or
		/// already hidden. After a 0.25 delay it sets the destructed flag, kills the tweens and
		/// destroys the clip.
		/// </summary>
		public void Destruct()
		{
			Show(false);
			FrameCreator.AddDelayedTask(() =>
			{
				_isDestructed = true;
				HOTween.Kill(this);
				HOTween.Kill(_clip);
				Object.Destroy(_clip);
				_clip = null;

			}, 0.25f, "Message: Destruct");
		}
	}
}

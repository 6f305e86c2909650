/*
 * Holds one messenger conversation: the list icon it was built on, its dialogue data, and the
 * bubbles it creates under the shared messages root. A live line goes through
 * DelayedConstructMess, which shows the typing sign. CallConstructMess then runs later or when
 * skipped, and ConstructMessage builds the bubble. AddMessage positions the bubble, saves it when
 * asked, updates the player's chat data and queues a restack. PreloadOldMessages rebuilds the
 * history once, without saving or running scripts. Destruct cancels the pending message task and
 * destroys every bubble and the icon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.QuestDialog;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    /// <summary>
    /// One conversation of the tablet messenger: its icon in the chat list and the message
    /// bubbles it stacks in the messages scroll view.
    /// </summary>
    public class MobileTabletChat
    {
        private GameObject _clip;
        private readonly GameObject _messRoot;
        private readonly MobileTabletMessenger _messenger;

        private Conversation _conversation;
        private DialogConversationData _data;
        private readonly List<MobileTabletMessage> _messages = new List<MobileTabletMessage>();

        private UILabel _nameLabel;
        private UITexture _face;
        private readonly Color _selected = new Color(0.1f, 0.47f, 0.95f);
        /// <summary>
        /// The unselected tint has zero alpha, so an unselected icon gets no visible highlight; the
        /// selected tint is opaque blue.
        /// </summary>
        private readonly Color _normal = new Color(0.03f, 0.113f, 0.28f, 0f);

        /// <summary>
        /// Dialogue entry id that is waiting to be built; -1 means nothing is pending, and only one
        /// entry can wait at a time.
        /// </summary>
        private int _pendingId = -1;
        private bool _preloading;
        /// <summary>
        /// Vertical gap added after every bubble, both when stacking and when summing the height.
        /// </summary>
        private const int GapY = 10;

        public Action OnCreateMess;
        public Action OnUserScript;

        /// <summary>
        /// The clip must have Name and Face children; they are looked up once here.
        /// </summary>
        public MobileTabletChat(GameObject clip, int id, GameObject messRoot, WindowBase winBase, MobileTabletMessenger messenger)
        {
            _clip = clip;
            Id = id;
            _messRoot = messRoot;
            _messenger = messenger;

            _nameLabel = GOManager.GetChildByName(_clip, "Name").GetComponent<UILabel>();
            _face = GOManager.GetChildByName(_clip, "Face").GetComponent<UITexture>();
        }

        public int Id { get; private set; }
        public bool IsFinished { get; set; }
        public bool IsSelected { get; private set; }

        public void FillData(Conversation conv, DialogConversationData data)
        {
            _conversation = conv;
            _data = data;
            _nameLabel.text = data.Name;
            if (!string.IsNullOrEmpty(data.FaceName))
                _face.mainTexture = Resources.Load<Texture>("Textures/Faces/" + data.FaceName);
        }

        public Conversation GetConversationData()
        {
            return _conversation;
        }

        public DialogConversationData GetDialogConversationData()
        {
            return _data;
        }

        public GameObject GetClip()
        {
            return _clip;
        }

        /// <summary>
        /// Counts the bubbles built so far; system lines count only when asked for.
        /// </summary>
        public int GetMessagesCount(bool withSystem)
        {
            // Only lines with SystemMessageE.No count as real. For example, three lines and one
            // notice give 4 with system lines and 3 without.
            return withSystem
                ? _messages.Count
                : _messages.Count(e => e.GetMessageData().SystemMessageType == DialogMessageData.SystemMessageE.No);
        }

        public MobileTabletMessage GetLastMessage()
        {
            return _messages.Count == 0 ? null : _messages[_messages.Count - 1];
        }

        /// <summary>
        /// Busy while a message is being typed, old messages are being rebuilt or the chat is over.
        /// </summary>
        public bool IsChatBusy()
        {
            return IsFinished || _preloading || _pendingId >= 0;
        }

        /// <summary>
        /// Ticks to wait before the next message: longer after a longer last message.
        /// </summary>
        public float GetTimeStep()
        {
            MobileTabletMessage last = GetLastMessage();
            DialogueEntry entry = last == null ? null : last.GetDialogEntryData();
            if (entry == null)
                return 4;
            string text = DataBaseSyncController.TryGetDiagFieldValue(entry, Localisator.Localisation.ToString());
            // Integer division adds 1 for each full 20 characters of localized text. For example,
            // 45 characters gives 4 + 2 = 6; with no last entry or empty text the result is 4.
            return 4 + (string.IsNullOrEmpty(text) ? 0 : text.Length / 20);
        }

        public float GetTotalHeight()
        {
            // Two bubbles of heights 50 and 30 give 50 + 10 + 30 + 10 = 100.
            return _messages.Sum(e => e.Height + GapY);
        }

        public void SetSelected(bool selected)
        {
            IsSelected = selected;
            _clip.GetComponent<UIButton>().defaultColor = selected ? _selected : _normal;
            _messages.ForEach(e => e.Show(selected));
            // The typing sign is shared by the messenger, so a chat deselected while it has a
            // pending message hides the sign.
            if (!selected && _pendingId >= 0)
                _messenger.ShowTyping(false);
        }

        public void SetPositionY(float y, bool relative = false, bool tween = false)
        {
            Vector3 pos = _clip.transform.localPosition;
            // Y is stored negated: an absolute y of 30 sets local y to -30, and a relative y of 30
            // moves the icon 30 further down.
            pos.y = !relative ? -y : pos.y - y;
            if (tween)
            {
                HOTween.Kill(_clip.transform);
                HOTween.To(_clip.transform, 0.2f, new TweenParms().Prop("localPosition", pos).Ease(EaseType.EaseOutQuad));
            }
            else
                _clip.transform.localPosition = pos;
        }

        /// <summary>
        /// Shows the typing sign and builds the message after the delay.
        /// </summary>
        public void DelayedConstructMess(int diagId, float delay)
        {
            // A second request is ignored while one is pending, so callers should wait for
            // IsChatBusy to clear.
            if (_pendingId >= 0)
                return;
            _pendingId = diagId;
            _messenger.ShowTyping(true);
            // The task name includes the chat Id, so only this chat's task is cancelled by name.
            FrameCreator.AddDelayedTask(CallConstructMess, delay, "ChatConstructMess" + Id);
        }

        /// <summary>
        /// Builds the message that is being typed now, without waiting for the rest of the delay.
        /// </summary>
        public void CallConstructMess()
        {
            // The delayed task also lands here; the -1 check makes any later call, such as a skip
            // after the task ran, do nothing.
            if (_pendingId < 0)
                return;
            FrameCreator.RemoveDelayedTaskByInfo("ChatConstructMess" + Id);
            int id = _pendingId;
            // The id is cleared before building, so the chat is no longer busy when the message's
            // user script runs.
            _pendingId = -1;
            _messenger.ShowTyping(false);
            ConstructMessage(id, true, true, true);
        }

        public void ConstructMessage(int diagId, bool runScript, bool tween, bool save)
        {
            // An id missing from the conversation builds nothing and runs no script.
            DialogueEntry entry = _conversation.GetDialogueEntry(diagId);
            if (entry == null)
                return;
            Actor actor = DataBaseSyncController.DialogSysController.initialDatabase.GetActor(entry.ActorID);
            // A System title wins over the actor. Otherwise a player actor gives Mine, and any
            // other or unknown actor gives Someone.
            MobileTabletMessenger.MessageType type = entry.Title == "System"
                ? MobileTabletMessenger.MessageType.SystemMess
                : actor != null && actor.IsPlayer ? MobileTabletMessenger.MessageType.Mine : MobileTabletMessenger.MessageType.Someone;

            // The timestamp is the current time, including for history rebuilt through here.
            var data = new DialogMessageData { ConversationId = Id, DialogId = diagId, Datatime = DateTime.Now.ToString() };
            MobileTabletMessage last = GetLastMessage();
            // Marks the start of a run: true when there is no last bubble, when the last one has
            // no entry or is a system line, or when the actor changes. Two lines in a row from one
            // actor give true, then false.
            bool isFirst = last == null || last.GetDialogEntryData() == null ||
                           last.GetMessageData().SystemMessageType != DialogMessageData.SystemMessageE.No ||
                           last.GetDialogEntryData().ActorID != entry.ActorID;
            AddMessage(data, type, isFirst, tween, save);

            if (runScript && !string.IsNullOrEmpty(entry.userScript))
            {
                _messenger.RunUserScript(Id, diagId);
                if (OnUserScript != null)
                    OnUserScript();
            }
        }

        public void ConstructSystemMessage(DialogMessageData.SystemMessageE systemType)
        {
            MobileTabletMessage last = GetLastMessage();
            var data = new DialogMessageData
            {
                ConversationId = Id,
                DialogId = last == null ? 0 : last.GetMessageData().DialogId,
                SystemMessageType = systemType,
                Datatime = DateTime.Now.ToString()
            };
            // A system line always starts a run, never tweens and is always saved.
            AddMessage(data, MobileTabletMessenger.MessageType.System, true, false, true);
        }

        /// <summary>
        /// Rebuilds the saved history of this chat once, behind the preload sign.
        /// </summary>
        public void PreloadOldMessages()
        {
            // Runs only on an empty chat and never twice at once.
            if (_messages.Count > 0 || _preloading)
                return;
            _preloading = true;
            _messenger.ShowPreload(true);
            FrameCreator.AddDelayedTask(() =>
            {
                List<DialogMessageData> history = PlayerDataController.GetPlayerData().GetConversationHistoryList(Id).ToList();
                foreach (DialogMessageData item in history)
                {
                    // Saved system lines are rebuilt as they are. Other lines are rebuilt from
                    // their dialogue ids with scripts, tweens and saving off.
                    if (item.SystemMessageType != DialogMessageData.SystemMessageE.No)
                        AddMessage(item, MobileTabletMessenger.MessageType.System, true, false, false);
                    else
                        ConstructMessage(item.DialogId, false, false, false);
                }
                _preloading = false;
                _messenger.ShowPreload(false);
            }, 0.25f, "PreloadOldMessages");
        }

        private void AddMessage(DialogMessageData data, MobileTabletMessenger.MessageType type, bool isFirst, bool tween, bool save)
        {
            // The prefab name is TabletMessage followed by the type name, for example
            // TabletMessageMine.
            GameObject prefab = Resources.Load<GameObject>("Windows/GameHUDWindow/TabletMessage" + type);
            var mess = new MobileTabletMessage(NGUITools.AddChild(_messRoot, prefab), data, type, isFirst, tween, IsSelected);
            // The new bubble is placed below the existing ones before being added, at minus their
            // total height.
            mess.SetPositionY(-GetTotalHeight());
            _messages.Add(mess);

            if (save)
                PlayerDataController.GetPlayerData().SaveConversationStep(data);
            // The chat data gets the count without system lines and this chat's selected state.
            PlayerDataController.GetPlayerData().SetChatData(Id, GetMessagesCount(false), IsSelected);
            _messenger.UpdateActiveMail();

            // Bubbles know their height a few frames after they are filled: restack then.
            FrameCreator.AddDelayedTask(Restack, 4, "ChatRestack");
            if (OnCreateMess != null)
                OnCreateMess();
        }

        private void Restack()
        {
            // A restack queued before Destruct finds no clip and does nothing.
            if (_clip == null)
                return;
            float y = 0;
            foreach (MobileTabletMessage mess in _messages)
            {
                // Every bubble is tweened to its place from the top, using heights that are known
                // by now.
                mess.SetPositionY(-y, false, true);
                y += mess.Height + GapY;
            }
            if (OnCreateMess != null)
                OnCreateMess();
            // Only the selected chat updates the messenger's scroll bar.
            if (IsSelected)
                _messenger.UpdateScrollMessBar();
        }

        public void Destruct()
        {
            FrameCreator.RemoveDelayedTaskByInfo("ChatConstructMess" + Id);
            _messages.ForEach(e => e.Destruct());
            _messages.Clear();
            HOTween.Kill(_clip.transform);
            Object.Destroy(_clip);
            _clip = null;
        }
    }
}

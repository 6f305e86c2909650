/*
 * Runs the tablet messenger. It adds one chat item for each dialogue-system conversation whose
 * first entry's Lua condition holds, stacks those items in a scrolling list, and feeds the
 * selected chat its next dialogue entry. The constructor looks up the child panels and buttons,
 * preloads the chats and registers a per-frame mouse-wheel handler, which Destruct removes. Each
 * chat gets its own late-update timer, and that timer calls CreateNextMessage only for the
 * selected chat. CreateNextMessage follows the last entry's outgoing links: NPC entries become
 * delayed messages and player entries become answer buttons. MobileTabletPreload shows or hides
 * the loading overlay, with an optional alpha tween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Dialogue_System.TestDialogs;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using Assets.Scripts.Windows.QuestDialog;
using Holoville.HOTween;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletMessenger
    {
        /// <summary>
        /// Root UI object; every child lookup by name starts here.
        /// </summary>
        private readonly GameObject _clip;
        private readonly WindowBase _base;
        private GameObject _messagesScroll;
        private GameObject _chatScroll;
        private UIPanel _scrollMessPanel;
        private UIPanel _scrollChatPanel;
        private GameObject _scrollChatView;
        /// <summary>
        /// Visible height of the message area; a chat taller than this turns on the message
        /// scrollbar and the scroll buttons.
        /// </summary>
        private readonly int _scrollSize = 525;
        /// <summary>
        /// Scale applied to the mouse wheel axis before it moves the message scrollbar.
        /// </summary>
        private readonly float _scrollMouse = 0.33f;
        /// <summary>
        /// Vertical spacing of chat icons; the chat at index n sits at 177 * n.
        /// </summary>
        private readonly int _chatIconSize = 177;
        /// <summary>
        /// Interval in seconds of each chat timer, and the base unit of message delays.
        /// </summary>
        private readonly float _chatTick = 0.25f;

        private MobileTabletTypeIcon _typeIcon;
        private MobileTabletPreload _preload;
        private MobileTabletWarning _warning;
        private MobileTabletAnswerPanel _answerPanel;

        private readonly GameObject _objChatPrefab;

        private UIScrollView _scrollMessView;
        private UIScrollBar _scrollMessBar;
        private UISlider _scrollChatBar;

        private UIButton _skipButton;

        /// <summary>
        /// Id of the open chat, or -1 when none is open.
        /// </summary>
        private int _selectedChatId;

        private List<MobileTabletChat> _chatsList;
        /// <summary>
        /// Titles of added conversations, so duplicates are detected by title rather than by id.
        /// </summary>
        private List<string> _chatName;

        public MobileTabletMessenger(GameObject clip, WindowBase winBase)
        {
            _clip = clip;
            _base = winBase;
            _objChatPrefab = Resources.Load<GameObject>("Windows/GameHUDWindow/TabletChatItem");
            _chatsList = new List<MobileTabletChat>();
            _chatName = new List<string>();

            // Both scroll setups must run before PreloadChats, because AddChat parents items under
            // _scrollChatView and passes _scrollMessPanel to each chat.
            InitCharScroll();
            InitMessScroll();

            _typeIcon = new MobileTabletTypeIcon(_clip.GetChildByName("TypeIcon"));
            _preload = new MobileTabletPreload(_clip.GetChildByName("Preload"));
            _warning = new MobileTabletWarning(_clip.GetChildByName("Warning"), _base, this);
            _answerPanel = new MobileTabletAnswerPanel(_clip.GetChildByName("AnswerPanel"), _base, this);

            _skipButton = _clip.GetChildByName("SkipMessage").GetComponent<UIButton>();
            winBase.AddButton(_skipButton, SkipTyping, "button");

            // Runs after the answer panel and preload overlay exist, since opening a conversation
            // uses both.
            PreloadChats();

            // ControlUpdate handles the mouse wheel every frame until Destruct removes it.
            FrameCreator.AddNormal(ControlUpdate, 0);
        }
        
        private void SkipTyping()
        {
            // Skipping is ignored while the preload overlay or the answer buttons are visible.
            if (_preload.PreloadShow || _answerPanel.IsAnswersShow)
                return;

            MobileTabletChat chat = GetChatById(_selectedChatId);
            if (chat == null)
                return;
            chat.CallConstructMess();
        }

        /// <summary>
        /// Two cases start a step. A chat with no saved history and no messages posts a join notice
        /// and reads the links of entry 0. Otherwise the links of the last message's entry are
        /// read, and an entry with no links ends the dialogue. The resulting shell then either
        /// raises answer buttons or schedules the next NPC message.
        /// </summary>
        private void CreateNextMessage(MobileTabletChat chat)
        {
            Conversation conv = chat.GetConversationData();
            MessageIdShell shell = new MessageIdShell();

            //Если сообщение еще не выводилось, то выводим мессагу из первой для перехода строчки
            if (PlayerDataController.GetPlayerData().GetConversationHistoryList(chat.Id).Count == 0 && chat.GetMessagesCount(false) == 0)
            {
                chat.ConstructSystemMessage(DialogMessageData.SystemMessageE.JoinedTheGroup);
                // Entry 0 is the conversation's start entry; its outgoing links lead to the first
                // real line.
                shell = GetShellFromLinks(chat, conv.GetDialogueEntry(0).outgoingLinks);
            }
            else if (chat.GetLastMessage() != null && chat.GetLastMessage().GetDialogEntryData()!=null)
            {
                shell = GetShellFromLinks(chat, chat.GetLastMessage().GetDialogEntryData().outgoingLinks);

                // The Lua variable is re-read on every step, so a dialogue script can lock chat
                // switching; TryOpenConversation, ChatUpClick and ChatDownClick all honour the
                // flag.
                WindowsController.Instance.MobileTabletWindow.IsLockChat = DialogueLua.GetVariable("LockChatMessenger").AsBool;

                // With no outgoing links the shell from above stays uninitialised, so after the
                // finish handling the method stops at the IsInited check.
                if (chat.GetLastMessage().GetDialogEntryData().outgoingLinks.Count <= 0)
                {
                    //Конец диалога
                    chat.ConstructSystemMessage(DialogMessageData.SystemMessageE.LeftTheGroup);
                    chat.IsFinished = true;

                    if (WindowsController.Instance.ObjectiveWindow!=null)
                        WindowsController.Instance.ObjectiveWindow.ClearCompleteAndFailed();
                }             
            }

            // An uninitialised shell means no link passed its condition; nothing is shown, and the
            // chat timer tries again on its next tick.
            if (!shell.IsInited) return;

            if (shell.PlayerAnswersList.Count > 0)
            {
                if (!chat.IsSelected) //ответ нужно выбрать только в выбранном чате
                    return;
                int i = 0;
                bool isReward = false;
                bool isExit = false;
                foreach (var j in shell.PlayerAnswersList)
                {
                    // An answer titled Reward or Exit anywhere in the list turns the whole answer
                    // set into one special button.
                    isReward |= conv.GetDialogueEntry(j).Title.Equals("Reward");
                    isExit |= conv.GetDialogueEntry(j).Title.Equals("Exit");

                }
                if (isReward || isExit)
                {
                    // The single button is built from the entry at PlayerAnswersList[0].
                    _answerPanel.PrepareAnswerButtons(0);//Создаем только одну кнопку, даже если изначально 2 вопроса
                    if (isReward)
                        _answerPanel.InitRewardButtonAction(chat.Id, conv.GetDialogueEntry(shell.PlayerAnswersList[0]));
                    else if(isExit)
                        _answerPanel.InitExitButtonAction(chat.Id, conv.GetDialogueEntry(shell.PlayerAnswersList[0]));
                }
                else
                {
                    // One button per answer; the index i follows list order, so buttons keep the
                    // authored order.
                    _answerPanel.PrepareAnswerButtons(shell.PlayerAnswersList.Count);
                    foreach (var j in shell.PlayerAnswersList)
                    {
                        _answerPanel.InitDiagButtonAction(i, chat.Id, conv.GetDialogueEntry(j));
                        i++;
                    }
                }

                _answerPanel.AnswersShow();
            }
            else
            {
                // The delay scales with the chat's time step; a step of 4 gives 0.25 * 4 = 1
                // second.
                chat.DelayedConstructMess(shell.Id, _chatTick * chat.GetTimeStep());
            }
        }

        /// <summary>
        /// Entries whose Lua condition fails are skipped. Player entries are collected as answers.
        /// Each passing NPC entry overwrites Id, so the last one in the order wins. With links to
        /// NPC entries A and B both passing and shuffled to B, A, the shell gets Id = A.
        /// </summary>
        private MessageIdShell GetShellFromLinks(MobileTabletChat chat, List<Link> outlinks)
        {
            var shell = new MessageIdShell();
            Conversation conv = chat.GetConversationData();

            if (outlinks == null||outlinks.Count <= 0)
                return shell;


            // Only link sets with no player entry are shuffled, which makes the NPC reply a random
            // passing one.
            if (!CheckLinksForPlayerActor(outlinks,conv))
            {
                var rand = new System.Random();
                outlinks = outlinks.OrderBy(e => rand.Next()).ToList();
            }

            foreach (Link link in outlinks)
            {
                DialogueEntry entry = conv.GetDialogueEntry(link.destinationDialogueID);
                Actor actor = DataBaseSyncController.DialogSysController.initialDatabase.GetActor(entry.ActorID);

                if (!Lua.IsTrue(entry.conditionsString)) continue;

                shell.IsInited = true;
                if (actor.IsPlayer)
                    shell.PlayerAnswersList.Add(entry.id);
                else
                    shell.Id = entry.id;
            }
            return shell;
        }

        /// <summary>
        /// Returns true as soon as any destination entry belongs to a player actor.
        /// </summary>
        private bool CheckLinksForPlayerActor(List<Link> list, Conversation currConversationData)
        {
            foreach (Link link in list)
            {
                DialogueEntry entry = currConversationData.GetDialogueEntry(link.destinationDialogueID);
                Actor actor = DataBaseSyncController.DialogSysController.initialDatabase.GetActor(entry.ActorID);
                if (actor.IsPlayer)
                    return true;
            }
            return false;
        }

        public bool HasChatById(int id)
        {
            return _chatsList.Count(chat => chat.Id == id) != 0;
        }
        public MobileTabletChat GetChatById(int id)
        {
            // Returns null for an unknown id; the list is scanned twice.
            return HasChatById(id) ? _chatsList.First(chat => chat.Id == id) : null;
        }

        /// <summary>
        /// After each addition the selection is reset to the first chat in the list and that chat
        /// is opened. The first chat therefore ends up selected, or the id stays -1 if nothing was
        /// added.
        /// </summary>
        private void PreloadChats()
        {
            _selectedChatId = -1;
            foreach (Conversation conv in DataBaseSyncController.DialogSysController.initialDatabase.conversations)
            {
                if (Lua.IsTrue(conv.GetFirstDialogueEntry().conditionsString) && !_chatName.Contains(conv.Title))
                {
                    AddChat(conv);
                    _selectedChatId = _chatsList.Count<=0?-1:_chatsList[0].Id;
                    MobileTabletChat chat = GetChatById(_selectedChatId);
                    if (chat != null)
                        OpenConversation(chat);
                }
            }
        }

        private void TryOpenConversation(MobileTabletChat chat)
        {
            // Does nothing while chat switching is locked, or if the chat is already open.
            if (WindowsController.Instance.MobileTabletWindow.IsLockChat || chat.Id == _selectedChatId)
                return;

            if (_scrollMessBar != null)
                _scrollMessBar.enabled = chat.GetTotalHeight() > _scrollSize;

            OpenConversation(chat);
        }

        private void OpenConversation(MobileTabletChat chat)
        {
            // Cancels any pending delayed task tagged PreloadOldMessages before switching chats.
            FrameCreator.RemoveDelayedTaskByInfo("PreloadOldMessages");

            _preload.ShowPreload(false);

            // The actual switch runs in the callback after the answer buttons are hidden, so
            // selection, scroll reset and saved chat data change only then.
            _answerPanel.HideAnswersButtons(() =>
            {
                _chatsList.ForEach(e => e.SetSelected(false));
                ResetScrollView();

                _selectedChatId = chat.Id;

                chat.SetSelected(true);

                // Saves the chat's current message count with the flag true; AddChat registers a
                // chat with 0 and false.
                PlayerDataController.GetPlayerData().SetChatData(chat.Id, chat.GetMessagesCount(false), true);
                UpdateActiveMail();

                // Old messages are reloaded only when player history holds entries for this
                // conversation.
                if (PlayerDataController.GetPlayerData().GetConversationHistoryList(chat.GetDialogConversationData().Id).Count > 0)
                    chat.PreloadOldMessages();
            });
        }
        
        /// <summary>
        /// The new item is hooked so that new messages invalidate the message scroll bounds and
        /// user scripts rescan for new conversations. It is placed at 177 * its index, and clicking
        /// it tries to open it. The first chat ever added is opened at once.
        /// </summary>
        public void AddChat(Conversation convData)
        {
            MobileTabletChat chat =
                        new MobileTabletChat(NGUITools.AddChild(_scrollChatView.gameObject, _objChatPrefab),convData.id,
                            _scrollMessPanel.gameObject, _base, this)
                        {
                            OnCreateMess = MessScrollBoundsUpdate,
                            OnUserScript = TryAddNewChat,
                        };

            DialogConversationData data = CreateDataFromConversation(convData);
        
            chat.FillData(convData,data);
            _chatsList.Add(chat);

            PlayerDataController.GetPlayerData().SetChatData(convData.id, 0, false);

            _chatName.Add(convData.Title);

            chat.SetPositionY(_chatIconSize * (_chatsList.Count - 1), false, false);

            // Every chat gets its own timer; timers of unselected chats do nothing when they fire.
            AddChatTimer(chat);

            if (_chatsList.Count == 1)
                OpenConversation(chat);

            _base.AddButton(chat.GetClip().GetComponent<UIButton>(), () => TryOpenConversation(chat), "button");
        }

        /// <summary>
        /// Copies the title, the id and the optional Face field.
        /// </summary>
        private DialogConversationData CreateDataFromConversation(Conversation convData)
        {
            var newData = new DialogConversationData();

            if (convData.FieldExists("Face"))
            {
                newData.FaceName = convData.AssignedField("Face").value;

            }

            newData.Name = convData.Title;
            newData.Id = convData.id;

            return newData;
        }

        /// <summary>
        /// Marks the chat finished and moves the selection down at once. The removal itself runs
        /// 0.25 s later under the tag RemoveChat: it drops the chat and its title, clears its saved
        /// data, and refreshes the HUD state. It then resets the chat list panel to its top
        /// position and repacks the remaining icons at 177 * i.
        /// </summary>
        public void RemoveChat(MobileTabletChat chat)
        {
            if (chat == null)
                return;

            _typeIcon.ShowTyping(false);

            // Opens the chat below the current one, if there is one and switching is not locked.
            ChatDownClick();

            chat.IsFinished = true;

            FrameCreator.AddDelayedTask(() =>
            {
                _chatsList.Remove(chat);

                _chatName.Remove(chat.GetConversationData().Title);

                PlayerDataController.GetPlayerData().RemoveCharData(chat.Id);
                UpdateActiveMail();

                chat.Destruct();

                _scrollChatPanel.transform.localPosition = new Vector3(-69f, 522f, 0f);
                _scrollChatPanel.clipOffset = new Vector2(10f, -258f);

                for (var i = 0; i < _chatsList.Count; i++)
                    _chatsList[i].SetPositionY(_chatIconSize * i, false, true);
            }, 0.25f, "RemoveChat");
        }

        /// <summary>
        /// Adds conversations whose first-entry condition has become true since the last scan; the
        /// title check stops re-adding existing chats.
        /// </summary>
        public void TryAddNewChat()
        {
            foreach (Conversation conv in DataBaseSyncController.DialogSysController.initialDatabase.conversations)
            {
                if (Lua.IsTrue(conv.GetFirstDialogueEntry().conditionsString) && !_chatName.Contains(conv.Title))
                    AddChat(conv);
            }
        }

        private void AddChatTimer(MobileTabletChat chat)
        {
            // Finished chats get no timer.
            if (chat.IsFinished) return;

            // On each tick the callback proceeds only if the chat is idle and selected, the window
            // is fully shown, and neither the answers nor the warning are visible.
            FrameCreator.AddLateUpdate(() =>
            {
                if (chat != null && !chat.IsChatBusy())
                {
                    if (chat.IsSelected && _base.GetViewPhase() == WindowBase.ShowPhaseE.Showed)
                        if (!_answerPanel.IsAnswersShow && !_warning.WarningShow)
                            CreateNextMessage(chat);
                }
            }, _chatTick, false);
        }

        /// <summary>
        /// RemoveChat defers the list change, so removing inside this loop does not shift indices.
        /// </summary>
        public void RemoveFinishedChats()
        {
            for (var i = 0; i < _chatsList.Count; i++)
                if (_chatsList[i].IsFinished)
                    RemoveChat(_chatsList[i]);
        }

        public void ShowWarning(bool show)
        {
            if (_warning != null)
                _warning.ShowWarning(show);
        }

        public void ShowPreload(bool show, bool tween = false)
        {
            if (_preload != null)
                _preload.ShowPreload(show, false);
        }
        public void ShowTyping(bool show)
        {
            if (_typeIcon != null)
                _typeIcon.ShowTyping(show);
        }
        public void AnswersHide()
        {
            if (_answerPanel != null)
                _answerPanel.HideAnswersButtons(null);
        }

        public void RunUserScript(int chatId, int dialId)
        {
            if (_answerPanel != null)
                _answerPanel.RunUserScript(chatId, dialId);
        }

        public void ConstructMessage(int chatId, int diagId, bool runScript)
        {
            // Unknown chat ids are ignored.
            if (GetChatById(chatId) == null) return;

            GetChatById(chatId).ConstructMessage(diagId, runScript, true, true);
        }
        private void InitMessScroll()
        {
            _messagesScroll = _clip.GetChildByName("MessagesScroll");
            _scrollMessPanel = _messagesScroll.GetChildByName("ScrollView").GetComponent<UIPanel>();
            _scrollMessView = _scrollMessPanel.gameObject.GetComponent<UIScrollView>();
            _scrollMessBar = _messagesScroll.GetChildByName("MessageScroller").GetComponent<UIScrollBar>();
            // The scrollbar starts disabled and is enabled later once content exceeds 525.
            _scrollMessBar.enabled = false;

            var chatsUp = _messagesScroll.GetChildByName("ButtonUp");
            _base.AddButton(chatsUp.GetComponent<UIButton>(), MessUpClick, "button");

            var chatsDown = _messagesScroll.GetChildByName("ButtonDown");
            _base.AddButton(chatsDown.GetComponent<UIButton>(), MessDownClick, "button");

            // Starts at 1, the same value that ResetScrollView and UpdateScrollMessBar restore.
            _scrollMessBar.value = 1;
        }
        public enum MessageType
        {
            System,
            Someone,
            Mine,
            SystemMess
        }

        /// <summary>
        /// Result of GetShellFromLinks. IsInited is true once any link passes its condition. Id
        /// holds the NPC entry to show, or -1. PlayerAnswersList holds the ids of player answer
        /// entries.
        /// </summary>
        class MessageIdShell
        {
            public bool IsInited = false;
            public int Id = -1;
            public List<int> PlayerAnswersList = new List<int>();
        }

        /// <summary>
        /// Go scroll panel
        /// </summary>
        public UIPanel GetMessScrollPanel()
        {
            return _scrollMessPanel;
        }

        public void MessScrollBoundsUpdate()
        {
            _scrollMessView.InvalidateBounds();
        }

        public void UpdateScrollMessBar()
        {
            _scrollMessBar.value = 1;
            _scrollMessView.UpdateScrollbars(true);
        }

        private void MessUpClick()
        {
            MobileTabletChat chat = GetChatById(_selectedChatId);
            if (chat != null && chat.GetTotalHeight() > _scrollSize)
            {
                _scrollMessBar.enabled = true;
                // Steps half a visible height as a fraction of the scrollable range; with a total
                // of 1575 the range is 1050, so each click moves 262.5 / 1050 = 0.25.
                _scrollMessBar.value -= _scrollSize / 2f / (chat.GetTotalHeight() - _scrollSize);
            }
        }

        private void MessDownClick()
        {
            MobileTabletChat chat = GetChatById(_selectedChatId);
            if (chat != null && chat.GetTotalHeight() > _scrollSize)
            {
                _scrollMessBar.enabled = true;
                // Same step as MessUpClick, in the opposite direction.
                _scrollMessBar.value += _scrollSize / 2f / (chat.GetTotalHeight() - _scrollSize);
            }
        }

        private void InitCharScroll()
        {
            _chatScroll = _clip.GetChildByName("ChatScroll");
            _scrollChatView = _chatScroll.GetChildByName("ScrollView");
            _scrollChatPanel = _scrollChatView.GetComponent<UIPanel>();
            _scrollChatBar = _chatScroll.GetChildByName("Slider").GetComponent<UISlider>();

            var upBut = _chatScroll.GetChildByName("ButtonUp");
            _base.AddButton(upBut.GetComponent<UIButton>(), ChatUpClick, "button");

            var downBut = _chatScroll.GetChildByName("ButtonDown");
            _base.AddButton(downBut.GetComponent<UIButton>(), ChatDownClick, "button");
        }

        private void ChatUpClick()
        {
            if (WindowsController.Instance.MobileTabletWindow.IsLockChat) return;

            // With no chat selected FindIndex gives -1, so index is -2 and nothing happens.
            int index = _chatsList.FindIndex(e => e.Id == _selectedChatId) - 1;
            if (index >= 0)
            {
                MobileTabletChat chat1 = _chatsList[index];
                TryOpenConversation(chat1);
                _scrollChatBar.value = GetChatScrollVal(index);
            }
        }

        private void ChatDownClick()
        {
            if (WindowsController.Instance.MobileTabletWindow.IsLockChat) return;

            // With no chat selected the index becomes 0, so the first chat is opened.
            int index = _chatsList.FindIndex(e => e.Id == _selectedChatId) + 1;
            if (index < _chatsList.Count)
            {
                MobileTabletChat chat1 = _chatsList[index];
                TryOpenConversation(chat1);
                _scrollChatBar.value = GetChatScrollVal(index);
            }
        }

        private float GetChatScrollVal(int id)
        {
            // Maps a list index onto 0..1; with 5 chats, index 2 gives 2 / 4 = 0.5.
            return _chatsList.Count == 0 ? 0 : (float)id / (_chatsList.Count - 1);
        }

        public void ResetScrollView()
        {
            // These fixed position and clip offset values return the message view to its starting
            // place.
            _scrollMessPanel.transform.localPosition = new Vector3(-680f, 0f, 0f);
            _scrollMessPanel.clipOffset = new Vector2(0f, 280f);
            _scrollMessBar.value = 1;
        }

        public void UpdateActiveMail()
        {
            if (WindowsController.Instance.GameHUDWindow != null)
                WindowsController.Instance.GameHUDWindow.UpdateChatState();
        }

        private void ControlUpdate()
        {
            // Runs only while the window is fully shown and a chat is selected.
            if (_base.GetViewPhase() != WindowBase.ShowPhaseE.Showed) return;

            MobileTabletChat chat = GetChatById(_selectedChatId);
            if (chat == null) return;

            if (chat.GetTotalHeight() > _scrollSize)
            {
                _scrollMessBar.enabled = true;
                // The wheel axis is scaled and subtracted; an axis value of 0.1 moves the bar by
                // 0.033.
                _scrollMessBar.value -= _scrollMouse * Input.GetAxis("Mouse ScrollWheel");
            }
        }

        public void Destruct()
        {
            // The frame handler and pending preload task are removed before the chats and child
            // panels are destroyed.
            FrameCreator.RemoveNormal(ControlUpdate);
            FrameCreator.RemoveDelayedTaskByInfo("PreloadOldMessages");

            foreach (MobileTabletChat item in _chatsList)
            {
                item.Destruct();
            }

            _chatsList = null;


            _answerPanel.Destruct();
            _typeIcon.Destruct();
            _preload.Destruct();
            _warning.Destruct();

        }
    }

    /// <summary>
    /// Shows or hides the loading overlay panel. PreloadShow records the last requested state, so a
    /// request that matches it does nothing.
    /// </summary>
    public class MobileTabletPreload
    {
        private readonly GameObject _clip;

        public bool PreloadShow { get; private set; }

        private UIPanel _preloadPanel;

        public MobileTabletPreload(GameObject clip)
        {
            _clip = clip;

            _preloadPanel = _clip.GetComponent<UIPanel>();
            // Set to true first so that the following hide call passes the equality check; the
            // overlay starts hidden.
            PreloadShow = true;
            ShowPreload(false, false);
        }

        //показать панели
        public void ShowPreload(bool show, bool tween = false)
        {
            if (show == PreloadShow) return;

            PreloadShow = show;

            if (show)
            {
                _preloadPanel.gameObject.SetActive(true);

                if (!tween)
                {
                    _preloadPanel.alpha = 1;
                }
                else
                {
                    // Stops any running tween on the panel before fading it in over 0.25 s.
                    HOTween.Kill(_preloadPanel);

                    HOTween.To(_preloadPanel, 0.25f, new TweenParms()
                        .Prop("alpha", 1.0f)
                        .Ease(EaseType.EaseInQuint)
                        .Id("Preload Hide")
                        .OnUpdate(() =>
                        {
                            if (_preloadPanel == null)
                            {
                                HOTween.Kill(_preloadPanel);
                                _preloadPanel.alpha = 1;
                            }
                        }));
                }
            }
            else
            {
                if (!tween)
                {
                    _preloadPanel.alpha = 0;
                    _preloadPanel.gameObject.SetActive(false);
                }
                else
                {
                    // Stops any running tween on the panel before starting the fade-out.
                    HOTween.Kill(_preloadPanel);

                    try
                    {
                        // Waits 0.25 s, fades out over 0.25 s, then deactivates the panel.
                        HOTween.To(_preloadPanel, 0.25f, new TweenParms()
                            .Prop("alpha", 0.0f)
                            .Ease(EaseType.EaseOutQuint)
                            .Delay(0.25f)
                            .OnComplete(() => { _preloadPanel.gameObject.SetActive(false); })
                            .Id("Preload Show"));
                    }
                    catch
                    {
                        // If the tween cannot be created, the panel is hidden at once.
                        _preloadPanel.alpha = 0;
                        _preloadPanel.gameObject.SetActive(false);
                    }
                }
            }
        }

        internal void Destruct()
        {
            // Stops tweens, deactivates the panel and drops the reference, so a later call finds
            // null and skips the deactivation.
            HOTween.Kill(_preloadPanel);
            if (_preloadPanel != null)
            {
                _preloadPanel.gameObject.SetActive(false);
                _preloadPanel = null;
            }
        }
    }
}

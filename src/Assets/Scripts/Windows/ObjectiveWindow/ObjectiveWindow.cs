/*
 * Builds the window panel from its prefab, then keeps one row per quest name. A refresh adds rows
 * for newly active quests and recolours every shown row by its quest's current state, while
 * clearing removes finished rows before refreshing. Rows are only added for active quests, so a
 * quest that finished before any refresh saw it active never gets a row.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using PixelCrushers.DialogueSystem;
using UnityEngine;

namespace Assets.Scripts.Windows.ObjectiveWindow
{
    /// <summary>
    /// Lists the dialogue quests the player has taken: active ones in white, done ones in green,
    /// failed ones in red, until ClearCompleteAndFailed takes the finished ones off.
    /// </summary>
    public class ObjectiveWindow : WindowBase
    {
        private UIGrid _grid;
        private GameObject _itemPrefab;
        /// <summary>
        /// Keys are quest names, and each value is that quest's row clip under the grid; the clip
        /// is destroyed when its key is removed.
        /// </summary>
        private Dictionary<string, GameObject> _items = new Dictionary<string, GameObject>();

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            UIPanel panel = NGUITools.AddChild(WindowsController.NguiRoot.gameObject, Resources.Load<GameObject>("Windows/ObjectiveWindow/ObjectiveWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);

            _grid = GOManager.GetChildByName(DragContent.gameObject, "Grid").GetComponent<UIGrid>();
            _itemPrefab = Resources.Load<GameObject>("Windows/ObjectiveWindow/ObjectiveItem");
            UpdateList();
            SetPosition(new Vector3(-960, 300, 0));
            ShowInWindow();
            return this;
        }

        /// <summary>
        /// Adds the quests that became active and recolours the ones shown by their state.
        /// </summary>
        private void UpdateList()
        {
            foreach (string quest in QuestLog.GetAllQuests(QuestState.Active))
            {
                // The key check keeps repeated refreshes from adding a second row for a quest that
                // is still active.
                if (!_items.ContainsKey(quest))
                    _items.Add(quest, NGUITools.AddChild(_grid.gameObject, _itemPrefab));
            }
            foreach (var e in _items)
            {
                UILabel label = GOManager.GetChildByName(e.Value, "Label").GetComponent<UILabel>();
                label.text = Lang.Transl(e.Key);
                QuestState state = QuestLog.GetQuestState(e.Key);
                // Any state other than success or failure, active included, shows white.
                label.color = state == QuestState.Success ? Color.green : state == QuestState.Failure ? Color.red : Color.white;
            }
            // Rows may have been added since the last layout, so the grid lays them out again.
            _grid.Reposition();
        }

        public void ClearCompleteAndFailed()
        {
            // Names are gathered first because the dictionary cannot be changed while it is being
            // enumerated.
            var finished = new List<string>();
            foreach (var e in _items)
            {
                // Masks the state with both finished flags, so either one marks the row for
                // removal.
                if ((QuestLog.GetQuestState(e.Key) & (QuestState.Success | QuestState.Failure)) != 0)
                    finished.Add(e.Key);
            }
            foreach (string quest in finished)
            {
                NGUITools.Destroy(_items[quest]);
                _items.Remove(quest);
            }
            UpdateList();
        }

        public override void Destruct()
        {
            // Only the dictionary entries are dropped here; this method destroys no row object.
            _items.Clear();
            base.Destruct();
        }
    }
}

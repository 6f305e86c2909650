/*
 * Sets up the crew-picking part of the theme selection window. The constructor creates three
 * PersonSlot objects, one PersonInfo panel and one PersonPoster for every entry in PartyData's
 * person dictionary. SetActivePersons picks which posters are visible for the current room's day
 * type and keeps at most ten, chosen at random. Clicked posters call AddPersonToSlot, which fills
 * the first empty slot and recomputes the crew cost for the window's cost label. The keyboard
 * methods walk _personActiveList, so SetActivePersons must have filled it before they are used.
 */
using static Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using GameAnalyticsSDK;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow {
    public class PersonChoose {
        public GameObject clip;
        /// <summary>
        /// Every poster ever created, in dictionary order; posters are only shown or hidden, never
        /// removed.
        /// </summary>
        private List<PersonPoster> _personPosterList = new List<PersonPoster>();
        /// <summary>
        /// Visible posters after the last SetActivePersons call, in _personPosterList order;
        /// keyboard navigation indexes into this list.
        /// </summary>
        private List<PersonPoster> _personActiveList = new List<PersonPoster>();
        private UIGrid _personsContainer;
        private GameObject _personsGO;
        /// <summary>
        /// Keyboard cursor into _personActiveList, kept in range by ChangeHoverButton and reset to
        /// 0 whenever the active list is rebuilt.
        /// </summary>
        int _currentPersonIndex = 0;
        private PersonInfo _personInfo;
        private List<PersonSlot> _personsSlotsList = new List<PersonSlot>();
        private UILabel _title;

        public PersonChoose(GameObject Clip, WindowBase Window) {
            clip = Clip;
            _personsGO = clip.GetChildByName ("Persons");
            _personsContainer = _personsGO.GetChildByName("PersonsContainer").GetComponent<UIGrid>();
            _title = _personsGO.GetChildByName ("Title").GetComponent<UILabel> ();
            _title.text = Lang.Transl("Your crew");

            _personInfo = new PersonInfo(_personsGO.GetChildByName("PersonInfo"));

            InitSlots();

            LoadObjectsToMemory();
        }

        public PersonInfo GetPersonInfo() {
            return _personInfo;
        }

        void LoadObjectsToMemory() {
            var prefab = Resources.Load("Windows/ThemeSelectionWindow/Persons/prTemplate") as GameObject;
            // Each dictionary value's id is cast to PersonTypeE, and a poster is created for that
            // type.
            var personList = PartyData.GetPersonDataDic().Select(e => e.Value.id).ToList();
            for (int i = 0; i < personList.Count; i++) {
                var pp = new PersonPoster(NGUITools.AddChild(_personsContainer.gameObject, prefab), this,
                    (PersonTypeE) personList[i]);
                _personPosterList.Add(pp);
            }
        }

        public void DeHoveredAll() {
            // Sends NGUI's OnHover(false) message straight to each active button, the same message
            // a pointer leaving the button would send. Hidden posters are skipped.
            _personActiveList.ForEach(e => e.GetMainButton().GetButtonComp().SendMessage("OnHover", false));
        }

        /// <summary>
        /// Wraps the index around the active list and writes it back through ref. With 5 posters, 5
        /// becomes 0 and -1 becomes 4. It expects at least one active poster; with none, the index
        /// ends at 0 and the lookup throws.
        /// </summary>
        void ChangeHoverButton(ref int index) {
            if (index < 0) {
                index = _personActiveList.Count - 1;
            }

            else if (index > _personActiveList.Count - 1) {
                index = 0;
            }

            DeHoveredAll();
            _personActiveList[index].GetMainButton().GetButtonComp().SendMessage("OnHover", true);
        }

        /// <summary>
        /// Adds the cost of every filled slot and skips slots holding None. For example, slots with
        /// costs 100 and 150 plus one empty slot give 250.
        /// </summary>
        public void UpdatePersonsCost() {
            var result = 0;
            for (int i = 0; i < _personsSlotsList.Count; i++) {
                if (_personsSlotsList[i].GetPersonType() != PersonTypeE.None) {
                    result += PartyData.GetPersonData((int)_personsSlotsList[i].GetPersonType()).cost;
                }
            }

            CalculationController.PersonsCost = result;
            WindowsController.Instance.ThemeSelectionWindow.UpdateCostLabel();
        }

        #region Key select

        public void MoveNextPerson() {
            _currentPersonIndex++;
            ChangeHoverButton(ref _currentPersonIndex);
        }

        public void MoveBackPerson() {
            _currentPersonIndex--;
            ChangeHoverButton(ref _currentPersonIndex);
        }

        /// <summary>
        /// Uses the index as it stands, which is valid only after SetActivePersons or a Move call
        /// has kept it in range.
        /// </summary>
        public void ActivateOnClickPerson() {
            DeHoveredAll();
            _personActiveList[_currentPersonIndex].GetMainButton().GetButtonComp().SendMessage("OnClick", true);
        }
        #endregion

        public void SetActivePersons(List<int> personActiveList) {
            // Hides every poster first, so only posters that pass this call's checks end up
            // visible.
            DeactivateAllPerosns();
            HideAllNewContentLabel();

            var currentDay = PlayerDataController.GetPlayerData().GetPLayerDateTime();
            var dayType = WindowsController.Instance.ThemeSelectionWindow.GetRoomChoose().GetRoomData().dayType;

            for (int i = 0; i < personActiveList.Count; i++) {
                // Ids that have no poster are ignored.
                var poster = _personPosterList.Find(e => (int)e.GetPersonType() == personActiveList[i]);
                if (poster != null)
                {
                    // The day-event check runs only for posters whose grade matches the room's day
                    // type, because && stops early.
                    if (ParsePesonGrade(poster, dayType) && DayEventsController.ProcessValueByDay(DayEventsController.DayEventType.PersonEnable))
                    {
                        poster.Show(true);

                        var shown = false;
                        // If the id is missing, TryGetValue leaves shown false, so a person with
                        // no record is treated as new.
                        PlayerDataController.GetPlayerData().GetNewPersonDic().TryGetValue(poster.GetData().id, out shown);
                        if (!shown)
                        {
                            poster.ShowNewContentLabel(true);
                        }
                    }
                }
            }

            List<PersonPoster> lp = new List<PersonPoster>();
            lp.AddRange(_personPosterList.Where(e => e.isShow));
            // Hides one random visible poster at a time until ten remain. For example, 13 visible
            // posters lose three.
            while (lp.Count > 10) {
                var pp = lp[UnityEngine.Random.Range(0, lp.Count - 1)];
                pp.Show(false);
                lp.Remove(pp);
            }

            // Rebuilds the navigation list from the trimmed set and moves the keyboard cursor back
            // to its start.
            _personActiveList.Clear();
            _personActiveList.AddRange(lp);
            _currentPersonIndex = 0;

            // Re-lays out the grid, because the visibility of its children has just changed.
            _personsContainer.Reposition();
        }

        /// <summary>
        /// Enum.Parse throws if the poster's grade string is not a CalendarDay.ColorE name.
        /// </summary>
        private bool ParsePesonGrade(PersonPoster poster, CalendarDay.ColorE dayType) {
            return (CalendarDay.ColorE) System.Enum.Parse(typeof(CalendarDay.ColorE), poster.GetData().grade) ==
                   dayType;
        }
        
        void HideAllNewContentLabel()
        {
            for (int i = 0; i < _personPosterList.Count; i++)
            {
                _personPosterList[i].ShowNewContentLabel(false);
            }
        }

        void DeactivateAllPerosns() {
            for (int i = 0; i < _personPosterList.Count; i++) {
                _personPosterList[i].Show(false);
            }
        }

        void InitSlots() {
            // Expects children named PersonSlot1 to PersonSlot3, which caps the crew at three.
            for (int i = 0; i < 3; i++) {
                var slot = _personsGO.GetChildByName("PersonSlot" + (i + 1));
                _personsSlotsList.Add(new PersonSlot(slot, this));
            }
        }

        public List<PersonSlot> GetPersonSlotsList() {
            return _personsSlotsList;
        }

        public List<PersonPoster> GetPersonPoster() {
            return _personPosterList;
        }

        public void HideAllPartical() {
            _personPosterList.ForEach(e => {
                e.ShowParticle(false);
                e.HideHovered();
            });
        }

        public void PlayAllParticle() {
            // Restarts particles only on posters currently marked Selected.
            _personPosterList.Where(e => e.Selected == true).ToList().ForEach(e => { e.ShowParticle(true); });
        }

        #region Functions addition and subtraction

        public void HideHoveredSelectedAll() {
            _personPosterList.ForEach(e => { e.HideHovered(); });
        }

        public bool IsChooseComplete {
            get {
                // Counts slots that hold any person; one filled slot is enough to count as
                // complete.
                var amount = _personsSlotsList.FindAll(e => e.GetPersonType() != PersonTypeE.None).Count;
                return amount >= 1;
            }
        }

        public bool AddPersonToSlot(PersonData data) {
            // Rejects a person id that already sits in a slot, so one person cannot take two
            // slots.
            if (_personsSlotsList.Exists(e => (int) e.GetPersonType() == data.id))
                return false; //дополнительная защита, на случай если почему-то начнет прилетать одинаковое тима

            // Uses the first empty slot. When all three are full it returns false, and the caller
            // in PersonPoster then leaves the poster unselected.
            var freeSlot = _personsSlotsList.Find(e => e.GetPersonType() == PersonTypeE.None);
            if (freeSlot != null) {
                freeSlot.SetPersonSprite(data);
                freeSlot.ShowPoster(true);
                UpdatePersonsCost();
                return true;
            }

            return false;
        }

        public void ClearSlots() {
            _personsSlotsList.ForEach(e => e.ClearSlot());
        }

        public void ResetChoose() {
            // Empties the slots, then hides all posters.
            ClearSlots();
            DeactivateAllPerosns();
        }

        #endregion

        public void Destruct()
        {
            _personPosterList.ForEach(e=>e.Destruct());
        }
    }
}

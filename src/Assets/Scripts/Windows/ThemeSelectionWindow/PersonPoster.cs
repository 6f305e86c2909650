/*
 * Drives a single person poster in the crew picker, built from a prefab for one PersonTypeE. The
 * constructor looks up that person's PersonData, wires the button's click and hover callbacks,
 * sets the face sprite and animation prefix, and starts hidden. Hovering clears the hover state of
 * every poster through PersonChoose, then shows this poster's spot and fills the shared PersonInfo
 * panel. Clicking an unselected poster asks PersonChoose for a free slot, and marks it Selected
 * only when one is found. Clicking a selected poster clears the slot that holds its type. The
 * visibility of the spot light depends on both _selected and _hoverSelected.
 */
using static Assets.Scripts.Windows.ThemeSelectionWindow.ThemeSelectionWindow;
using Assets.Scripts.Controllers.AnalyticsController;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using GameAnalyticsSDK;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow {
    public class PersonPoster {
        public GameObject clip;
        public ButtonBase _mainButton;
        private PersonTypeE _personType;
        private UISprite _spot;
        private UISprite _cylinder;
        private bool _selected;
        /// <summary>
        /// True from HoverEnter until HideHovered. While it is set, the spot stays lit even if the
        /// poster is deselected.
        /// </summary>
        private bool _hoverSelected = false;

        private PersonChoose _personChooseRef;
        private GameObject _particleGo;
        private UISpriteAnimation _spriteAnimation;
        private PersonData _data;
        private NewContentLabel _newContentLabel;
        /// <summary>
        /// Mirrors the clip's active state as set through Show; PersonChoose reads it to collect
        /// the visible posters.
        /// </summary>
        public bool isShow = true;

        public PersonPoster(GameObject Clip, PersonChoose personChoose, PersonTypeE personType) {
            clip = Clip;
            _personChooseRef = personChoose;
            _personType = personType;

            _data = PartyData.GetPersonData((int)_personType);

            var mainComp = clip.GetChildByName("Button").GetComponent<UIButton>();
            _mainButton = new ButtonBase();
            _mainButton.Init(mainComp, ClickAction, "button");
            _mainButton.SetHoverEnter(HoverEnter);
            _mainButton.SetHoverExit(HoverExit);

            _spot = clip.GetChildByName("Spot").GetComponent<UISprite>();
            _cylinder = clip.GetChildByName("Cylinder").GetComponent<UISprite>();

            _particleGo = clip.GetChildByName("Particle");
            _spriteAnimation = mainComp.GetComponentInChildren<UISpriteAnimation>();
            _newContentLabel = new NewContentLabel(clip);
            _newContentLabel.SetLocalPosition(new Vector3(0f, 130, 0f));
            _newContentLabel.SetDepth(4);
            _newContentLabel.SetScale(1f);
            _spot.gameObject.SetActive(false);
            ShowParticle(false);

            _cylinder.gameObject.SetActive(false);
            UpdateVisual();
            Show(false);
        }

        public bool Selected {
            get { return _selected; }
            // Selecting shows the spot, particle and growing cylinder. Deselecting removes the
            // cylinder and particle, and removes the spot only when the poster is not also
            // hovered.
            set {
                _selected = value;
                if (_selected) {
                    _spot.cachedGameObject.SetActive(true);
                    ShowParticle(true);
                    TweenCylinder(true);
                }
                else {
                    if (!_hoverSelected)
                        _spot.cachedGameObject.SetActive(false);
                    TweenCylinder(false);
                    ShowParticle(false);
                }
            }
        }

        void UpdateVisual() {
            _mainButton.SetSprite(_data.face);
            // Adds the data's face offset to the sprite's current position, so each call shifts it
            // again; the constructor calls this once.
            _mainButton.GetBackgroundSprite().cachedTransform.localPosition += new Vector3(_data.faceOffset[0], _data.faceOffset[1]);
            // Drops the last two characters of the face sprite name to get the animation prefix;
            // for example, "hero_1" becomes "hero". A name shorter than two characters makes
            // Substring throw.
            _spriteAnimation.namePrefix = _data.face.Substring(0, _data.face.Length - 2);

            _mainButton.GetBackgroundSprite().MakePixelPerfect();
            // Scales the pixel-perfect sprite up three times.
            _mainButton.GetBackgroundSprite().cachedTransform.localScale = new Vector3(3, 3, 3);
        }

        public PersonData GetData()
        {
            return _data;
        }

        public ButtonBase GetMainButton() {
            return _mainButton;
        }

        #region Functions show elements

        public void ShowParticle(bool state) {
            _particleGo.SetActive(state);
        }

        public void ShowNewContentLabel(bool state)
        {
            _newContentLabel.Show(state);
        }

        void TweenCylinder(bool show) {
            // Showing resets the cylinder height to 0, then grows it linearly to 166 over 0.2 s.
            // Hiding is immediate, with no tween.
            const int HEIGHT = 166;
            if (show) {
                _cylinder.height = 0;
                _cylinder.cachedGameObject.SetActive(true);
                HOTween.To(_cylinder, 0.2f, new TweenParms().Prop("height", HEIGHT).Ease(EaseType.Linear));
            }
            else {
                _cylinder.cachedGameObject.SetActive(false);
            }
        }

        #endregion

        #region Functions callbacks

        void HoverEnter() {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Active);
            // Once this poster is hovered, later hover enters only change the cursor.
            if (_hoverSelected) return;

            // Clears hover on every poster, this one included, before this poster claims hover.
            // That call hides the info panel, which ShowInfo(true) then reopens.
            _personChooseRef.HideHoveredSelectedAll();
            _hoverSelected = true;
            _spot.gameObject.SetActive(true);
            _personChooseRef.GetPersonInfo().SetInfo(_data);
            _personChooseRef.GetPersonInfo().ShowInfo(true);

            if (_spriteAnimation != null) {
                _spriteAnimation.Play();
            }
        }

        /// <summary>
        /// Only restores the cursor. The spot, info panel and animation stay until another poster
        /// is hovered or HideHovered runs.
        /// </summary>
        public void HoverExit() {
            CursorController.ChangeCursor(CursorController.CursorTypeE.Normal);
        }

        public void HideHovered() {
            // A selected poster keeps its spot and cylinder when it loses hover.
            if (!_selected) {
                TweenCylinder(false);
                _spot.gameObject.SetActive(false);
            }

			_personChooseRef.GetPersonInfo().ShowInfo(false);
            _hoverSelected = false;
            if (_spriteAnimation != null) {
                _spriteAnimation.StopAndReset();
            }
        }

        public PersonTypeE GetPersonType() {
            return _personType;
        }

        void ClickAction() {
            // AddPersonToSlot runs only for an unselected poster. If it returns false because the
            // slots are full or the person is already placed, the click does nothing.
            if (!Selected && _personChooseRef.AddPersonToSlot(_data)) {
                Selected = true;

                TipController.ShowTip(TipController.TipMessageE.HirePerson, false);
                PlayerDataController.SubtractionNewPerson(GetData().id);
                _newContentLabel.Show(false);

                AnalyticsController.SendAnalyticsEvent(GAProgressionStatus.Complete, "PartyFlow", "PartyWizard", "AcceptPerson", GetData().id);
            }
            else if (Selected) {
                // Finds the slot that holds this person's type and empties it.
                var slot = _personChooseRef.GetPersonSlotsList().Find(e => e.GetPersonType() == _personType);
                slot.ClearSlot();
            }
        }

        #endregion

        public void Show(bool state) {
            // Keeps isShow in step with the GameObject's active state.
            clip.SetActive(state);
            isShow = state;
        }

        public void Destruct()
        {
            _mainButton.Destruct();
        }
    }
}

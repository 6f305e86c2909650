/*
 * Drives one person slot in the theme selection window. An empty slot shows a plus icon and an
 * active frame, and a filled slot shows a scaled face icon with a delete button. SetPersonSprite
 * fills the slot from person data, and ShowPoster animates between the empty and filled looks.
 * ClearSlot, which the delete button also calls, empties the slot, then asks the owning
 * PersonChoose to deselect the matching poster and recount costs. The slot reaches shared state
 * only through that PersonChoose reference and its poster list.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.ThemeSelectionWindow
{
    public class PersonSlot
    {
        private ButtonBase _deleteButton;
        public GameObject clip;
        private GameObject _personContainer;
        private ThemeSelectionWindow.PersonTypeE _personType;
        private UISprite _iconPlus;
        private UISprite _iconPerson;
        private UISprite _frame;
        private UISprite _frameActive;
        private PersonChoose _personChooseRef;

        /// <summary>
        /// Expects the clip to hold PlusIcon, Frame, FrameActive and PersonContainer children, with
        /// PersonIcon and DeleteButton under the container. The slot starts in the empty state.
        /// </summary>
        public PersonSlot(GameObject Clip, PersonChoose personChoose)
        {
            clip = Clip;
            _personChooseRef = personChoose;
            _iconPlus = GOManager.GetChildByName(clip, "PlusIcon").GetComponent<UISprite>();
            _frame = GOManager.GetChildByName(clip, "Frame").GetComponent<UISprite>();
            _frameActive = GOManager.GetChildByName(clip, "FrameActive").GetComponent<UISprite>();
            _personContainer = GOManager.GetChildByName(clip, "PersonContainer");
            _iconPerson = GOManager.GetChildByName(_personContainer, "PersonIcon").GetComponent<UISprite>();
            UIButton delButton = GOManager.GetChildByName(_personContainer, "DeleteButton").GetComponent<UIButton>();
            _deleteButton = new ButtonBase();
            _deleteButton.Init(delButton, DeleteClickAction, "button");
            ShowPoster(false);
        }

        public void SetPersonSprite(PersonData data)
        {
            // The person id is cast straight to PersonTypeE, so ids must line up with the enum
            // values.
            _personType = (ThemeSelectionWindow.PersonTypeE)data.id;
            _iconPerson.spriteName = data.face;
            _iconPerson.cachedTransform.localPosition = Vector3.zero;
            _iconPerson.cachedTransform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0);
            _iconPerson.MakePixelPerfect();
            // Faces taller than 38 pixels after MakePixelPerfect are cut to 38, and the offset is
            // scaled by the same ratio. A 76-pixel face with offset (10, 20) gets ratio 0.5,
            // height 38 and position (5, 10).
            if (_iconPerson.height > 38)
            {
                float ratio = (38f / _iconPerson.height);
                // Height-based aspect lets the width follow the new height. It goes back to Free
                // once the size is fixed.
                _iconPerson.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                _iconPerson.height = 38;
                _iconPerson.cachedTransform.localPosition = Vector3.zero;
                _iconPerson.cachedTransform.localPosition += new Vector3(data.faceOffset[0], data.faceOffset[1], 0)*ratio;
                _iconPerson.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            }
            _iconPerson.cachedTransform.localScale = new Vector3(3f, 3f, 3f);
        }

        public string GetPersonSpriteName()
        {
            return _iconPerson.spriteName;
        }

        public ThemeSelectionWindow.PersonTypeE GetPersonType()
        {
            return _personType;
        }

        private void DeleteClickAction()
        {
            ClearSlot();
        }

        public void ClearSlot()
        {
            ShowPoster(false);
            // Finds the PersonChoose poster with the same type. If none matches, the slot is
            // hidden but keeps its type, and costs are not recounted.
            PersonPoster personPoster = _personChooseRef.GetPersonPoster().Find(e => e.GetPersonType() == _personType);
            if (personPoster==null)
            {
                return;
            }
            personPoster.Selected = false;
            _personType = ThemeSelectionWindow.PersonTypeE.None;
            _personChooseRef.UpdatePersonsCost();
        }

        public void ShowPoster(bool state)
        {
            // Depth is raised by 2 for the length of the animation and lowered again in the
            // completion callback. Once its tween ends, each call leaves the depth where it
            // started.
            _iconPerson.depth += 2;
            _frameActive.cachedGameObject.SetActive(!state);
            Vector3 toScale;
            Vector3 toScaleNe;
            float duration;
            float durationNe;
            if (state)
            {
                _personContainer.SetActive(true);
                // Showing starts the container at double size and shrinks it to 1 over 0.15 s,
                // while the plus icon shrinks to nothing.
                _personContainer.transform.localScale = new Vector3(2f, 2f, 2f);
                toScale = new Vector3(1f, 1f, 1f);
                toScaleNe = new Vector3(0f, 0f, 0f);                
                duration = 0.15f;
                durationNe = 0.3f;
            }
            else
            {
                toScale = new Vector3(0f, 0f, 0f);
                toScaleNe = new Vector3(1f, 1f, 1f);
                duration = 0.3f;
                durationNe = 0.15f;
            }
            HOTween.To(_iconPlus.cachedTransform, 0.1f, new TweenParms().Prop("localScale", toScaleNe).Ease(EaseType.EaseInBack));
            HOTween.To(_personContainer.transform, duration, new TweenParms().Prop("localScale", toScale).Ease(EaseType.EaseInBack)
                .OnComplete(() =>
                {
                    // Hiding deactivates the container only after it has shrunk to zero, so the
                    // shrink stays visible.
                    if (!state)
                    {
                        _personContainer.SetActive(false);
                    }
                    _iconPerson.depth -= 2;
                }));
        }

        public void Destruct()
        {
            _frame = null;
            _iconPerson = null;
            _iconPlus = null;
            _personContainer = null;
            _deleteButton.Destruct();
            // Afterwards the slot's references are null, so no other method may be called on it.
            NGUITools.Destroy(clip);
        }
    }
}

/*
 * Shows a reward overlay: a shadow and a stripe animate in, then one face-down card is laid out
 * for each reward. The player clicks cards to reveal and claim them, and once all are revealed a
 * "claim all" button dismisses the overlay. ShowIn registers UpdateControll with FrameCreator as a
 * per-frame callback that raycasts under the mouse, and ShowOut unregisters it and plays the
 * reverse animation before resetting and deactivating the clip. _cardsList is owned here, and
 * ResetView and Destruct destruct each card before clearing it.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop.Windows;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.Windows.MobileTabletWindow
{
    public class MobileTabletCards
    {
        private GameObject _clip;
        private WindowBase _base;
        private GameObject _cardsContainer;
        private List<DiscoBallCard> _cardsList = new List<DiscoBallCard>();

        private UISprite _shadowStripe;
        private UISprite _shadow;

        private UILabel _rewardLabel;
        private ButtonBase _buttonReward;

        /// <summary>
        /// Static, so shared by all instances: each constructor overwrites _camera and Destruct
        /// nulls it.
        /// </summary>
        private static Ray _ray;
        private static RaycastHit _hit;
        private static Camera _camera;

        private bool _cantHide;
        private bool _allCardsOpen;

        public MobileTabletCards(GameObject clip, WindowBase winBase)
        {
            _clip = clip;
            _base = winBase;

            _shadowStripe = GOManager.GetChildByName(clip, "ShadowStripe").GetComponent<UISprite>();
            _shadow = GOManager.GetChildByName(clip, "Shadow").GetComponent<UISprite>();

            _cardsContainer = GOManager.GetChildByName(clip, "CardsContainer");

            _rewardLabel = GOManager.GetChildByName(clip, "RewardLabel").GetComponent<UILabel>();

            _camera = GOManager.GetChildByName(GameObject.FindGameObjectWithTag("NguiRoot"), "Camera")
                .GetComponent<Camera>();

            GameObject buttonReward = GOManager.GetChildByName(clip, "ButtonReward");
            _buttonReward = _base.AddButton(buttonReward.GetComponent<UIButton>(), null, "button");
            _buttonReward.SetLabel(Lang.Transl("claim all"));
            // Claim-all starts the outro, then fades the button background to 0.5 alpha over 0.25
            // s and deactivates the button.
            _buttonReward.SetAction(delegate ()
            {
                ShowOut();
                HOTween.To(_buttonReward.GetBackgroundSprite(), 0.25f,
                    new TweenParms()
                        .Prop("alpha", 0.5f, false)
                        .Ease(EaseType.Linear)
                        .OnComplete(
                            () =>
                            {
                                _buttonReward.SetActive(false);
                            }
                        )
                );
            });

            // Starts empty and inactive until ShowIn is called.
            ResetView();
            _clip.SetActive(false);
        }

        private void UpdateControll()
        {
            _ray = _camera.ScreenPointToRay(Input.mousePosition);
            // Mask 8192 is bit 13, so only colliders on layer 13 can be hit.
            Physics.Raycast(_ray, out _hit, float.PositiveInfinity, 8192);

            foreach (DiscoBallCard card in _cardsList)
            {
                // Highlight is refreshed for every card each frame. A click only reveals the hit
                // card if it is still covered, and then claims its reward by IdKey.
                bool curIsHit = _hit.transform != null &&
                                _hit.transform.gameObject.GetInstanceID() == card.GetCardClip().GetInstanceID();
                card.ShowHighlight(curIsHit);
                if (!Input.GetMouseButtonDown(0)) continue;
                if (!curIsHit || card.IsRevealed) continue;
                card.RevealCard();
                QuestContoller.Instance.ClaimReward(card.GetData().IdKey);

                // The button appears only once no card is left unrevealed.
                if (_cardsList.Any(e => e.IsRevealed == false)) continue;
                _buttonReward.SetActive(true);
            }
        }

        private void ResetView()
        {
            _cardsList.ForEach(e => e.Destruct());
            _cardsList.Clear();
            _shadowStripe.height = 0;
            _shadowStripe.alpha = 0;
            _shadow.alpha = 0;
            _rewardLabel.text = string.Empty;
            _buttonReward.SetActive(false);
            HOTween.Kill(_shadowStripe);
            HOTween.Kill(_shadow);
            HOTween.Kill(_rewardLabel);
        }

        private void ShowOut()
        {
            // _cantHide is set only in CreateCards after a card is added, so ShowOut does nothing
            // before the first card exists and works from then on.
            if (_cantHide == false) return;

            HOTween.Kill(_shadowStripe);
            HOTween.Kill(_shadow);
            HOTween.Kill(_rewardLabel);
            FrameCreator.RemoveNormal(UpdateControll);
            _cardsList.ForEach(e => e.DisepearWithFlash());
            // When the whole outro ends, the view is reset and the clip is hidden.
            Sequence sequence = new Sequence(new SequenceParms().OnComplete(delegate ()
            {
                ResetView();
                _clip.SetActive(false);
            }))
            {id = "ShowOut"};
            // The steps are appended, so they play one after another: 0.4 + 0.2 + 0.2 + 0.2 makes
            // 1 s.
            sequence.Append(HOTween.To(_rewardLabel, 0.4f,
                new TweenParms()
                    .Prop("text", " ", false)
                    .Ease(EaseType.Linear)));
            sequence.Append(HOTween.To(_shadow, 0.2f,
                new TweenParms()
                    .Prop("alpha", 0f, false)
                    .Ease(EaseType.Linear)));
            sequence.Append(
                HOTween.To(_shadowStripe, 0.2f, new TweenParms().Prop("alpha", 0f, false).Ease(EaseType.Linear)));
            sequence.Append(HOTween.To(_shadowStripe, 0.2f,
                new TweenParms()
                    .Prop("height", 0f)
                    .Ease(EaseType.EaseInBounce)));
            sequence.Play();
        }

        public void ShowIn(List<QuestReward> rewardList)
        {
            _clip.SetActive(true);
            _allCardsOpen = false;
            _clip.SetActive(true);

            // Removing first keeps the callback from being registered twice when ShowIn is called
            // again.
            FrameCreator.RemoveNormal(UpdateControll);
            FrameCreator.AddNormal(UpdateControll, 0);

            ResetView();
            // Cards are created only after the intro: four appended 0.35 s steps make 1.4 s. The
            // shadow and stripe fade to 0.549 alpha, and the stripe then grows to a height of 600.
            Sequence sequence = new Sequence(new SequenceParms().OnComplete(delegate { CreateCards(rewardList); }))
                {id = "ShowIn"};
            sequence.Append(HOTween.To(_shadow, 0.35f,
                new TweenParms()
                    .Prop("alpha", 0.549f, false)
                    .Ease(EaseType.Linear)));
            sequence.Append(HOTween.To(_shadowStripe, 0.35f,
                new TweenParms()
                    .Prop("alpha", 0.549f, false)
                    .Ease(EaseType.Linear)));
            sequence.Append(HOTween.To(_rewardLabel, 0.35f,
                new TweenParms()
                    .Prop("text", Lang.Transl("CLAIM YOUR REWARD"), false)
                    .Ease(EaseType.Linear)));
            sequence.Append(HOTween.To(_shadowStripe, 0.35f,
                new TweenParms()
                    .Prop("height", 600)
                    .Ease(EaseType.EaseInBounce)));
            sequence.Play();
        }

        private void CreateCards(List<QuestReward> rewardList)
        {
            int iterator = 0;
            foreach (QuestReward reward in rewardList)
            {
                // A null reward is skipped without advancing iterator, so the remaining cards stay
                // evenly spaced.
                if (reward == null) continue;
                DiscoBallCard curCard = new DiscoBallCard(_cardsContainer, reward.Type);
                curCard.GetClip().transform.localScale = new Vector3(2, 2, 1);
                curCard.UpdateCard(reward);
                curCard.ShowCover();
                // Cards sit 150 apart, and the container is shifted left by 150 × (n − 1). For
                // example, three cards sit at x 0, 150 and 300 with the container at -300.
                GOManager.SetX(curCard.GetCardClip(), 150 * iterator);
                _cardsList.Add(curCard);

                iterator++;
                _cantHide = true;
            }

            if (iterator > 1)
            {
                GOManager.SetX(_cardsContainer, -(150 * (iterator - 1)));
            }
            else
            {
                GOManager.SetX(_cardsContainer, 0);
            }
        }

        /// <summary>
        /// Kills the intro and outro by id, unregisters the frame callback and destroys the cards,
        /// then nulls the fields, so the instance is not meant to be reused.
        /// </summary>
        public void Destruct()
        {
            HOTween.Kill("ShowIn");
            HOTween.Kill("ShowOut");
            _clip = null;
            _camera = null;
            FrameCreator.RemoveNormal(UpdateControll);
            _cardsContainer = null;
            _shadowStripe = null;
            _shadow = null;
            _cardsList.ForEach(e => e.Destruct());
            _cardsList.Clear();
            _cardsList = null;
            _rewardLabel = null;
        }
    }
}

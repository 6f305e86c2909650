/*
 * Runs an in-level voting panel with three action slots. Init finds the child objects by name and
 * builds parallel arrays of titles, shadows, percentage labels and highlight backgrounds indexed 0
 * to 2. It then shows the vote logo. After that, callers set slot titles, push vote counts as
 * percentages, switch between the vote, play and disconnected logos, and highlight slots.
 * AnimateProgressBar shrinks the progress sprite's clip rect to zero width with a linear HOTween
 * tween. IsInit guards Init, Destroy and SetDisabledState, while the other public methods read the
 * arrays directly, so Init must come first.
 */
using System;
using App.View.Interface;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.View.Screens;
using Holoville.HOTween;
using UnityEngine;

namespace Assets.Scripts.View.Interface
{
    public class TwitchInteractionPanel : MonoBehaviour
    {
        /// <summary>
        /// Message keys passed to UpdateTwitchInfo, which translates and upper-cases them before
        /// display.
        /// </summary>
        public static string TWITCH_INFO_VOTE = "NEW EVENT, VOTE NOW!";
        public static string TWITCH_INFO_ACTIVATED = "EVENT ACTIVATED";
        public static string TWITCH_INFO_DISCONECTED = "DISCONECTED";
        public static string TWITCH_INFO_DISABLED = "DISABLED ON THIS LEVEL";

        public GameObject Clip;
        private GameObject TwitchVoteLogo;
        private GameObject TwitchPlayLogo;
        private GameObject TwitchDisconectLogo;
        private GameObject TwitchInfoGO;
        private tk2dTextMesh TwitchInfo;
        /// <summary>
        /// Parallel arrays, each of length 3 after Init; index i in every array refers to the same
        /// slot.
        /// </summary>
        private GameObject[] TwitchActionTitleGO;
        private tk2dTextMesh[] TwitchActionTitle;
        private tk2dTextMesh[] TwitchActionTitleShadow;
        private GameObject[] TwitchActionProgressGO;
        private tk2dTextMesh[] TwitchActionProgressTitle;
        private tk2dTextMesh[] TwitchActionProgressTitleShadow;
        private GameObject[] TwitchActiveBg;
        private tk2dClippedSprite ProgressBg;
        /// <summary>
        /// Slot that ChangeTwitchAction shows, cycling 0, 1, 2 and back to 0.
        /// </summary>
        private int displayedAction =0;
        /// <summary>
        /// Set by Init and cleared by Destroy, so Init can run again after Destroy.
        /// </summary>
        private bool IsInit;
        private bool IsEnable;

        private long lastFrameCount = 0;
        private float delta;
        private float progressPosition;
        private int progressTime;
        private bool changeTwitchAction;

        private Tweener ProgressBarTweener;

        public void Init()
        {
            // A repeat call returns early, so the children are looked up only once until Destroy
            // clears IsInit.
            if (IsInit) return;
            Clip = gameObject;

            // INITIAL CONFIG
            TwitchVoteLogo = GOManager.GetChildByName(gameObject, "TwitchVoteLogo");
            TwitchPlayLogo = GOManager.GetChildByName(gameObject, "TwitchPlayLogo");
            TwitchDisconectLogo = GOManager.GetChildByName(gameObject, "TwitchDisconectLogo");
            // The panel starts in the vote state, with only the vote logo visible.
            TwitchVoteLogo.SetActive(true);
            TwitchPlayLogo.SetActive(false);
            TwitchDisconectLogo.SetActive(false);

            ProgressBg = GOManager.GetChildByName(gameObject, "ProgressBg").GetComponent<tk2dClippedSprite>();

            // TWITCH INFO TEXT MESH
            TwitchInfoGO = GOManager.GetChildByName(gameObject, "TwitchInfo");
            TwitchInfo = GOManager.GetChildByName(TwitchInfoGO, "Label").GetComponent<tk2dTextMesh>();

            // CREATE PROGRESS FOR 3 VOTES
            TwitchActionTitleGO = new GameObject[3];
            TwitchActionTitle = new tk2dTextMesh[3];
            TwitchActionTitleShadow = new tk2dTextMesh[3];
            TwitchActionProgressGO = new GameObject[3];
            TwitchActionProgressTitle = new tk2dTextMesh[3];
            TwitchActionProgressTitleShadow = new tk2dTextMesh[3];
            TwitchActiveBg = new GameObject[3];

            for (int i = 0; i < 3; i++)
            {
                TwitchActionTitleGO[i] = GOManager.GetChildByName(gameObject, "TwitchActionTitle" + i);
                TwitchActionTitleGO[i].SetActive(true);
                TwitchActionTitle[i] = GOManager.GetChildByName(TwitchActionTitleGO[i], "Label").GetComponent<tk2dTextMesh>();
                TwitchActionTitleShadow[i] = GOManager.GetChildByName(TwitchActionTitleGO[i], "LabelShadow").GetComponent<tk2dTextMesh>();

                TwitchActionProgressGO[i] = GOManager.GetChildByName(gameObject, "TwitchActionProgress" + i);
                TwitchActionProgressTitle[i] = GOManager.GetChildByName(TwitchActionProgressGO[i], "Label").GetComponent<tk2dTextMesh>();
                TwitchActionProgressTitleShadow[i] = GOManager.GetChildByName(TwitchActionProgressGO[i], "LabelShadow").GetComponent<tk2dTextMesh>();

                TwitchActiveBg[i] = GOManager.GetChildByName(gameObject, "BgActive" + i);
                // All highlights start off; ChangeTwitchActionTo turns them on.
                TwitchActiveBg[i].SetActive(false);
            }
            IsEnable = true;
            IsInit = true;
        }

        public void SetActionTitle(int index, string text, string altCommand)
        {
            // index must be 0 to 2, or the array access throws; after Destroy the entries are
            // null, so the call does nothing.
            if (TwitchActionTitle[index] != null)
            {
                TwitchActionTitleGO[index].SetActive(true);
                // Text is the translated, upper-cased key, a space, then altCommand, written
                // identically to the label and its shadow.
                TwitchActionTitle[index].text = Lang.Transl(text).ToUpper() + " " + altCommand;
                TwitchActionTitle[index].Commit();

                TwitchActionTitleShadow[index].text = Lang.Transl(text).ToUpper() + " " + altCommand;
                TwitchActionTitleShadow[index].Commit();
            }
        }

        public void UpdateProgress(int index, int value, int totalVotes)
        {
            float percent = 0.0f;
            // Example: value 3 of totalVotes 8 gives 37.5, shown as "37%"; with totalVotes 0 the
            // percentage stays 0 and no division happens.
            if(totalVotes>0)
            {
                percent =(float)value * 100f / totalVotes;
            }       

            // The null check skips the update after Destroy; otherwise it also makes the progress
            // object visible.
            if (TwitchActionProgressTitle[index] != null)
            {
                TwitchActionProgressGO[index].SetActive(true);
                TwitchActionProgressTitle[index].text = (int)percent + "%";
                TwitchActionProgressTitle[index].Commit();
                TwitchActionProgressTitleShadow[index].text = (int)percent + "%";
                TwitchActionProgressTitleShadow[index].Commit();
            }
        }

        private void Update()
        {
            if (!IsEnable) return;
        }

        public void AnimateProgressBar(int frames)
        {
            Debug.Log("AnimateProgressBar frames"+ frames);

            // The bar is treated as full again at the start of each animation.
            this.progressPosition = 1.0f;
            this.delta = progressPosition/(float)frames;
    
            changeTwitchAction = true;
            // Integer division gives whole seconds: 120 frames give 2, and 150 frames also give 2
            // because the remainder is dropped.
            var time = frames / 60;

            // The clip rect is reset to full width, then the tween drives its width to 0 linearly;
            // false makes the target absolute rather than relative.
            ProgressBg.ClipRect = new Rect(0, 0, 1f, 1f);
            ProgressBarTweener = HOTween.To(ProgressBg, time, new TweenParms().
                                 Prop("ClipRect", new Rect(0, 0, 0, 1f), false)
                                .Ease(EaseType.Linear));
        }

        public void RestoreProgressBar()
        {
            // Resets the bar to full width and clears the progress counters.
            ProgressBg.ClipRect = new Rect(0, 0, 1f, 1f);
            progressTime = 0;
            delta = 0f;
            progressPosition = 1f;
        }

        private void ChangeTwitchAction()
        {
            // Advances with wrap-around, so 2 becomes 0, then shows only the new slot's title and
            // highlight.
            displayedAction++;
            if (displayedAction > 2)
            {
                displayedAction = 0;
            }

            for (int i = 0; i < 3; i++)
            {
                if (i == displayedAction)
                {
                    TwitchActionTitleGO[i].SetActive(true);
                }
                else
                {
                    TwitchActionTitleGO[i].SetActive(false);
                }
                if (i == displayedAction)
                {
                    TwitchActiveBg[i].SetActive(true);
                }
                else
                {
                    TwitchActiveBg[i].SetActive(false);
                }
            }
        }

        public void ChangeTwitchActionTo(int index)
        {
            Debug.Log("ChangeTwitchActionTo=" + index);
            for (int i = 0; i < 3; i++)
            {
                // Only turns the matching highlight on and leaves the others as they are;
                // DisableActiveBg clears all three.
                if (i == index)
                {
                    TwitchActiveBg[i].SetActive(true);
                }              
            }
        }

        public void Destroy()
        {
            // A second call returns at once because IsInit is cleared at the end.
            if (!IsInit) return;
            // The panel object is destroyed first, then each child reference; the nulled label
            // entries make SetActionTitle and UpdateProgress skip their work.
            GOManager.Destroy(gameObject);
            GOManager.Destroy(TwitchDisconectLogo);
            GOManager.Destroy(TwitchVoteLogo);
            GOManager.Destroy(TwitchPlayLogo);
            GOManager.Destroy(TwitchInfoGO);
            for (int i = 0; i < 3; i++)
            {
                GOManager.Destroy(TwitchActionTitleGO[i]);
                GOManager.Destroy(TwitchActionProgressGO[i]);
                GOManager.Destroy(TwitchActiveBg[i]);
                TwitchActionTitle[i] = null;
                TwitchActionTitleShadow[i] = null;
                TwitchActionProgressTitle[i] = null;
                TwitchActionProgressTitleShadow[i] = null;
            }
            TwitchInfo = null;
            ProgressBg = null;
            IsInit = false;
            IsEnable = false;       
        }

        public void UpdateTwitchInfo(string message)
        {
            // The message is treated as a key for Lang.Transl.
            TwitchInfo.text = Lang.Transl(message).ToUpper();
            TwitchInfo.Commit();
        }

        public void ShowTwitchDisconected()
        {
            TwitchPlayLogo.SetActive(false);
            TwitchVoteLogo.SetActive(false);
            TwitchDisconectLogo.SetActive(true);          
        }

        public void ShowPlayActionLogo()
        {
            TwitchVoteLogo.SetActive(false);
            TwitchDisconectLogo.SetActive(false);
            TwitchPlayLogo.SetActive(true);
        }

        public void ShowVoteActionLogo()
        {
            TwitchDisconectLogo.SetActive(false);
            TwitchPlayLogo.SetActive(false);
            TwitchVoteLogo.SetActive(true);
        }

        public void DisableActiveBg()
        {
            for (int i = 0; i < 3; i++)
            {
                TwitchActiveBg[i].SetActive(false);
            }
        }

        public void SetDisconectedState()
        {
            // Switches to the disconnected logo and shows the disconnected message.
            ShowTwitchDisconected();
            UpdateTwitchInfo(TWITCH_INFO_DISCONECTED);
        }

        /// <summary>
        /// Wyłaczenie panelu twitch na danym levelu
        /// </summary>
        public void SetDisabledState()
        {
            // Unlike the other state setters, this one returns before Init; it also hides every
            // slot's title, progress and highlight.
            if (!IsInit) return;
            ShowTwitchDisconected();
            UpdateTwitchInfo(TWITCH_INFO_DISABLED);

            for (int i = 0; i < 3; i++)
            {
                TwitchActionTitleGO[i].SetActive(false);
                TwitchActionProgressGO[i].SetActive(false);
                TwitchActiveBg[i].SetActive(false);
            }
        }
    }
}

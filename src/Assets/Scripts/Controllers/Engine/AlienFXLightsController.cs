/*
 * Plays short light animations on AlienFX hardware through the LightFX wrapper, one at a time,
 * through a single shared instance. Each Play method first asks CanPlayLight, then sets
 * currentAnimation and queues a chain of instant tasks and pauses on its own TaskExecutor. A chain
 * shows a color, pauses, hides or changes it, and ends by hiding, releasing the lights and setting
 * currentAnimation back to No. Until that last task runs, further Play calls are ignored. Init
 * must succeed before any animation is accepted, and PlayLoader re-queues itself so it repeats
 * until StopLoader is called.
 */
using Assets.Scripts.Core.TaskManager;
using AlienFXManagedWrapper;

namespace Assets.Scripts.Controllers.Engine
{
    public class AlienFXLightsController
    {
        /// <summary>
        /// Every LFX_ call in this class goes through this wrapper. LFX_Initialize is called on it
        /// only from Init.
        /// </summary>
        private ILightFXController lightFX = new LightFXController();
        /// <summary>
        /// Holds the ordered steps of an animation. The Pause calls placed between AddInstantTask
        /// calls space the steps out.
        /// </summary>
        private TaskExecutor taskManager = new TaskExecutor();
        /// <summary>
        /// Set only by Init from the LFX_Initialize result. Both CanPlayLight and ResetCurrentLight
        /// require it to be true.
        /// </summary>
        private bool isInit = false;

        /// <summary>
        /// Created when the class is first used, which also builds the LightFXController and
        /// TaskExecutor fields. Every caller shares this one instance through Instance.
        /// </summary>
        static AlienFXLightsController instance = new AlienFXLightsController();

        public static AlienFXLightsController Instance
        {
            get
            {
                return AlienFXLightsController.instance;
            }
        }

        /// <summary>
        /// No (0) is the idle state and also the default value of currentAnimation, so the first
        /// Play call after a successful Init is accepted.
        /// </summary>
        public enum AlienFXLights
        {
            No = 0,
            Achievement,
            QuestAdd,
            OpenMessage,
            QuestEnd,
            Loading,
            Hype,
            DayMod,
            GameOver
        }

        /// <summary>
        /// Guards against overlapping sequences: any value other than No makes every Play method
        /// return without queuing anything.
        /// </summary>
        private AlienFXLights currentAnimation;

        /// <summary>
        /// Color values passed unchanged to LFX_Light by ShowColor. Each Play method uses only its
        /// own group of these.
        /// </summary>
        static uint ACHIEVEMENT_COLOR_1 = 4293044541;
        static uint ACHIEVEMENT_COLOR_2 = 4293916206;

        static uint QUESTADD_COLOR_1 = 4282701970;
        static uint QUESTADD_COLOR_2 = 4279127770;

        static uint OPENMESSAGE_COLOR_1 = 4278690023;

        static uint QUESTEND_COLOR_1 = 4278821352;
        static uint QUESTEND_COLOR_2 = 4278926809;

        static uint LOADER_COLOR_1 = 4279262938;
        static uint LOADER_COLOR_2 = 4286460514;

        static uint HYPE_COLOR_1 = 4292284687;
        static uint HYPE_COLOR_2 = 4293233961;
        static uint HYPE_COLOR_3 = 4294175800;
        static uint HYPE_COLOR_4 = 4280935261;
        static uint HYPE_COLOR_5 = 4280987870;
        static uint HYPE_COLOR_6 = 4278396131;
        static uint HYPE_COLOR_7 = 4290848199;

        static uint DAYMOD_COLOR_1 = 4287957182;
        static uint DAYMOD_COLOR_2 = 4288945982;
        static uint DAYMOD_COLOR_3 = 4289157159;

        static uint GAMEOVER_COLOR_1 = 4294098212;
        static uint GAMEOVER_COLOR_2 = 4292038689;

        /// <summary>
        /// Any result other than LFX_Success leaves isInit false, and every Play call then returns
        /// at once. Calling Init again overwrites the flag with the new result.
        /// </summary>
        public void Init()
        {
            LFX_Result result = lightFX.LFX_Initialize();
            if (result == LFX_Result.LFX_Success)
            {
                isInit = true;
            }
            else
            {
                isInit = false;
            }
        }

        /// <summary>
        /// Three short flashes of the first color separated by dark gaps, then the second color
        /// held for Pause(104). The pauses add up to 142 before currentAnimation returns to No.
        /// </summary>
        public void PlayAchievement()
        {
            if (!CanPlayLight())
            {
                return;
            }
            // Set before anything is queued, so a Play call that arrives while this sequence is
            // pending is rejected by CanPlayLight.
            currentAnimation = AlienFXLights.Achievement;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(ACHIEVEMENT_COLOR_1);
            }));
            taskManager.Pause(8);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(4);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(ACHIEVEMENT_COLOR_1);
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(ACHIEVEMENT_COLOR_1);
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(ACHIEVEMENT_COLOR_2);
            }));
            taskManager.Pause(104);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            // Every sequence ends this way: hide, release the lights through LFX_Reset, then reset
            // currentAnimation, with Pause(1) between each step. Only that last step lets a new
            // animation start.
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// First color for Pause(18), dark for 10, second color for 18, then the common teardown.
        /// The pauses total 48.
        /// </summary>
        public void PlayQuestAdd()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.QuestAdd;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(QUESTADD_COLOR_1);

            }));
            taskManager.Pause(18);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();

            }));
            taskManager.Pause(10);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(QUESTADD_COLOR_2);

            }));
            taskManager.Pause(18);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();

            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// One flash held for Pause(22), then teardown. The pauses total 24.
        /// </summary>
        public void PlayOpenMessage()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.OpenMessage;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(OPENMESSAGE_COLOR_1);
            }));
            taskManager.Pause(22);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// Two flashes of the first color with gaps of 2, then the second color for 30. The pauses
        /// total 76.
        /// </summary>
        public void PlayQuestEnd()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.QuestEnd;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(QUESTEND_COLOR_1);
            }));
            taskManager.Pause(20);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(2);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(QUESTEND_COLOR_1);
            }));
            taskManager.Pause(20);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(2);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(QUESTEND_COLOR_2);
            }));
            taskManager.Pause(30);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// Shows the first color twice and the second color once, each for Pause(9) with a gap of
        /// 1, then tears down. Each round uses 32 in pauses.
        /// </summary>
        public void PlayLoader()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.Loading;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(LOADER_COLOR_1);
            }));
            taskManager.Pause(9);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(LOADER_COLOR_1);
            }));
            taskManager.Pause(9);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(LOADER_COLOR_2);
            }));
            taskManager.Pause(9);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
            // ResetCurrentLight has just set No, so this PlayLoader call passes CanPlayLight and
            // queues another round. The loop continues for as long as this task is reached while
            // isInit is true.
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                PlayLoader();
            }));
        }

        /// <summary>
        /// Calls Clean on the task executor, then queues its own teardown. It skips CanPlayLight,
        /// so it queues work even while currentAnimation is Loading or when Init never succeeded.
        /// In that last case the final ResetCurrentLight returns early.
        /// </summary>
        public void StopLoader()
        {
            taskManager.Clean();
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
            taskManager.Pause(1);
        }

        /// <summary>
        /// Steps through seven colors with no dark gaps between them. Each color lasts Pause(16)
        /// except the last, which is held for 32. The pauses total 130.
        /// </summary>
        public void PlayHype()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.Hype;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_1);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_2);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_3);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_4);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_5);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_6);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(HYPE_COLOR_7);
            }));
            taskManager.Pause(32);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// First color once, then the second color four times with varying on and off times, then
        /// the third color held for 40. The pauses total 150.
        /// </summary>
        public void PlayDayMod()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.DayMod;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_1);
            }));
            taskManager.Pause(20);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(14);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_2);
            }));
            taskManager.Pause(20);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(10);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_2);
            }));
            taskManager.Pause(10);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(4);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_2);
            }));
            taskManager.Pause(8);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_2);
            }));
            taskManager.Pause(10);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(DAYMOD_COLOR_3);
            }));
            taskManager.Pause(40);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// First color for 16, dark for 6, second color for 24, then teardown. The pauses total 48.
        /// </summary>
        public void PlayGameOver()
        {
            if (!CanPlayLight())
            {
                return;
            }
            currentAnimation = AlienFXLights.GameOver;

            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(GAMEOVER_COLOR_1);
            }));
            taskManager.Pause(16);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(6);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ShowColor(GAMEOVER_COLOR_2);
            }));
            taskManager.Pause(24);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                HideColor();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ReleaseLights();
            }));
            taskManager.Pause(1);
            taskManager.AddInstantTask(new TaskAction(() =>
            {
                ResetCurrentLight();
            }));
        }

        /// <summary>
        /// Sets every light position to the given color. LFX_Update then applies that state.
        /// </summary>
        private void ShowColor(uint color)
        {
            lightFX.LFX_Light(LFX_Position.LFX_All, color);
            lightFX.LFX_Update();
        }

        /// <summary>
        /// Writes 0 to every position and applies it. It serves as the dark step between colors and
        /// comes before the release.
        /// </summary>
        private void HideColor()
        {
            uint black = 0;
            lightFX.LFX_Light(LFX_Position.LFX_All, black);
            lightFX.LFX_Update();
        }

        /// <summary>
        /// Calls LFX_Reset and applies it. This is the second-to-last step of every sequence.
        /// </summary>
        private void ReleaseLights()
        {
            lightFX.LFX_Reset();
            lightFX.LFX_Update();
        }

        /// <summary>
        /// Final step of every sequence: returning to No lets the next Play call pass CanPlayLight.
        /// It does nothing while isInit is false, and in that state CanPlayLight rejects every call
        /// anyway.
        /// </summary>
        private void ResetCurrentLight()
        {
            if (!isInit)
            {
                return;
            }

            currentAnimation = AlienFXLights.No;
        }

        /// <summary>
        /// True only when no sequence is pending and Init succeeded. For example, during the 48
        /// pause units of PlayQuestAdd, every other Play call returns immediately.
        /// </summary>
        private bool CanPlayLight()
        {
            return currentAnimation == AlienFXLights.No && isInit;
        }
    }

}

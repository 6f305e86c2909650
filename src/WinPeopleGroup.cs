/*
 * Shows each guest grade's fan count after a party and applies that party's fan change to the
 * player's data. The constructor builds a PeopleGrade for every PeopleGradeE value that has a
 * child object of the same name. UpdateValues combines CalculationController results with the
 * Thrilled and Disappointed counts in PartyData.WinScreenData into a per-grade change, applies it,
 * records it in AddPeoplesParty and refreshes the labels. UpdatePeopleQuest reports the spawn
 * counts per grade to quest triggers. UpdateValuePlus only redisplays changes taken from a given
 * dictionary.
 */
using System.Collections.Generic;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Quest;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class WinPeopleGroup
{
    public GameObject clip;
    public Transform cachedTransform;

    public Dictionary<PeopleGradeE, PeopleGrade> _peopleList = new Dictionary<PeopleGradeE, PeopleGrade>();

    public WinPeopleGroup(GameObject Clip)
    {
        clip = Clip;
        cachedTransform = clip.transform;

        InitPeople();
    }

    void InitPeople()
    {
        // The child must be named exactly as the enum value's ToString. Grades with no such child
        // are left out of _peopleList, so every later loop skips them too.
        foreach (PeopleGradeE grade in System.Enum.GetValues(typeof(PeopleGradeE)))
        {
            GameObject peopleClip = clip.GetChildByName(grade.ToString());

            if (peopleClip != null)
            {
                PeopleGrade people = new PeopleGrade(peopleClip);
                people.SetPeopleType(grade);
                _peopleList.Add(grade, people);
            }
        }
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
    }

    public void UpdateValues()
    {
        int disappointed = PartyData.WinScreenData.DisappointedByMood;
        
        foreach (KeyValuePair<PeopleGradeE, PeopleGrade> pair in _peopleList)
        {
            // The fan count before this party's change is applied.
            int onStart = PlayerDataController.GetPlayerData().GetFansCnt(pair.Key);

            int change = 0;

            // TryGetValue leaves change at 0 when the grade has no entry, so the base change is
            // the grade's satisfied fans, or zero.
            CalculationController.Instance.SatisfiedFansInZoneDict.TryGetValue(pair.Key, out change);
            
            int allPeoples = CalculationController.AllVisitorsPayOnParty;

            float spawnValue = 0;

            CalculationController.Instance.peopleToSpawn.TryGetValue(pair.Key, out spawnValue);

            // Three cases: more Disappointed than Thrilled removes fans. Thrilled above zero and
            // above twice Disappointed adds 10–50% of the grade's spawn value. Any other positive
            // Thrilled adds 10–20%. When Thrilled is zero and Disappointed is not larger, only the
            // base change remains.
            if (PartyData.WinScreenData.Disappointed > PartyData.WinScreenData.Thrilled)
            {
                int grade = 0;

                // The loss is truncated to an integer, capped at the fans present before the
                // party, then capped at half of all paying visitors using integer division. For
                // example, a disappointment grade of 40 times 0.5 gives 20, the cap of 12 starting
                // fans gives 12, and 10 visitors give a final loss of 5.
                grade = (int)(CalculationController.GetDisappointmentCountGrade(pair.Key) * UnityEngine.Random.Range(0.1f, 0.6f));

                if (grade > onStart)
                {
                    grade = onStart;
                }

                if (grade > allPeoples/2)
                {
                    grade = allPeoples/2;
                }
                
                change -= grade;
            }
            else if (PartyData.WinScreenData.Thrilled > 0 && PartyData.WinScreenData.Thrilled > PartyData.WinScreenData.Disappointed*2)
            {
                // The cap applies to the whole change, base included. For example, a spawn value
                // of 30 times 0.3 adds 9 to a base of 2, making 11, and 20 visitors cap it at 20/3
                // = 6.
                change += (int)(spawnValue * UnityEngine.Random.Range(0.1f, 0.5f));

                if (change > allPeoples/3)
                {
                    change = allPeoples/3;
                }
            }
            else if (PartyData.WinScreenData.Thrilled > 0)
            {
                // Same cap of a third of all visitors as the branch above, with a smaller random
                // share.
                change += (int)(spawnValue * UnityEngine.Random.Range(0.1f, 0.2f));

                if (change > allPeoples/3)
                {
                    change = allPeoples/3;
                }
            }

            PlayerDataController.ChangeFansCnt(pair.Key, change, false);

            // Dictionary.Add throws if the grade is already present, so calling UpdateValues twice
            // for the same WinScreenData fails at this line.
            PartyData.WinScreenData.AddPeoplesParty.Add(pair.Key, change);

            // A zero change hides the change label. A non-zero change only sets its text, so the
            // label stays visible only if it was not hidden before; it starts active from the
            // PeopleGrade constructor.
            if (change != 0)
            {
                pair.Value.SetChangeLabel(change);
            }
            else
            {
                pair.Value.DisableChange();
            }

            // The count is read again after ChangeFansCnt so the label shows the new total.
            onStart = PlayerDataController.GetPlayerData().GetFansCnt(pair.Key);

            pair.Value.SetCountLabel(onStart);
        }
    }

    public void UpdatePeopleQuest()
    {
        // The spawn counts are truncated to integers before any quest check.
        int common = (int)CalculationController.GetPeopleToSpawnByType(PeopleGradeE.Common);
        int blue = (int)CalculationController.GetPeopleToSpawnByType(PeopleGradeE.Blue);
        int yellow = (int)CalculationController.GetPeopleToSpawnByType(PeopleGradeE.Yellow);
        int red = (int)CalculationController.GetPeopleToSpawnByType(PeopleGradeE.Red);
        int velvet = (int)CalculationController.GetPeopleToSpawnByType(PeopleGradeE.Velvet);

        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.CommonFans, common);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.BlueFans, blue);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.YellowFans, yellow);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.RedFans, red);
        QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.VelvetFans, velvet);

        // The triggers are checked independently, so several can fire for one party. For example,
        // counts of zero for every grade fire both WithoutRedVelvetFans and
        // WithoutGreenBlueYellowFans with 1. Common 3 and blue 2 with no others fire
        // OnlyCommonBlueFans with 5 and WithoutRedVelvetFans.
        if (common > 0 && blue == 0 && yellow == 0 && red == 0 && velvet == 0)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.OnlyCommonFans, 1);
        }

        if (common > 0 || blue > 0)
        {
            if (yellow == 0 && red == 0 && velvet == 0)
            {
                QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.OnlyCommonBlueFans, common + blue);
            }
        }

        if (yellow > 0 || red > 0 || velvet > 0)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.YellowRedVelvetFans, yellow + red + velvet);
        }

        if (red == 0 && velvet == 0)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.WithoutRedVelvetFans, 1);
        }

        if (common == 0 && blue == 0 && yellow == 0)
        {
            QuestContoller.Instance.ProcessValueForQuest(QuestTrigger.TriggerType.WithoutGreenBlueYellowFans, 1);
        }
    }

    /// <summary>
    /// Grades missing from dict count as zero and have their change label hidden. Non-zero values
    /// re-enable the label before setting its text. Counts and player data are not touched.
    /// </summary>
    public void UpdateValuePlus(Dictionary<PeopleGradeE, int> dict)
    {
        foreach (KeyValuePair<PeopleGradeE, PeopleGrade> pair in _peopleList)
        {
            int change = 0;

            dict.TryGetValue(pair.Key, out change);
            
            if (change != 0)
            {
                pair.Value.EnableChange();
                pair.Value.SetChangeLabel(change);
            }
            else
            {
                pair.Value.DisableChange();
            }
        }
    }

    /// <summary>
    /// Holds one grade's icon, total label and change label. The change label is switched on at
    /// construction.
    /// </summary>
    public class PeopleGrade
    {
        UISprite _icon;
        UILabel _countLabel;
        UILabel _changeLabel;
        
        PeopleGradeE _peopleType;

        public PeopleGrade(GameObject clip)
        {
            _icon = clip.GetChildByName("Icon").GetComponent<UISprite>();
            
            _countLabel = clip.GetChildByName("CountLabel").GetComponent<UILabel>();
            _changeLabel = clip.GetChildByName("ChangeLabel").GetComponent<UILabel>();

            _changeLabel.gameObject.SetActive(true);
        }

        public void SetCountLabel(int value)
        {
            _countLabel.text = value.ToString();
        }

        public void SetChangeLabel(int value)
        {
            // A plus sign is added only for positive values, because negative numbers already
            // carry a minus from ToString. For example, 5 shows "+5", -3 shows "-3" and 0 shows
            // "0".
            _changeLabel.text = (value <= 0 ? string.Empty : "+") + value.ToString();
        }

        public void SetPeopleType(PeopleGradeE type)
        {
            _peopleType = type;
        }

        public void DisableChange()
        {
            _changeLabel.gameObject.SetActive(false);
        }

        public void EnableChange()
        {
            _changeLabel.gameObject.SetActive(true);
        }
    }
}

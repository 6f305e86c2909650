/*
 * Builds one shared table that maps each StatusModE value to a StatusModData record. Each record
 * holds tuning numbers (starting chance, chance step, success and failure values, want step),
 * category flags and lists of follow-up mods. The static getters build the table lazily on first
 * use by calling initData through the singleton Instance, then return one field of the record for
 * the given mod. initData adds the hand-set entries first and then gives every remaining enum name
 * a default record, so after it finishes every defined StatusModE has an entry. Two string helpers
 * map a mod name to its enum value and fall back to Shit for names that do not match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Assets.Scripts.Npc;


namespace Assets.Scripts.Npc
{
    /// <summary>
    /// Tuning record for one status mod; the fields start with class defaults, but every record
    /// built in initData overwrites chance, chanceStep, successValue, failValue and wantStep
    /// through the three setters.
    /// </summary>
    public class StatusModData:IComparable<StatusModData>
    {
        public NpcStatusDataController.StatusModE statusId;
        /// <summary>
        /// Category flags, all false unless initData sets them; Smoking, Animal, Comfort and
        /// TrashArt set both isFun and isDecor, so a record can belong to more than one category.
        /// </summary>
        public bool isFun,isFood,isDecor,isAutoActive,negativeForAll,defaultNegative;
        public int chance = 10;
        public int chanceStep = 5;
        public int successValue = 5;
        public int failValue = 5;
        public int wantStep = 5;
        /// <summary>
        /// initData never changes this, so every record it builds reports true from
        /// getModIsOneTime.
        /// </summary>
        public bool isOneTimeSpot = true;
        /// <summary>
        /// Filled only for some entries in initData: Beer, Coctail and Coffee add WC, Fustfood,
        /// Snacks, Coffee, Softdrink and Potato add Garbage, and Hardalcohol adds Fighter.
        /// </summary>
        public List<NpcStatusDataController.StatusModE> incWantMods = new List<NpcStatusDataController.StatusModE>();
        /// <summary>
        /// Only Beer puts anything here, and it adds Alco.
        /// </summary>
        public List<NpcStatusDataController.StatusModE> decStatusMods = new List<NpcStatusDataController.StatusModE>();

        public StatusModData(NpcStatusDataController.StatusModE newStatusId)
        {
            statusId = newStatusId;
        }

        /// <summary>
        /// Sets the starting chance and the step stored beside it; entries such as Injuries and
        /// Fear pass (0, 0), which leaves both at zero.
        /// </summary>
        public void setChance( int startchance, int step )
        {
            chance = startchance;
            chanceStep = step;
        }
        public void setWant( int wvalue )
        {
            wantStep = wvalue;
        }
        /// <summary>
        /// The first argument is the success value and the second is the failure value; e.g. Meat
        /// passes (50, 120), so getModSucces returns 50 and getModFailure returns 120.
        /// </summary>
        public void setValue( int avalue, int failV )
        {
            successValue = avalue;
            failValue = failV;
        }
        /// <summary>
        /// Orders records by the integer value of statusId, and equal ids give 0; a null other
        /// returns 1, so it sorts before this record.
        /// </summary>
        public int CompareTo(StatusModData other)
        {
            if (other == null)
                return 1;
            else
            {
                return (int)this.statusId - (int)other.statusId;
            }
        }
    };

    public class NpcModController
    {
        /// <summary>
        /// Set to true only at the end of initData; the static getters test it so that the table is
        /// built once, on the first lookup.
        /// </summary>
        private bool init = false;

        /// <summary>
        /// Static readonly field created once for the type; Instance returns this same object on
        /// every call.
        /// </summary>
        static readonly NpcModController _instance = new NpcModController();
        public static NpcModController Instance { get { return _instance; } }


        /// <summary>
        /// Leaves the table empty; an object made through this public constructor is separate, but
        /// initData and the getters work only on Instance's table.
        /// </summary>
        public NpcModController()
        {

        }

        /// <summary>
        /// Holds at most one record per mod, since Dictionary.Add throws ArgumentException on a
        /// duplicate key; for that reason initData must not run a second time on a filled table.
        /// </summary>
        private Dictionary<NpcStatusDataController.StatusModE, StatusModData> modList = new Dictionary<NpcStatusDataController.StatusModE,StatusModData>();

        /// <summary>
        /// Writes to Instance.modList whichever object it is called on, then sets Instance.init.
        /// Each hand-written block creates a record, sets chance and step, success and failure
        /// values and want step, adds flags and follow-up mods, and then adds the record under its
        /// statusId.
        /// </summary>
        public void initData()
        {
            // Reused for every record; each Add stores the object just built, so reassigning the
            // variable later does not affect entries already in the table.
            StatusModData tmpData;

            // FUN
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Show);
            // Show starts with the lowest chance among the fun entries, 5 with step 5, while
            // Music, Light, Violin and Rock share chance (50, 5) and values (50, 60).
            tmpData.setChance(5, 5);
            tmpData.setValue(40, 50);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Music);
            tmpData.setChance(50, 5);
            tmpData.setValue(50, 60);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Light);
            tmpData.setChance(50, 5);
            tmpData.setValue(50, 60);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Dj);
            tmpData.setChance(60, 5);
            tmpData.setValue(40, 30);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Smoking);
            tmpData.setChance(30, 5);
            // Smoking stores equal success and failure values (100, 100) and a want step of 15,
            // where Show, Music and Light use 5.
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.isFun = true;
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Talk);
            tmpData.setChance(60, 5);
            tmpData.setValue(50, 30);
            tmpData.setWant(15);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Violin);
            tmpData.setChance(50, 5);
            tmpData.setValue(50, 60);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Rock);
            tmpData.setChance(50, 5);
            tmpData.setValue(50, 60);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // FOOD
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Beer);
            // Most food entries use chance (50, 5), want step 15 and values (20, 60); Beer and
            // Coctail use values (10, 50), and Meat uses (50, 120).
            tmpData.setChance(50, 5);
            tmpData.setValue(10, 50);
            tmpData.setWant(15);
            tmpData.isFood = true;
            // Beer is the only record that fills both follow-up lists.
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.WC);
            tmpData.decStatusMods.Add(NpcStatusDataController.StatusModE.Alco);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Coctail);
            tmpData.setChance(40, 5);
            tmpData.setValue(10, 50);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.WC);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Meat);
            tmpData.setChance(50, 5);
            tmpData.setValue(50, 120);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Fustfood);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Garbage);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Hotmeal);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Snacks);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Garbage);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Steak);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Shampain);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Coffee);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.WC);
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Garbage);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Softdrink);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Garbage);
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Spicy);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Sushi);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Chicken);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Potato);
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 60);
            tmpData.setWant(15);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Garbage);
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Hardalcohol
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Hardalcohol);
            // Hardalcohol is flagged as food and lists Fighter in incWantMods; its want step of 20
            // is the highest in the table.
            tmpData.setChance(50, 5);
            tmpData.setValue(20, 50);
            tmpData.setWant(20);
            tmpData.isFood = true;
            tmpData.incWantMods.Add(NpcStatusDataController.StatusModE.Fighter);
            Instance.modList.Add(tmpData.statusId, tmpData);

            // GAMEPAD
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Gamepad);
            // Gamepad is flagged isFood, starts at chance 10 with step 10, and has want step 1,
            // the smallest non-zero want in the table.
            tmpData.setChance(10, 10);
            tmpData.setValue(100, 100);
            tmpData.setWant(1);
            tmpData.isFood = true;
            Instance.modList.Add(tmpData.statusId, tmpData);



            //          NEGATIVE
            // Injuries
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Injuries);
            // Injuries, Fear, Trash, Smell and Shit set negativeForAll and start with chance and
            // step both at 0.
            tmpData.setChance(0, 0);
            tmpData.setValue(100, 80);
            tmpData.setWant(15);
            tmpData.negativeForAll = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Fear
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Fear);
            tmpData.setChance(0, 0);
            tmpData.setValue(100, 40);
            tmpData.setWant(0);
            tmpData.negativeForAll = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Fighter
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Fighter);
            // Fighter keeps chance 10 with step 0 and is flagged fun; it is also the mod that
            // Hardalcohol lists in incWantMods.
            tmpData.setChance(10, 0);
            tmpData.setValue(100, 30);
            tmpData.setWant(5);
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // WC
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.WC);
            // WC has no category flags and starts at chance 0 with step 5; Beer, Coctail and
            // Coffee list it in incWantMods.
            tmpData.setChance(0, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(5);
            Instance.modList.Add(tmpData.statusId, tmpData);

            //Trash
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Trash);
            tmpData.setChance(0, 0);
            // Trash is the only hand-set record with a success value of 0.
            tmpData.setValue(0, 40);
            tmpData.setWant(0);
            tmpData.negativeForAll = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            //Garbage
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Garbage);
            tmpData.setChance(0, 0);
            // Garbage is flagged decor, with values (100, 50) and want step 10; several food
            // entries list it in incWantMods.
            tmpData.setValue(100, 50);
            tmpData.setWant(10);
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Firealert
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Firealert);
            tmpData.setChance(0, 0);
            // Like WC, Firealert sets no category flags at all.
            tmpData.setValue(10, 20);
            tmpData.setWant(5);
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Noise
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Noise);
            // Noise, NoLight, NoDj, NoTrashArt, NoArt and NoCamera set defaultNegative with chance
            // (0, 0) and want 0; Noise alone uses values (10, 60), and the rest use (10, 40).
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 60);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Smell
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Smell);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.negativeForAll = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Shit
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Shit);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.negativeForAll = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoLight
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoLight);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoDj
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoDj);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoTrashArt
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoTrashArt);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoArt
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoArt);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoCamera
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoCamera);
            tmpData.setChance(0, 0);
            tmpData.setValue(10, 40);
            tmpData.setWant(0);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // NoMusic
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.NoMusic);
            // NoMusic and Alco also set defaultNegative, but unlike the Noise group they use
            // chance (30, 5), values (100, 100) and want 15.
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Alco
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Alco);
            // Alco is also the mod that Beer lists in decStatusMods.
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.defaultNegative = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Nature
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Nature);
            // Nature, Animal, Exoticanimal and ArtObj share chance (30, 5), values (100, 100) and
            // want 15, and differ only in their flags.
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Animal
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Animal);
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.isFun = true;
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Exoticanimal
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Exoticanimal);
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // ArtObj
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.ArtObj);
            tmpData.setChance(30, 5);
            tmpData.setValue(100, 100);
            tmpData.setWant(15);
            tmpData.isDecor = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Comfort
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.Comfort);
            tmpData.setChance(30, 5);
            // Comfort and TrashArt carry the largest values in the table, 150 for both success and
            // failure.
            tmpData.setValue(150, 150);
            tmpData.setWant(15);
            tmpData.isDecor = true;
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // TrashArt
            tmpData = new StatusModData(NpcStatusDataController.StatusModE.TrashArt);
            tmpData.setChance(30, 5);
            tmpData.setValue(150, 150);
            tmpData.setWant(15);
            tmpData.isDecor = true;
            tmpData.isFun = true;
            Instance.modList.Add(tmpData.statusId, tmpData);

            // Fallback pass: each enum name without a hand-set record gets chance (50, 5), values
            // (50, 20), want 15 and no category flags, so lookups by any defined StatusModE
            // succeed once initData has run.
            foreach( string modName in Enum.GetNames(typeof(NpcStatusDataController.StatusModE)))
            {
                // Enum.Parse on a name taken from Enum.GetNames always succeeds; if two names
                // share one integer value, the second finds the key already present and is
                // skipped.
                NpcStatusDataController.StatusModE tmpMod =  (NpcStatusDataController.StatusModE) Enum.Parse( typeof(NpcStatusDataController.StatusModE), modName );
                if ( !(Instance.modList.ContainsKey(tmpMod) ) )
                {
                    tmpData = new StatusModData(tmpMod);
                    tmpData.setChance(50, 5);
                    tmpData.setValue(50, 20);
                    tmpData.setWant(15);
                    tmpData.isFood = false;
                    tmpData.isFun = false;
                    Instance.modList.Add(tmpData.statusId, tmpData);
                }
            }
            // Set only after every Add has succeeded; if initData throws partway through, init
            // stays false and the next getter reruns it on the partly filled table, where the
            // first repeated Add throws again.
            Instance.init = true;
        }

        /// <summary>
        /// Compares the string exactly and case-sensitively against each enum name, so a numeric
        /// string such as "3" returns false even though Enum.Parse would accept it.
        /// </summary>
        public static bool isStringMod(string modName)
        {
            foreach (string m in Enum.GetNames(typeof(NpcStatusDataController.StatusModE)))
            {
                if ( m == modName )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Enum.Parse is reached only after isStringMod confirms an exact name, so it cannot throw
        /// here; unknown or differently cased names return StatusModE.Shit.
        /// </summary>
        public static NpcStatusDataController.StatusModE getModFromString(string modName)
        {
            if (isStringMod(modName))
            {
                return (NpcStatusDataController.StatusModE)Enum.Parse(typeof(NpcStatusDataController.StatusModE), modName);
            }
            return NpcStatusDataController.StatusModE.Shit;
        }


        /// <summary>
        /// Each getter builds the table if needed and then indexes modList directly; a value cast
        /// from an integer that has no enum member has no entry and throws KeyNotFoundException.
        /// </summary>
        public static StatusModData getMod(NpcStatusDataController.StatusModE mod)
        {   
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns the stored record itself, so any change made through it alters what every
            // later getter returns.
            return Instance.modList[mod];
        }

        public static int getModChance(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns the starting chance as stored; e.g. Dj gives 60, and any record from the
            // fallback pass gives 50.
            return Instance.modList[mod].chance;
        }

        public static bool getModIsOneTime(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            return Instance.modList[mod].isOneTimeSpot;
        }

        public static int getModWant(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns wantStep; e.g. Hardalcohol gives 20, and the Noise group gives 0.
            return Instance.modList[mod].wantStep;
        }

        public static int getModStep(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns chanceStep, the second argument passed to setChance; e.g. Gamepad gives 10.
            return Instance.modList[mod].chanceStep;
        }

        public static int getModFailure(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns the failure value, e.g. 120 for Meat and 20 for any fallback record.
            return Instance.modList[mod].failValue;
        }
        public static int getModSucces(NpcStatusDataController.StatusModE mod)
        {
            if (!Instance.init)
            {
                Instance.initData();
            }
            // Returns the success value, e.g. 0 for Trash and 150 for Comfort.
            return Instance.modList[mod].successValue;
        }
    }
}

/*
 * Holds the state record for one NPC: dozens of flags, counters and references exposed through
 * properties, plus a status-mod system. That system tracks one active mod, a score log for each
 * mod and a "want" bonus for each mod. Spotted objects feed mods in through
 * AddSpotedUobjStatusDict, which calls ReactToMod. ReactToMod picks a sign, records it with
 * SetStatusModParametrs and then activates the mod with SetStatusMod, which also registers
 * negative mods with NpcController. The averaging and minimum methods read the log against the
 * current theme lists from CalculationController, and many setters raise NeedUpdate when a value
 * changes.
 */
using System.Collections.Generic;
using Assets.Scripts.Weapons;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Controllers.Game;
using System.Linq;
using Assets.Scripts.Workshop;
using System;

namespace Assets.Scripts.Npc {
using StatusModE = NpcStatusDataController.StatusModE;

public class NpcStatusData {
    public enum GenderE { No, Male, Female, Creature }
    public enum PlayerTypeE { Common,Policeman,Ninja,Girl,Woodman }
    private int _cashProgress;
    private float _likeProgress;
    private float _dislikeProgress;
    private float _hungerProgress;

    private int _partyTimer;
    private bool _isLeavingParty;

    private int _suspVal;
    private float _massacreTimeVal;
    private bool _isExhausted;
    private bool _isMassacreMode;
    private bool _isBusyWithTask;
    private bool _showSuspSign;
    private bool _isDead;
    private bool _isCovered;
    private bool _underInvestigation;
    private bool _isAlerted;
    private bool _isArrested;
    private bool _isCallingCops;
    private bool _canSearchBodies;
    private bool _isStuned;
    private bool _isReportedToCops;
    private bool _isWitnessSign;
    private bool _isDrunkSleep;
    private NpcBase _carriedBody;
    private bool _underSurveillance;
    private bool _isTarget;
    private NpcBase _isCarried;
    private bool _playerInRange;
    private bool _showPickSign;
    private bool _isHandcuffs;
    private int _stunTimer;
    private bool _isCreature;
    private bool _inLove;
    private bool _isPoisoned;
    private bool _isSpecialDead;
    private bool _canCarryBodyUndetected;
    private bool _invisible;
    private int _stayInvisible;
    private bool _isPanic;
    private bool _isSprinting;
    private bool _isBlinded;
    private bool _nearWall;
    private bool _isDrowing;
    private bool _isZombie;
    private bool _isUndead;
    private bool _isHibernated;
    private bool _isDisintigratable;
    private bool _likeEvent;
    private bool _dislikeEvent;
    private bool _hungerEvent;
    private bool _cashEvent;
    private bool _isShow;
    private bool _isLovlely;
    private bool _isHighlighted;
    private bool _isDrived;
    private bool _isFun;
    private bool _isDragObject;
    private bool _disableInteruptBeh;

    public bool IsStunable = true;
    public bool CanReactToDance = true;

    private bool _isFeePayed;

    private bool _isStatusModNegative;
    private bool _prevStatusModNegative;
    private StatusModE _prevStatusMod;

    public List <NpcBase> SpotedBodyList = new List<NpcBase> ();
    public List <Weapon.WeaponTypeE> WeaponImmuneList = new List<Weapon.WeaponTypeE> ();
    public List <int> SpotedBloodInstancesList = new List<int> ();
    public NpcAiController.NpcAiTypeE NpcAiType = NpcAiController.NpcAiTypeE.Normal;
    public PlayerTypeE PlayerType = PlayerTypeE.Policeman;

    /// <summary>
    /// Starting cash for every new record; the CacheBallance property reads and writes it.
    /// </summary>
    private int _cashBallance = 300;
    private bool _canModifySusp = true;
    private bool _isKillable = true;
    private float _speedMultiplier = 1f;
    private bool _canUseTraps = true;
    private bool _canCarryBody = true;
    private bool _showGrade = true;

    public List <string> FemaleList = new List<string> {
        "Chik", "Drummer", "Nude", "Pamela"
    };

    public List <string> Creature = new List<string> {
        "Bear", "Cock", "Hen"
    };

    /// <summary>
    /// Has one entry for each StatusModE value, filled by the constructor. SetStatusMod clears
    /// every entry before it sets one, so after each SetStatusMod call at most one flag is true.
    /// </summary>
    Dictionary<StatusModE, bool> _statusModDic = new Dictionary<StatusModE, bool>();
    /// <summary>
    /// Accumulated score for each mod. IncModLog raises it by the mod's success amount and
    /// DecModLog lowers it by the mod's failure amount. A mod gets its entry, starting from zero,
    /// the first time either method touches it.
    /// </summary>
    Dictionary<StatusModE, int> _statusModLog = new Dictionary<StatusModE, int>();
    /// <summary>
    /// Extra percentage points added to a mod's base chance in GetModChance. IncModWant raises
    /// them, including when linked mods are logged, and ResetModWant sets them back to zero.
    /// </summary>
    Dictionary<StatusModE, int> _statusModWant = new Dictionary<StatusModE, int>();
    /// <summary>
    /// SetStatusMod and many property setters set this to true; the log and want methods set it
    /// back to false.
    /// </summary>
    public bool NeedUpdate;
    public bool KilledWithAccident;

    /// <summary>
    /// Maps a spotted object id to the one-time mods it has already triggered, so each such mod
    /// reacts only once for each object.
    /// </summary>
    Dictionary <int, List <StatusModE>> _spotedUobjStatusDict = new Dictionary<int, List <StatusModE>>();

    public bool IsStatic;
    public bool IsCop;
    public bool IsSWAT;
    public bool IsDoctor;
    public bool IsMario;
    public bool IsSpecial;
    public bool IsSwatTarget;
    public bool IsPlayer;
    public bool IsFlipped;
    public bool IsMerchant;
    public bool IsBodyguard;
    public bool AggressiveToDance;
    public bool IsProcess;
    public bool IsCelebrity;
    public bool IsVisitor;
    public NpcBase SpotedKiller;

    public GenderE Gender;

    public NpcStatusData () {
        // Adds one false entry for every enum name, StatusModE.None included, so the indexer
        // writes in SetStatusMod never meet a missing key.
        string[] nameArray = Enum.GetNames (typeof(StatusModE));

        for (int i = 0; i < nameArray.Length; i++) {
            _statusModDic.Add ((StatusModE)Enum.Parse (typeof(StatusModE), nameArray [i]), false);
        }
    }

    /// <summary>
    /// Most flags go through their properties, so NeedUpdate is raised when any of them actually
    /// changes. IsProcess and IsCelebrity are plain fields, and setting them touches nothing else.
    /// </summary>
    public void ResetToDefault () {
        IsAlerted = false;
        IsCallingCops = false;
        IsDrunkSleep = false;
        IsStuned = false;
        InLove = false;
        CanReactToDance = true;
        IsShow = false;
        IsLovlely = false;
        IsDrived = false;
        IsHighlighted = false;
        IsProcess = false;
        IsCelebrity = false;
    }

    public void AddSpotedUobjStatusDict (int uobjId, List <StatusModE> modDataList) {
        // A null or empty list is ignored. Each mod goes through the single-mod overload, so the
        // one-time filtering is applied mod by mod.
        if (modDataList != null && modDataList.Count > 0) {
            modDataList.ForEach (e => AddSpotedUobjStatusDict (uobjId, e));
        }
    }

    /// <summary>
    /// Checks the sign in this order: a mod negative for everyone, then a mod in the current
    /// theme's negative list; both are logged as failures and activated as negative. Otherwise a
    /// mod that is not negative by default is logged as a success and activated as positive. A mod
    /// that is negative by default but not in the theme's negative list gets no reaction at all.
    /// </summary>
    public void ReactToMod (StatusModE modData) {
        if (NpcModController.getMod (modData).negativeForAll) {
            DecModLog (modData);
            // Has to come before SetStatusMod: it moves the old sign into _prevStatusModNegative,
            // which SetStatusMod uses to decide whether the previous mod must be removed from
            // NpcController.
            SetStatusModParametrs (true, 0);
            SetStatusMod (modData, true);
        } else if (CalculationController.CurrentThemeModsNegative.Contains (modData)) {
            DecModLog (modData);
            SetStatusModParametrs (true, 0);
            SetStatusMod (modData, true);
        } else if (!NpcModController.getMod (modData).defaultNegative) {
            IncModLog (modData);
            SetStatusModParametrs (false, 0);
            SetStatusMod (modData, true);
        }
    }

    public void AddSpotedUobjStatusDict (int uobjId, StatusModE modData) {
        // One-time mods are recorded under the object id, and a repeat of the same mod from the
        // same object returns before reacting. Mods that are not one-time skip this bookkeeping
        // and react every time.
        if((NpcModController.getModIsOneTime (modData))) {
            if (_spotedUobjStatusDict.ContainsKey (uobjId)) {
                if (_spotedUobjStatusDict [uobjId].Contains (modData)) {
                    return;
                }

                _spotedUobjStatusDict [uobjId].Add (modData);
            } else {
                _spotedUobjStatusDict.Add (uobjId, new List<StatusModE> () { modData });
            }
        }
        ReactToMod (modData);
    }
    
    /// <summary>
    /// Expects SetStatusModParametrs to have been called first. Example: a negative mod A is active
    /// and a positive mod B arrives. ReactToMod sets _prevStatusModNegative to true and
    /// _isStatusModNegative to false, so A is removed from NpcController, all flags are cleared,
    /// and B is flagged without being registered.
    /// </summary>
    public void SetStatusMod (StatusModE status, bool value) {
        if (_prevStatusModNegative) {
            NpcController.RemoveStatusMod (_prevStatusMod);
        }

        ResetAllStatusModValues ();

        // Passing None only clears the flags, and _prevStatusMod keeps the earlier mod.
        if(status != StatusModE.None) {
            _prevStatusMod = status;
            _statusModDic [status] = value;
        
            // Only negative mods are registered with or removed from NpcController; a positive mod
            // only changes its flag.
            if (value){
                if(_isStatusModNegative)
                    NpcController.AddStatusMod (status);
            }
            
            if (!value) {
                if(_isStatusModNegative)
                    NpcController.RemoveStatusMod (status);
            }
        }

        NeedUpdate = true;
    }

    /// <summary>
    /// Returns the first key whose flag is true, or None when every flag is cleared.
    /// </summary>
    public StatusModE GetCurrentStatusMod(){
        foreach (KeyValuePair <StatusModE, bool> entry in _statusModDic) {
            if (entry.Value) {
                return entry.Key;
            }
        }
        return StatusModE.None;
    }

    /// <summary>
    /// Shifts the current sign into the previous slot before storing the new one, so it has to be
    /// called once for each status change, ahead of SetStatusMod.
    /// </summary>
    public void SetStatusModParametrs (bool isNegative, float value) {
        _prevStatusModNegative = _isStatusModNegative;
        _isStatusModNegative = isNegative;
    }
    public bool IsStatusModNegative () {
        return _isStatusModNegative;
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so a caller's writes change this record.
    /// </summary>
    public Dictionary <StatusModE, bool> GetStatusModDic () {
        return _statusModDic;
    }

    public void ResetAllStatusModValues () {
        // Takes a snapshot of the keys so the loop never enumerates the collection it writes into.
        foreach (StatusModE e in _statusModDic.Keys.ToList ()) {
            _statusModDic [e] = false;
        }
    }

    /// <summary>
    /// TryGetValue leaves outvar false for a key that is not present, so an unknown mod reads as
    /// inactive.
    /// </summary>
    public bool GetStatusMod (StatusModE status) {
        bool outvar = false;
        _statusModDic.TryGetValue(status, out outvar);
        return outvar;
    }

    //================= Log/Chance relationship for hate/like vars ====================

    private bool getModLog (StatusModE status) {
        // Reports only whether the mod has a log entry, not its value.
        if (_statusModLog.ContainsKey (status)) {
            return true;
        } else {
            return false;
        }
    }

    private int getModWant (StatusModE status) {
        if (_statusModWant.ContainsKey (status)) {
            return _statusModWant [status];
        } else {
            return 0;
        }
    }

    /// <summary>
    /// Returns 0 for a mod that was never logged, so callers can't tell an untouched mod from one
    /// whose score has come back to zero.
    /// </summary>
    public int GetModLog (StatusModE status, int value = 0) {
        if (getModLog (status)) {
            return _statusModLog [status];
        } else {
            return 0;
        }
    }

    public void IncModLog (StatusModE status, int value = 0) {
        if (!getModLog (status)) {
            _statusModLog.Add (status, 0);
        }
        // A value of 0 means the mod's configured success amount is added; any other value is
        // added as given. Example: with a success amount of 15, a new mod goes to 15, then to 30
        // on the next call.
        _statusModLog [status] += value == 0 ? NpcModController.getModSucces (status) : value;

        // Logging a success also raises the want of each mod in incWantMods and logs a failure for
        // each mod in decStatusMods, each by its own configured amount.
        if (NpcModController.getMod (status).incWantMods.Count > 0) {
            foreach (StatusModE e in NpcModController.getMod(status).incWantMods) {
                IncModWant (e);
            }
        }

        if (NpcModController.getMod (status).decStatusMods.Count > 0) {
            foreach (StatusModE e in NpcModController.getMod(status).decStatusMods) {
                DecModLog (e);
            }
        }

        NeedUpdate = false;
    }

    public void DecModLog (StatusModE status, int value = 0) {
        if (!getModLog (status)) {
            _statusModLog.Add (status, 0); 
        }

        // Uses the same zero-means-default rule as IncModLog, but subtracts. Example: an untouched
        // mod with a failure amount of 10 goes to -10.
        _statusModLog[status] -= value == 0 ? NpcModController.getModFailure(status) : value;

        NeedUpdate = false;
    }

    public bool GetModChance (StatusModE status, int value = 0) {
        int want = getModWant (status);
        // Unity's integer Random.Range excludes its upper bound, so randVal runs from 0 to 99 and
        // the threshold acts as a percentage. Example: a base chance of 30 and a want of 10 pass
        // for randVal 0 to 39, which is 40 cases in 100.
        int randVal = UnityEngine.Random.Range (0, 100);
        bool chance = randVal < NpcModController.getModChance (status) + getModWant (status);

        // A mod whose log has reached 100 never passes, whatever its chance and want.
        if (GetModLog (status) >= 100) {
            chance = false; 
        }

        return chance;
    }

    public void IncModWant (StatusModE status, int value = 0) {
        if (!_statusModWant.ContainsKey (status)) {
            _statusModWant.Add (status, 0);
        }

        // Zero means the mod's configured want step is added. Here wants only grow; ResetModWant
        // is what lowers them.
        _statusModWant[status] += value == 0 ? NpcModController.getModWant(status) : value;

        NeedUpdate = false;
    }

    /// <summary>
    /// Sets any accumulated want for the mod back to zero. A mod with no want is left as it is.
    /// </summary>
    public void ResetModWant (StatusModE status, int value = 0) {
        if (getModWant (status) != 0) {
            _statusModWant [status] = 0;
        }

        NeedUpdate = false;
    }

    /// <summary>
    /// Plain integer mean over every logged mod, truncated toward zero. Example: logs of 10, 25 and
    /// -5 give 30 / 3 = 10. Returns 0 when there are no entries.
    /// </summary>
    public int GetAvgLog () {
        int sumLog = 0;
        int countLog = 0;
        foreach (StatusModE mod in _statusModLog.Keys.ToList ()) {
            sumLog += _statusModLog [mod];
            countLog++;
        }

        return countLog > 0 ? sumLog / countLog : 0;
    }
    
    /// <summary>
    /// Works in two parts. Fun mods in the current positive theme each count their log, or 20 when
    /// it is zero or below, which includes unlogged mods; their mean is the base, or 100 if the
    /// theme has no fun mods. Then logged fun mods outside the theme that have a positive log add
    /// the mean of one third of their logs. Example: theme fun mods at 60 and unlogged give (60 +
    /// 20) / 2 = 40; an off-theme fun mod at 30 adds 10, for 50 in total.
    /// </summary>
    public int GetAvgFun () {
        int sumLog = 0;
        int countLog = 0;
        List <StatusModE> themeModsPositive = CalculationController.CurrentThemeModsPositive;

        foreach (StatusModE mod in themeModsPositive) {
            if (NpcModController.getMod(mod).isFun) {
                int modVal = GetModLog (mod);
                sumLog += modVal <= 0 ? 20 : modVal;
                countLog++;
            }
        }

        int avgLog = countLog > 0 ? sumLog / countLog : 0;
        if(countLog == 0) {
            avgLog = 100;
        }

        sumLog = 0;
        countLog = 0;

        foreach (StatusModE mod in _statusModLog.Keys.ToList ()) {
            int modVal = GetModLog (mod);
            if (NpcModController.getMod(mod).isFun && !themeModsPositive.Contains(mod) && modVal > 0) {
                sumLog += modVal / 3;
                countLog++;
            }
        }

        avgLog += countLog > 0 ? sumLog / countLog : 0;
        return avgLog;
    }

    /// <summary>
    /// Mean over logged food mods only, truncated. Unlogged food mods don't count, and 0 is
    /// returned when none is logged.
    /// </summary>
    public int GetAvgFood () {
        int sumLog = 0;
        int countLog = 0;
        foreach (StatusModE mod in _statusModLog.Keys.ToList ()) {
            if (NpcModController.getMod(mod).isFood) {
                sumLog += _statusModLog [mod];
                countLog++;
            }
        }

        return countLog > 0 ? sumLog / countLog : 0;
    }

    /// <summary>
    /// Returns the mod with the lowest log strictly below modValue from three groups:
    /// positive-theme mods that are fun or food, mods in the theme's negative list, and mods
    /// negative for everyone. Returns None if no logged mod qualifies. Each check compares against
    /// the running minimum, so on a tie the mod found first is kept. Example: with the default 100,
    /// a theme fun mod at 40 and a negativeForAll mod at -10 give the latter.
    /// </summary>
    public StatusModE GetMinLog (int modValue = 100) {
        int outvar = modValue;
        StatusModE modStatus = StatusModE.None;
        List <StatusModE> currTheme = CalculationController.CurrentThemeModsPositive;
        List <StatusModE> currThemeNegative = CalculationController.CurrentThemeModsNegative;

        foreach (StatusModE mod in _statusModLog.Keys.ToList ()) {
            if (outvar > _statusModLog [mod] && currTheme.Contains (mod)) {
                if (NpcModController.getMod (mod).isFun || NpcModController.getMod (mod).isFood) {
                    outvar = _statusModLog [mod];
                    modStatus = mod;
                } 
            }
            if (outvar > _statusModLog [mod] && currThemeNegative.Contains (mod)) {
                outvar = _statusModLog [mod];
                modStatus = mod;
            }
            if (outvar > _statusModLog [mod] && NpcModController.getMod(mod).negativeForAll) {
                outvar = _statusModLog [mod];
                modStatus = mod;
            }
        }
        return modStatus;
    }

    //========================== END =======================


    //=============================== PUBLIC PROPERTIES ==============================

    public bool CashEvent {
        get { return _cashEvent; }
        // These event setters raise NeedUpdate on every assignment, even when the value is
        // unchanged, unlike the guarded setters further down.
        set { _cashEvent = value; NeedUpdate = true; }
    }

    public bool isFeePayed {
        get { return _isFeePayed; }
        set { _isFeePayed = true; }
    }

    public bool IsDragObject {
        get { return _isDragObject; }
        // A plain store that never raises NeedUpdate.
        set { _isDragObject = value; }
    }

    public bool IsLeavingParty {
        get { return _isLeavingParty; }
        set { _isLeavingParty = value; NeedUpdate = true; }
    }

    public bool DislikeEvent {
        get { return _dislikeEvent; }
        set { _dislikeEvent = value; NeedUpdate = true; }
    }

    public bool HungerEvent {
        get { return _hungerEvent; }
        set { _hungerEvent = value; NeedUpdate = true; }
    }

    public bool LikeEvent {
        get { return _likeEvent; }
        set { _likeEvent = value; NeedUpdate = true; }
    }

    public bool IsUndead {
        get { return _isUndead; }
        set {
            // IsUndead and IsHibernated only store the value and never raise NeedUpdate, unlike
            // IsZombie.
            if (_isUndead != value) {
                _isUndead = value;
            }
        }
    }

    public bool IsZombie {
        get { return _isZombie; }
        set { 
            // The guarded setters raise NeedUpdate only on an actual change, so writing the same
            // value again leaves the flag as it is.
            if (_isZombie != value) {
                _isZombie = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsHibernated {
        get { return _isHibernated; }
        set { 
            if (_isHibernated != value) {
                _isHibernated = value;
            }
        }
    }

    public bool IsExhausted {
        get { return _isExhausted; }
        set { 
            if (_isExhausted != value) {
                _isExhausted = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsMassacreMode {
        get { return _isMassacreMode; }
        set { 
            if (_isMassacreMode != value) {
                _isMassacreMode = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsDisintigratable {
        get { return _isDisintigratable; }
        set { 
            if (_isDisintigratable != value) {
                _isDisintigratable = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsSprinting {
        get { return _isSprinting; }
        set { 
            if (_isSprinting != value) {
                _isSprinting = value; NeedUpdate = true; 
            }
        }
    }

    public bool CanModifySusp {
        get { return _canModifySusp; }
        set { 
            if (_canModifySusp != value) {
                _canModifySusp = value; NeedUpdate = true; 
            }
        }
    }

    public float SpeedMultiplier {
        get { return _speedMultiplier; }
        set { 
            if (_speedMultiplier != value) {
                _speedMultiplier = value; NeedUpdate = true; 
            }
        }
    }

    public int StunTimer {
        get { return _stunTimer; }
        set { 
            if (_stunTimer != value) {
                _stunTimer = value; NeedUpdate = true; 
            }
        }
    }

    public int CacheBallance {
        get { return _cashBallance; }
        set { 
            // The cash balance and the three progress values change without raising NeedUpdate.
            if (_cashBallance != value) {
                _cashBallance = value;
            }
        }
    }

    public int CashProgress {
        get { return _cashProgress; }
        set { 
            if (_cashProgress != value) {
                _cashProgress = value;
            }
        }
    }

    public float LikeProgress {
        get { return _likeProgress; }
        set { 
            if (_likeProgress != value) {
                _likeProgress = value;
            }
        }
    }
    public float DislikeProgress {
        get { return _dislikeProgress; }
        set { 
            if (_dislikeProgress != value) {
                _dislikeProgress = value;
            }
        }
    }
    public float HungerProgress {
        get { return _hungerProgress; }
        set { 
            if (_hungerProgress != value) {
                _hungerProgress = value;
            }
        }
    }

    public bool IsDrunkSleep {
        get { return _isDrunkSleep; }
        set { 
            if (_isDrunkSleep != value) {
                _isDrunkSleep = value; NeedUpdate = true; 
            }
        }
    }


    public bool IsPanic {
        get { return _isPanic; }
        set { 
            if (_isPanic != value) {
                _isPanic = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsBlinded {
        get { return _isBlinded; }
        set { 
            if (_isBlinded != value) {
                _isBlinded = value; NeedUpdate = true; 
            }
        }
    }

    public bool NearWall {
        get { return _nearWall; }
        set { 
            if (_nearWall != value) {
                _nearWall = value; NeedUpdate = true; 
            }
        }
    }

    public float MassacreTimeVal {
        get { return _massacreTimeVal; }
        set { 
            if (_massacreTimeVal != value) {
                _massacreTimeVal = value; NeedUpdate = true; 
            }
        }
    }

    public int SuspVal {
        get { return _suspVal; }
        set { 
            if (_suspVal != value) {
                _suspVal = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsHandcuffs {
        get { return _isHandcuffs; }
        set { 
            if (_isHandcuffs != value) {
                _isHandcuffs = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsBusyWithTask {
        get { return _isBusyWithTask; }
        set { 
            if (_isBusyWithTask != value) {
                _isBusyWithTask = value; NeedUpdate = true; 
            }
        }
    }

    public bool ShowSuspSign {
        get { return _showSuspSign; }
        set { 
            if (_showSuspSign != value) {
                _showSuspSign = value; NeedUpdate = true; 
            }
        }
    }

    public bool ShowPickSign {
        get { return _showPickSign; }
        set { 
            if (_showPickSign != value) {
                _showPickSign = value; NeedUpdate = true; 
            }
        }
    }

    public bool PlayerInRange {
        get { return _playerInRange; }
        set { 
            if (_playerInRange != value) {
                // Raises NeedUpdate like the other setters, so a pending refresh is kept.
                _playerInRange = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsKillable {
        get { return _isKillable; }
        set { 
            if (_isKillable != value) {
                _isKillable = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsDead {
        get { return _isDead; }
        set { 
            if (_isDead != value) {
                _isDead = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsCovered {
        get { return _isCovered; }
        set { 
            if (_isCovered != value) {
                _isCovered = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsAlerted {
        get { return _isAlerted; }
        set { 
            if (_isAlerted != value) {
                _isAlerted = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsShow {
        get { return _isShow; }
        set { 
            if (_isShow != value) {
                _isShow = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsLovlely {
        get { return _isLovlely; }
        set { 
            if (_isLovlely != value) {
                _isLovlely = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsHighlighted {
        get { return _isHighlighted; }
        set { 
            if (_isHighlighted != value) {
                _isHighlighted = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsDrived {
        get { return _isDrived; }
        set { 
            if (_isDrived != value) {
                _isDrived = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsFun {
        get { return _isFun; }
        set { 
            if (_isFun != value) {
                _isFun = value; NeedUpdate = true; 
            }
        }
    }

    public bool UnderInvestigation {
        get { return _underInvestigation; }
        set { 
            if (_underInvestigation != value) {
                _underInvestigation = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsArrested {
        get { return _isArrested; }
        set { 
            if (_isArrested != value) {
                _isArrested = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsCallingCops {
        get { return _isCallingCops; }
        set { 
            if (_isCallingCops != value) {
                _isCallingCops = value; NeedUpdate = true; 
            }
        }
    }

    public bool CanSearchBodies {
        get { return _canSearchBodies; }
        set { 
            if (_canSearchBodies != value) {
                _canSearchBodies = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsStuned {
        get { return _isStuned; }
        set { 
            if (_isStuned != value) {
                _isStuned = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsReportedToCops {
        get { return _isReportedToCops; }
        set { 
            if (_isReportedToCops != value) {
                _isReportedToCops = value; NeedUpdate = true; 
            }
        }
    }

    public NpcBase CarryingNpc {
        get { return _isCarried; }
        set { 
            // Casting both sides to object compares references directly and bypasses any ==
            // overload on NpcBase, so only assigning a different instance, or null, counts as a
            // change.
            if ((object)_isCarried != (object)value) {
                _isCarried = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsTarget {
        get { return _isTarget; }
        set { 
            if (_isTarget != value) {
                _isTarget = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsWitnessSign {
        get { return _isWitnessSign; }
        set { 
            if (_isWitnessSign != value) {
                _isWitnessSign = value; NeedUpdate = true; 
            }
        }
    }

    public bool UnderSurveillance {
        get { return _underSurveillance; }
        set { 
            if (_underSurveillance != value) {
                _underSurveillance = value; NeedUpdate = true; 
            }
        }
    }
    public NpcBase CarriedBody {
        get { return _carriedBody; }
        set { 
            // Uses the same reference comparison as CarryingNpc.
            if ((object)_carriedBody != (object)value) {
                _carriedBody = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsCreature {
        get { return _isCreature; }
        set { 
            if (_isCreature != value) {
                _isCreature = value; NeedUpdate = true; 
            }
        }
    }

    public bool InLove {
        get { return _inLove; }
        set { 
            if (_inLove != value) {
                _inLove = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsDrowing {
        get { return _isDrowing; }
        set { 
            if (_isDrowing != value) {
                _isDrowing = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsPoisoned {
        get { return _isPoisoned; }
        set { 
            if (_isPoisoned != value) {
                _isPoisoned = value; NeedUpdate = true; 
            }
        }
    }

    public bool IsSpecialDead {
        get { return _isSpecialDead; }
        set { 
            if (_isSpecialDead != value) {
                _isSpecialDead = value; NeedUpdate = true; 
            }
        }
    }

    public bool CanUseTraps {
        get { return _canUseTraps; }
        set { 
            if (_canUseTraps != value) {
                // CanUseTraps and the capability flags after it are stored without raising
                // NeedUpdate.
                _canUseTraps = value;
            }
        }
    }

    public bool CanCarryBodyUndetected {
        get { return _canCarryBodyUndetected; }
        set { 
            if (_canCarryBodyUndetected != value) {
                _canCarryBodyUndetected = value;
            }
        }
    }

    public bool Invisible {
        get { return _invisible; }
        set { 
            if (_invisible != value) {
                _invisible = value;
            }
        }
    }

    public bool CanCarryBody {
        get { return _canCarryBody; }
        set { 
            if (_canCarryBody != value) {
                _canCarryBody = value;
            }
        }
    }

    public bool DisableInterruptBeh {
        get { return _disableInteruptBeh; }
        set { 
            if (_disableInteruptBeh != value) {
                _disableInteruptBeh = value;
            }
        }
    }

    public bool ShowGrade {
        get { 
            // Reads the setting from the fun bar window on every access instead of from a field
            // here, and gives false when that window is null.
            if (WindowsController.Instance.FunBarWindow == null) {
                return false;
            }

            return WindowsController.Instance.FunBarWindow.isShowPeopleGrade;
        }
    }

    public bool ShowSpeakerZone {
        get { 
            if (WindowsController.Instance.FunBarWindow == null) {
                return false;
            }
            // Uses the same lookup as ShowGrade, for the speaker-zone setting.
            return WindowsController.Instance.FunBarWindow.isShowSpeakerZone;
        }
    }
}
}

using Holoville.HOTween;
using UnityEngine;
using Holoville.HOTween.Core;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.Game.AchievementController;
using static Assets.Scripts.Controllers.Game.AchievementController.StatsAndAchievements;

/// <summary>
/// Animates the win-screen experience bar as the player's likes are spent as progress, one sixtieth
/// of a level per flying like. TweenProgressBarValue sets the start point from the XP held before
/// the last gain and works out how many like flights fit in the current level. It then registers
/// RepeatLevel with the frame manager, which launches those flights on a timer through the
/// WinLikeGroup's pool. Each arrival runs OnArrivedLike, which steps the slider, drains the
/// remaining-likes counter and, on a level's last flight, either moves to the next level or
/// finishes and sets isComplete. SetRefWinLikeGroup must be called before TweenProgressBarValue,
/// and SetInstProgressValue jumps straight to the end state.
/// </summary>
public class ProgressBarLevel
{
    public GameObject clip;
    private UISlider _slider;
    private UITexture _flare;
    private UITexture _flareValue;
    private UITexture _flareLike;
    private UISprite _foreground;

    private ParticleSystem _particle;

    private UILabel _pointsLabel;
    private UIWidget _pointsPartyWidget;
    private UILabel _pointsParty;


    private WinLikeGroup _likeGroupRef;

    private TaskExecutor _taskManager;

    private int _likesGlobal;
    private int _repeatCount;
    private int _currentLevel;
    private float _xp_start;
    private float _dxByLike;
    private float _speed;
    private float _tempDxLike;
    /// <summary>
    /// This counter holds the likes still to be turned into bar progress. It is treated in XP
    /// units, dropping by _likePerDx on each arrival.
    /// </summary>
    private float _currentLikes;
    private float _procent;
    private float _likeNeed;
    private float _likePerDx;
    public bool isComplete;


    public ProgressBarLevel(GameObject Clip)
    {
        clip = Clip;
        _slider = clip.GetComponent<UISlider>();
        _particle = GOManager.GetChildByName(clip, "Particle").GetComponent<ParticleSystem>();
        _flare = GOManager.GetChildByName(clip, "Flare").GetComponent<UITexture>();
        _flareLike = GOManager.GetChildByName(_particle.gameObject, "FlareLike").GetComponent<UITexture>();
        var flareProgress = GOManager.GetChildByName(_particle.gameObject, "Flare");
        _flareValue = flareProgress.GetComponent<UITexture>();

        _pointsPartyWidget = GOManager.GetChildByName(_particle.gameObject, "PointsParty").GetComponent<UIWidget>();
        _pointsPartyWidget.alpha = 0;
        _pointsParty = GOManager.GetChildByName(_pointsPartyWidget.cachedGameObject, "Label").GetComponent<UILabel>();

        _foreground = GOManager.GetChildByName(clip, "Foreground").GetComponent<UISprite>();

        _pointsLabel = GOManager.GetChildByName(clip, "PointsLabel").GetComponent<UILabel>();
        _taskManager = new TaskExecutor();

        EventDelegate.Add(_slider.onChange, OnChangeProgressBar);
        // Before the animation runs, the label shows the XP held before the last gain, out of the
        // XP needed for the next level.
        SetPointsLabel(PlayerDataController.GetPlayerData().GetXP() - PlayerDataController.GetPlayerData().GetLastAddXP() + " / " + PartyData.GetExp(PlayerDataController.GetPlayerData().GetLevel() + 1));
    }

    public void SetRefWinLikeGroup(WinLikeGroup likeGroup)
    {
        _likeGroupRef = likeGroup;
        _likeGroupRef.SetLikeLabel(PlayerDataController.GetPlayerData().GetLikes().ToString());
        var target = _particle.transform;
        // All pooled likes fly toward the particle object that sits on the bar.
        _likeGroupRef.GetLikePool().SetTargerAll(target);
    }

    private void SetPointsLabel(string text)
    {
        _pointsLabel.text = text;
    }

    private void OnChangeProgressBar()
    {
        // The flare follows the fill. For example, a value of 0.5 on a foreground 400 wide gives a
        // flare 200 wide.
        var progressValue = Mathf.RoundToInt(_slider.value * _foreground.width);
        _flare.width = progressValue;
        _flare.height = 30;
    }

    public void Reset()
    {
        _slider.value = 0;
        _flare.alpha = 0;
        _flareValue.alpha = 0;
        _flareLike.alpha = 0;
    }

    public void TweenProgressBarValue()
    {
        _currentLevel = PlayerDataController.GetPlayerData().GetLevel();
        var xp = PlayerDataController.GetPlayerData().GetXP();

        Assets.Scripts.Workshop.WindowsController.Instance.WinScreenWindow.GetLevelGroup().SetLevelLabel(_currentLevel);
        _repeatCount = 0;
        var levelTemp = _currentLevel;

        // This counts how many level thresholds the current XP is past, capped at level 100. The
        // count is later passed to ChangeLevel and ObjectsNeedOpen.
        while (xp > PartyData.GetExp(levelTemp + 1) && levelTemp < 100)
        {
            ++levelTemp;
            _repeatCount++;
        }

        _likesGlobal = PlayerDataController.GetPlayerData().GetLikes();

        AchievementController.Instance.ResetAchievement(EClientGameState.LikesForParty);
        AchievementController.Instance.ProcessAchievement(EClientGameState.LikesForParty, _likesGlobal);

        Debug.Log("___WinLike = " + _likesGlobal);
        // With no likes, completion is flagged at once. CalcProcent then gives _likeNeed 0 or
        // less, so RepeatLevel launches nothing and no arrival follows.
        if (_likesGlobal <= 0)
        {

            isComplete = true;
        }


        _currentLikes = _likesGlobal;
        _likeGroupRef.SetLikeLabel(_currentLikes.ToString());

        // Each flight waits until _tempDxLike, starting at 1/60, falls below 0 at 0.25 per second.
        // That is about 0.067 s per like, or roughly 15 likes a second.
        _speed = 0.25f;
        _dxByLike = 1f / 60f;
        _tempDxLike = _dxByLike;



        var xp2 = PlayerDataController.GetPlayerData().GetXP();
        var lastXp = PlayerDataController.GetPlayerData().GetLastAddXP();
        var distance = PartyData.GetExp(_currentLevel + 1) - PartyData.GetExp(_currentLevel);

        _xp_start = (float)(xp2 - lastXp - PartyData.GetExp(_currentLevel)) / distance;
        // For example, with a level span of 1000 XP and 137 XP into it before the last gain, 0.137
        // × 60 = 8.22 rounds to 8. The start becomes 8/60 ≈ 0.133.
        _xp_start = (float)Mathf.RoundToInt(_xp_start / _dxByLike) * _dxByLike;//округляем текущие полные лайки
        CalcProcent();

        FrameCreator.AddNormal(RepeatLevel);

        _likeGroupRef.GetLikePool().OnArrivedLike(OnArrivedLike);
        // This happens right after the animation starts, so later reads of the player's level may
        // already include the gained levels. OnArrivedLike compares against PartyData.GetLevel of
        // the XP instead.
        PlayerDataController.ChangeLevel(_repeatCount);
        PlayerDataController.ObjectsNeedOpen = _repeatCount;

    }

    private void CalcProcent()
    {
        // This sets the slider to the start point and clamps the share of the bar to fill, first
        // to one whole level and then to the room left above _xp_start. For example, 310 likes
        // over a 1000 XP span gives 0.31 and ceil(18.6) = 19 flights, each worth 1000/60 ≈ 16.67
        // XP.
        var distance = PartyData.GetExp(_currentLevel + 1) - PartyData.GetExp(_currentLevel);
        _slider.value = _xp_start;
        _procent = _currentLikes / (float)distance;
        _procent = (_procent > 1f) ? 1f : _procent;
        _procent = (_procent > 1f - _xp_start) ? 1f - _xp_start : _procent;

        _likeNeed = Mathf.CeilToInt(_procent / _dxByLike);
        _likePerDx = distance * _dxByLike;
    }

    public void SetInstProgressValue()
    {
        isComplete = true;
        // In-flight likes are reset without firing their callback, so no late OnArrivedLike steps
        // the slider after the jump.
        HOTween.Kill(_slider);
        FrameCreator.RemoveNormal(RepeatLevel);
        _likeGroupRef.GetLikePool().ResetAll();
        Assets.Scripts.Workshop.WindowsController.Instance.WinScreenWindow.GetLevelGroup().SetLevelLabel(PlayerDataController.GetPlayerData().GetLevel());

        var level = PlayerDataController.GetPlayerData().GetLevel();
        var xp = PlayerDataController.GetPlayerData().GetXP();
        var lastXp = PlayerDataController.GetPlayerData().GetLastAddXP();

        var distance = PartyData.GetExp(level + 1) - PartyData.GetExp(level);

        // This is the final fill fraction inside the player's current level.
        var xp_start = (float)(xp - PartyData.GetExp(level)) / distance;

        _slider.value = xp_start;

        PlayFinishEffect();

        SetPoitsParty(PlayerDataController.GetPlayerData().GetLastAddXP());
        FadePointsParty();

        SetPointsLabel(Mathf.RoundToInt(PlayerDataController.GetPlayerData().GetXP()) + " / " + PartyData.GetExp(level + 1));
        _likeGroupRef.SetLikeLabel(0.ToString());

    }

    private void RepeatLevel()
    {
        // Each launch passes the count left after decrementing, so the last flight of a batch
        // carries 0. That 0 is what OnArrivedLike treats as the end of a level.
        if (_tempDxLike < 0f && _likeNeed > 0f)
        {
            _likeNeed -= 1;
            _tempDxLike = _dxByLike;
            _likeGroupRef.GetLikePool().GoLike(_likeNeed);
            _likeGroupRef.TweenLabel();
        }

        _tempDxLike -= _speed * Time.deltaTime;
    }

    private void OnArrivedLike(float parametr)
    {
        // Each arrival adds one 1/60 step to the slider relative to its current value. The
        // bookkeeping runs once that short tween completes.
        HOTween.To(_slider, 0.05f, new TweenParms().Prop("value", _dxByLike, true).OnComplete(() =>
        {
            _currentLikes -= _likePerDx;
            _currentLikes = (_currentLikes < 0f) ? 0 : _currentLikes;
            _likeGroupRef.SetLikeLabel(Mathf.RoundToInt(_currentLikes).ToString());
            // The label shows the player's XP minus the likes not yet spent, rounded.
            SetPointsLabel(Mathf.RoundToInt(PlayerDataController.GetPlayerData().GetXP() - _currentLikes).ToString() + " / " + PartyData.GetExp(_currentLevel + 1));
            // The parameter is a whole number stored as a float, so comparing it to 0f is exact.
            if (parametr == 0f && PartyData.GetLevel(PlayerDataController.GetPlayerData().GetXP()) > _currentLevel)
            {
                _currentLevel++;
                _xp_start = 0f;
                Assets.Scripts.Workshop.WindowsController.Instance.WinScreenWindow.GetLevelGroup().SetLevelLabel(_currentLevel);
                Assets.Scripts.Workshop.WindowsController.Instance.WinScreenWindow.GetLevelGroup().LevelShowEffect();
                // The new level starts from an empty bar. CalcProcent recomputes _likeNeed from
                // the remaining likes, so RepeatLevel, which is still registered, keeps launching.
                CalcProcent();
            }
            else if (parametr == 0f)
            {
                PlayFinishEffect();
                SetPoitsParty(PlayerDataController.GetPlayerData().GetLastAddXP());
                FadePointsParty();
                isComplete = true;
            }
            else
            {
                PlayLikeEffect();
            }

        }));
    }

    private void FadePointsParty()
    {
        HOTween.To(_pointsPartyWidget, 1, new TweenParms().Prop("alpha", 1));
    }

    private void SetPoitsParty(int value)
    {
        _pointsParty.text = value.ToString();
    }

    private void PlayLikeEffect()
    {
        // Likes that are not the last of a level give a short flash that fades in over 0.08 s and
        // out over 0.25 s.
        HOTween.To(_flareLike, 0.08f, new TweenParms().Prop("alpha", 1f).Ease(EaseType.Linear).OnComplete(() =>
        {
            HOTween.To(_flareLike, 0.25f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear).Delay(0));
        }));
    }

    private void PlayFinishEffect()
    {
        _particle.Play();
        // Both flares rise to 0.9 over 0.3 s, then fade to 0 over 0.5 s after a 0.1 s delay.
        HOTween.To(_flare, 0.3f, new TweenParms().Prop("alpha", (0.9f)).Ease(EaseType.Linear).OnComplete(() =>
        {
            HOTween.To(_flare, 0.5f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear).Delay(0.1f));
        }));
        HOTween.To(_flareValue, 0.3f, new TweenParms().Prop("alpha", (0.9f)).Ease(EaseType.Linear).OnComplete(() =>
        {
            HOTween.To(_flareValue, 0.5f, new TweenParms().Prop("alpha", 0f).Ease(EaseType.Linear).Delay(0.1f));
        }));
    }

    /// <summary>
    /// This stops the launcher and the points tween but leaves the clip in place.
    /// </summary>
    public void Destruct()
    {
        HOTween.Kill(_pointsPartyWidget);
        FrameCreator.RemoveNormal(RepeatLevel);
    }
}

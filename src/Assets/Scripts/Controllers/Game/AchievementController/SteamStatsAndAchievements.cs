/*
 * Connects the shared achievement and stat logic of the StatsAndAchievements base class to Steam
 * through SteamStats.Instance. StatsEnable must run first: it registers three Steam callbacks and
 * resets the request flags, and the first StatsUpdate after that requests the current stats. When
 * Steam answers, OnUserStatsReceived filters the reply, and OnUserStatsReceivedMain copies
 * achievement states, display texts and the named stat values into the inherited fields. Changes
 * go back to Steam through StoreStats, which retries on later calls while storing fails, and
 * through UnlockAchievement, SynchronizeAchievements and ClearAchievements.
 */
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game.AchievementController
{
public class SteamStatsAndAchievements : StatsAndAchievements
{
	public override void StatsEnable()
	{
		// Without Steam nothing below runs, so no callbacks are registered and m_GameID keeps its
		// default value.
		if(!SteamManager.Initialized)
			return;
		
		// The app id is wrapped in a CGameID so that incoming callbacks can be matched to this
		// game by comparing its ulong value.
		m_GameID = new CGameID(SteamUtils.GetAppID());

        // Gives the error reporter the signed-in user's raw 64-bit Steam id.
        ErrorReporting.Instance.SteamPlayerId = SteamUser.GetSteamID().m_SteamID;

        // The returned Callback objects are kept in fields so the registrations stay referenced by
        // this object.
        m_UserStatsReceived = Callback<UserStatsReceived_t>.Create(OnUserStatsReceived);
		m_UserStatsStored = Callback<UserStatsStored_t>.Create(OnUserStatsStored);
		m_UserAchievementStored = Callback<UserAchievementStored_t>.Create(OnAchievementStored);
	
		// Both flags start false, so the next StatsUpdate sends exactly one stats request and
		// nothing counts as valid before it.
		m_bRequestedStats = false;
		m_bStatsValid = false;
	}
	
	/// <summary>
	/// Copies each named Steam stat into the matching inherited field. It then records in
	/// m_bStatsValid whether the request call returned true.
	/// </summary>
	public virtual void RequestCurrentStats()
	{
        SteamStats.Instance.GetStat("NumGreenPartyFinished", out NumGreenPartyFinished);
        SteamStats.Instance.GetStat("NumBluePartyFinished", out NumBluePartyFinished);
        SteamStats.Instance.GetStat("NumYellowPartyFinished", out NumYellowPartyFinished);
        SteamStats.Instance.GetStat("NumRedPartyFinished", out NumRedPartyFinished);
        SteamStats.Instance.GetStat("NumVelvetPartyFinished", out NumVelvetPartyFinished);
        SteamStats.Instance.GetStat("NumCollectedThemes", out NumCollectedThemes);
        SteamStats.Instance.GetStat("NumCollectedIGreenPersons", out NumCollectedGreenPersons);
        SteamStats.Instance.GetStat("NumCollectedIBluePersons", out NumCollectedBluePersons);
        SteamStats.Instance.GetStat("NumCollectedIYellowPersons", out NumCollectedYellowPersons);
        SteamStats.Instance.GetStat("NumCollectedIRedPersons", out NumCollectedRedPersons);
        SteamStats.Instance.GetStat("NumCollectedIVelvetPersons", out NumCollectedVelvetPersons);
        SteamStats.Instance.GetStat("NumSuccessPartiesInRow", out NumSuccessPartiesInRow);
        SteamStats.Instance.GetStat("NumReachLevel", out NumReachLevel);
        SteamStats.Instance.GetStat("NumLikesForParty", out NumLikesForParty);
        SteamStats.Instance.GetStat("NumMarenaEyeCounter", out NumMarenaEyeCounter);

        SteamStats.Instance.GetStat("NumMeredithSuccess", out NumMeredithSuccess);
        SteamStats.Instance.GetStat("NumArcusSuccess", out NumArcusSuccess);
        SteamStats.Instance.GetStat("NumMarenaSuccess", out NumMarenaSuccess);
        SteamStats.Instance.GetStat("NumSethSuccess", out NumSethSuccess);
        SteamStats.Instance.GetStat("NumPrisSuccess", out NumPrisSuccess);
        SteamStats.Instance.GetStat("NumMarenaSethSuccess", out NumMarenaSethSuccess);
        SteamStats.Instance.GetStat("NumGigasethSuccess", out NumGigasethSuccess);

        SteamStats.Instance.GetStat("NumSethFinal", out NumSethFinal);
        SteamStats.Instance.GetStat("NumMarenaFinal", out NumMarenaFinal);
        SteamStats.Instance.GetStat("NumKeyfFailed", out NumKeyfFailed);
        SteamStats.Instance.GetStat("NumMeredithSuccess", out NumMeredithSuccess);
        SteamStats.Instance.GetStat("NumQuintenFailed", out NumQuintenFailed);
        SteamStats.Instance.GetStat("NumTylerSuccess", out NumTylerSuccess);
        SteamStats.Instance.GetStat("NumRosesSuccess", out NumRosesSuccess);
        SteamStats.Instance.GetStat("NumTopDisapoint", out NumTopDisapoint);
        SteamStats.Instance.GetStat("NumTopCost", out NumTopCost);
        SteamStats.Instance.GetStat("NumTopProfit", out NumTopProfit);
        SteamStats.Instance.GetStat("NumTopLike", out NumTopLike);
        // The values read above are read again in OnUserStatsReceivedMain once a matching reply
        // arrives.
        m_bStatsValid = SteamStats.Instance.RequestCurrentStats();
	}
    /// <summary>
    /// Pushes achievements that the player has completed locally but that Steam does not report as
    /// set. Nothing is ever cleared here.
    /// </summary>
    public override void SynchronizeAchievements()
    {
        foreach (var Ach in m_Achievements)
        {
            bool playerHasAchievement = Ach.completed;

            bool gameHasAchievement = false;

            // The id's string form is the API key, the same key that every other achievement call
            // in this class uses.
            SteamStats.Instance.GetAchievement(Ach.id.ToString(), out gameHasAchievement);

            //If player has achievement, but steam doesn't
            if (playerHasAchievement && gameHasAchievement == false)
            {
                SteamStats.Instance.SetAchievement(Ach.id.ToString());
            }
        }
    }
    /// <summary>
    /// Runs the base update every time. Only on the first call after StatsEnable does it also start
    /// the stats request.
    /// </summary>
    public override void StatsUpdate()
    {
        base.StatsUpdate();

        if (!m_bRequestedStats)
        {
            // The flag is set before the request, so the request runs once even if it fails. Only
            // StatsEnable sets the flag back to false.
            m_bRequestedStats = true;
            RequestCurrentStats();
        }
        
        if (!m_bStatsValid)
            return;
    }
	
	public override void ClearAchievements()
    {
        // Local state is cleared through the base class first, and then each achievement is
        // cleared on Steam.
        base.ClearAchievements();

        foreach (var achievement in m_Achievements)
        {
            // Clears by the achievement API key taken from the id, as SetAchievement does.
            SteamStats.Instance.ClearAchievement(achievement.id.ToString());
        }
    }
	
	//-----------------------------------------------------------------------------
	// Purpose: Update the data to Steam
	//-----------------------------------------------------------------------------
	public override void StoreStats()
	{
		// m_bStoreStats works as a pending-write flag: nothing is sent unless something set it,
		// such as OnUserStatsReceivedMain when the completed count rises.
		if (m_bStoreStats)
		{
            // Store stats
            SteamStats.Instance.SetStat("NumGreenPartyFinished", NumGreenPartyFinished);
            SteamStats.Instance.SetStat("NumBluePartyFinished", NumBluePartyFinished);
            SteamStats.Instance.SetStat("NumYellowPartyFinished", NumYellowPartyFinished);
            SteamStats.Instance.SetStat("NumRedPartyFinished", NumRedPartyFinished);
            SteamStats.Instance.SetStat("NumVelvetPartyFinished", NumVelvetPartyFinished);
            SteamStats.Instance.SetStat("NumCollectedThemes", NumCollectedThemes);
            SteamStats.Instance.SetStat("NumCollectedIGreenPersons", NumCollectedGreenPersons);
            SteamStats.Instance.SetStat("NumCollectedIBluePersons", NumCollectedBluePersons);
            SteamStats.Instance.SetStat("NumCollectedIYellowPersons", NumCollectedYellowPersons);
            SteamStats.Instance.SetStat("NumCollectedIRedPersons", NumCollectedRedPersons);
            SteamStats.Instance.SetStat("NumCollectedIVelvetPersons", NumCollectedVelvetPersons);
            SteamStats.Instance.SetStat("NumSuccessPartiesInRow", NumSuccessPartiesInRow);
            SteamStats.Instance.SetStat("NumReachLevel", NumReachLevel);
            SteamStats.Instance.SetStat("NumLikesForParty", NumLikesForParty);
            SteamStats.Instance.SetStat("NumMarenaEyeCounter", NumMarenaEyeCounter);

            SteamStats.Instance.SetStat("NumMeredithSuccess", NumMeredithSuccess);
            SteamStats.Instance.SetStat("NumArcusSuccess", NumArcusSuccess);
            SteamStats.Instance.SetStat("NumMarenaSuccess", NumMarenaSuccess);
            SteamStats.Instance.SetStat("NumSethSuccess", NumSethSuccess);
            SteamStats.Instance.SetStat("NumPrisSuccess", NumPrisSuccess);
            SteamStats.Instance.SetStat("NumMarenaSethSuccess", NumMarenaSethSuccess);
            SteamStats.Instance.SetStat("NumGigasethSuccess", NumGigasethSuccess);

            SteamStats.Instance.SetStat("NumSethFinal", NumSethFinal);
            SteamStats.Instance.SetStat("NumMarenaFinal", NumMarenaFinal);
            SteamStats.Instance.SetStat("NumKeyfFailed", NumKeyfFailed);
            SteamStats.Instance.SetStat("NumMeredithSuccess", NumMeredithSuccess);
            SteamStats.Instance.SetStat("NumQuintenFailed", NumQuintenFailed);
            SteamStats.Instance.SetStat("NumTylerSuccess", NumTylerSuccess);
            SteamStats.Instance.SetStat("NumRosesSuccess", NumRosesSuccess);
            SteamStats.Instance.SetStat("NumTopDisapoint", NumTopDisapoint);
            SteamStats.Instance.SetStat("NumTopCost", NumTopCost);
            SteamStats.Instance.SetStat("NumTopProfit", NumTopProfit);
            SteamStats.Instance.SetStat("NumTopLike", NumTopLike);
            // If storing fails, ret is false and the flag stays true, so the next StoreStats call
            // writes and stores every stat again. On success the flag clears.
            bool ret = SteamStats.Instance.StoreStats();
			m_bStoreStats = !ret;
		}
	}
	
	//-----------------------------------------------------------------------------
	// Purpose: set achievement
	//-----------------------------------------------------------------------------
	public override void UnlockAchievement (Achievement_t achievement)
	{
        // Steam is told first, and then the base class records the unlock locally.
        SteamStats.Instance.SetAchievement(achievement.id.ToString());

		base.UnlockAchievement (achievement);
	}
	
	public void OnUserStatsReceived(UserStatsReceived_t pCallback)
	{
		// Replies for another game, with a non-OK result, or for a different user are ignored.
		if ((ulong)m_GameID != pCallback.m_nGameID || EResult.k_EResultOK != pCallback.m_eResult
			|| pCallback.m_steamIDUser != SteamUser.GetSteamID())
			return;
		OnUserStatsReceivedMain ();
	}

	/// <summary>
	/// Rebuilds the local view from Steam's answer: completion flags, display names and
	/// descriptions, a completed count, and every stat field.
	/// </summary>
	public override void OnUserStatsReceivedMain()
	{
		Debug.Log ("OnUserStatsReceivedMain");

        // load achievements
        totalAchievements = 0;
        // totalAchievements counts only achievements whose read succeeded and that are completed.
        // For example, with three achievements, two of them set on Steam and one read failing, it
        // ends at 2 or less.
        foreach (var ach in m_Achievements)
        {
            // Steam's flag is written straight into each achievement's completed field. The name
            // and description are refreshed only when the read succeeds.
            bool ret = SteamStats.Instance.GetAchievement(ach.id.ToString(), out ach.completed);
            if (ret)
            {
                ach.name = SteamStats.Instance.GetAchievementDisplayAttribute(ach.id.ToString(), "name");
                ach.description = SteamStats.Instance.GetAchievementDisplayAttribute(ach.id.ToString(), "desc");

                if (ach.completed)
                    totalAchievements += 1;
            }
        }
        Debug.Log("GetStats");

        // Load stats
        SteamStats.Instance.GetStat("NumGreenPartyFinished", out NumGreenPartyFinished);
        SteamStats.Instance.GetStat("NumBluePartyFinished", out NumBluePartyFinished);
        SteamStats.Instance.GetStat("NumYellowPartyFinished", out NumYellowPartyFinished);
        SteamStats.Instance.GetStat("NumRedPartyFinished", out NumRedPartyFinished);
        SteamStats.Instance.GetStat("NumVelvetPartyFinished", out NumVelvetPartyFinished);
        SteamStats.Instance.GetStat("NumCollectedThemes", out NumCollectedThemes);
        SteamStats.Instance.GetStat("NumCollectedIGreenPersons", out NumCollectedGreenPersons);
        SteamStats.Instance.GetStat("NumCollectedIBluePersons", out NumCollectedBluePersons);
        SteamStats.Instance.GetStat("NumCollectedIYellowPersons", out NumCollectedYellowPersons);
        SteamStats.Instance.GetStat("NumCollectedIRedPersons", out NumCollectedRedPersons);
        SteamStats.Instance.GetStat("NumCollectedIVelvetPersons", out NumCollectedVelvetPersons);
        SteamStats.Instance.GetStat("NumSuccessPartiesInRow", out NumSuccessPartiesInRow);
        SteamStats.Instance.GetStat("NumReachLevel", out NumReachLevel);
        SteamStats.Instance.GetStat("NumLikesForParty", out NumLikesForParty);
        SteamStats.Instance.GetStat("NumMarenaEyeCounter", out NumMarenaEyeCounter);

        SteamStats.Instance.GetStat("NumMeredithSuccess", out NumMeredithSuccess);
        SteamStats.Instance.GetStat("NumArcusSuccess", out NumArcusSuccess);
        SteamStats.Instance.GetStat("NumMarenaSuccess", out NumMarenaSuccess);
        SteamStats.Instance.GetStat("NumSethSuccess", out NumSethSuccess);
        SteamStats.Instance.GetStat("NumPrisSuccess", out NumPrisSuccess);
        SteamStats.Instance.GetStat("NumMarenaSethSuccess", out NumMarenaSethSuccess);
        SteamStats.Instance.GetStat("NumGigasethSuccess", out NumGigasethSuccess);
        SteamStats.Instance.GetStat("NumSethFinal", out NumSethFinal);
        SteamStats.Instance.GetStat("NumMarenaFinal", out NumMarenaFinal);
        SteamStats.Instance.GetStat("NumKeyfFailed", out NumKeyfFailed);
        SteamStats.Instance.GetStat("NumMeredithSuccess", out NumMeredithSuccess);
        SteamStats.Instance.GetStat("NumQuintenFailed", out NumQuintenFailed);
        SteamStats.Instance.GetStat("NumTylerSuccess", out NumTylerSuccess);
        SteamStats.Instance.GetStat("NumRosesSuccess", out NumRosesSuccess);
        SteamStats.Instance.GetStat("NumTopDisapoint", out NumTopDisapoint);
        SteamStats.Instance.GetStat("NumTopCost", out NumTopCost);
        SteamStats.Instance.GetStat("NumTopProfit", out NumTopProfit);
        SteamStats.Instance.GetStat("NumTopLike", out NumTopLike);
        // totalCompleteAllAchievements can only rise here. For example, a stored value of 1 with 2
        // now completed sets it to 2 and marks the stats for the next StoreStats call.
        if (totalCompleteAllAchievements < totalAchievements)
		{
			totalCompleteAllAchievements = totalAchievements;
			m_bStoreStats = true;
		}
	}
	
	/// <summary>
	/// Handles the result of a store request for this game. A success needs no action.
	/// </summary>
	private void OnUserStatsStored(UserStatsStored_t pCallback)
	{
        if ((ulong)m_GameID == pCallback.m_nGameID)
        {
            if (EResult.k_EResultOK == pCallback.m_eResult)
            {
                return;
            }
            else if (EResult.k_EResultInvalidParam == pCallback.m_eResult)
            {
                // InvalidParam is answered by building a successful received reply for this game
                // and user. That reply passes the filter in OnUserStatsReceived and reloads every
                // value from Steam.
                UserStatsReceived_t userStatsReceived = new UserStatsReceived_t();

                userStatsReceived.m_eResult = EResult.k_EResultOK;
                userStatsReceived.m_nGameID = (ulong)m_GameID;
                userStatsReceived.m_steamIDUser = SteamUser.GetSteamID();
                OnUserStatsReceived(userStatsReceived);
            }
        }
    }
	
	/// <summary>
	/// Only logs store notices for this game's achievements.
	/// </summary>
	private void OnAchievementStored( UserAchievementStored_t pCallback)
    {
		if ( (ulong)m_GameID == pCallback.m_nGameID ) 
		{
			// A maximum progress of 0 marks a full unlock. Any other value is logged as a progress
			// notice in the form current,max.
			if ( 0 == pCallback.m_nMaxProgress )
			{
				Debug.Log( "Achievement '" + pCallback.m_rgchAchievementName + "' unlocked!" );
			}
			else
			{
				Debug.Log( "Achievement '" + pCallback.m_rgchAchievementName + "' progress callback, (" + pCallback.m_nCurProgress + "," + pCallback.m_nMaxProgress + ")" );
			}
		}
	}

    /// <summary>
    /// Registrations made in StatsEnable. They stay null if Steam was not initialized.
    /// </summary>
    protected Callback<UserStatsReceived_t> m_UserStatsReceived;
    protected Callback<UserStatsStored_t> m_UserStatsStored;
    protected Callback<UserAchievementStored_t> m_UserAchievementStored;
	/// <summary>
	/// Set only in StatsEnable after the Steam check. Every callback handler compares incoming game
	/// ids against it.
	/// </summary>
	private CGameID m_GameID;
}
}

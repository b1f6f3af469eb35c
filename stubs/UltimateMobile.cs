// Plain stand-ins for Ultimate Mobile's game-service and ad managers: they reach no network and print each call.
using System;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public class UM_GameServiceManager {
	public static UM_GameServiceManager instance = new UM_GameServiceManager ();
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;
	public UM_ConnectionState ConnectionSate;

	// Signs the player in at once.
	public void Connect () {
		Console.WriteLine ("game services: connect");
		ConnectionSate = UM_ConnectionState.CONNECTED;
		if (OnPlayerConnected != null) {
			OnPlayerConnected ();
		}
	}

	public void ShowLeaderBoardsUI () {
		Console.WriteLine ("game services: leaderboards shown");
	}

	public void ShowAchievementsUI () {
		Console.WriteLine ("game services: achievements shown");
	}

	/// <summary>
	/// Only prints; no score reaches a leaderboard, unlike the real manager, which sends it to the
	/// platform's game service.
	/// </summary>
	public void SubmitScore (string leaderboardId, int score) {
		Console.WriteLine ("game services: score " + score + " submitted to " + leaderboardId);
	}

	public void UnlockAchievement (string achievementId) {
		Console.WriteLine ("game services: " + achievementId + " unlocked");
	}
}

public class UM_AdManager {
	public static UM_AdManager instance = new UM_AdManager ();

	public void Init () {
		Console.WriteLine ("ads: init");
	}

	public void CreateAdBanner (TextAnchor anchor) {
		Console.WriteLine ("ads: banner at " + anchor);
	}

	public void StartInterstitialAd () {
		Console.WriteLine ("ads: interstitial");
	}
}

/*
 * Runs a one-tap game in which the player's object spins idly on the menu, then during play flips
 * 180 degrees per tap while balls fly in from the top or bottom screen edge. KoyuMaviCollider
 * calls GenerateBall, WinPoint and Lost by SendMessage, so those names must stay as they are.
 * Score, ball speed, tap counter and target rotation are shared fields that WinPoint raises and
 * Lost resets. Awake must assign the EncryptedPlayerPrefs keys before Start and Update read the
 * stored sound flag.
 */
using UnityEngine;
using System;

public class GameController : MonoBehaviour {

	private int puan;
	public Camera camera;
	
	public UILabel scoreTxt;
	public UILabel finishScoreTxt;
	public UILabel finishHighScoreTxt;

	public GameObject playButton;
	public GameObject soundButton;
	public GameObject statsButton;
	public GameObject ustBant;
	public GameObject logo;
	public GameObject ustBar;
	public GameObject playScore;
	public GameObject finishScore;
	public GameObject finishHighScore;
	public GameObject reStart;
	public GameObject leadButton;
	private int counter;
	private float timestamp;
	private bool isPlay;
	public float speed = 300; // rotation speed
	private Quaternion qTo = Quaternion.identity;
	public AudioClip point;
	public AudioClip dead;
	
	Quaternion qForward = Quaternion.identity;
	Quaternion qBack = Quaternion.Euler (0f, 0f, 180f);
	
	string twoBallScore = "leaderboard_twoballscore";
	string ac10 = "achievement_you_won_10";
	string ac50 = "achievement_you_won_50";
	string ac100 = "achievement_you_won_100";
	string ac200 = "achievement_you_won_200";
	string ac300 = "achievement_you_won_300";



	/// <summary>
	/// Lost increments this before testing it, so an interstitial shows on the 1st, 3rd, 5th loss
	/// (say 2, 4, 6).
	/// </summary>
	private int say = 1;
	/// <summary>
	/// Ball speed for newly spawned balls; WinPoint raises it and Lost restores 4.5.
	/// </summary>
	private float hiz = 4.5f;

	void Awake () {
		
	
		
		// Keys are set in Awake because Start and Update read encrypted prefs, and Awake runs
		// before both.
		EncryptedPlayerPrefs.keys = new string[3];
		EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
		EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
		EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
		
		// All five buttons share one handler, which branches on the GameObject name.
		UIEventListener.Get(playButton).onClick = AnswerButtonClick;
		
		UIEventListener.Get(statsButton).onClick = AnswerButtonClick;
		
		UIEventListener.Get(soundButton).onClick = AnswerButtonClick;
		
		UIEventListener.Get(reStart).onClick = AnswerButtonClick;
		
		UIEventListener.Get(leadButton).onClick = AnswerButtonClick;


		UM_GameServiceManager.instance.Connect ();
		UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
		UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;
		// Covers a connection that already exists when the handlers are attached.
		if(UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) { 
			OnPlayerConnected(); 
		}

		UM_AdManager.instance.Init();
		UM_AdManager.instance.CreateAdBanner(TextAnchor.LowerCenter);

	
		soundButton.SetActive (true);
		statsButton.SetActive (true);
		leadButton.SetActive (true);
		playButton.SetActive (true);
		ustBant.SetActive (true);
		logo.SetActive (true);
		reStart.SetActive (false);
		finishScore.SetActive (false);
		finishHighScore.SetActive (false);
		ustBar.SetActive (false);
		playScore.SetActive (false);
	}

	/// <summary>
	/// Buton Click 
	/// </summary>
	/// <param name="button">Button.</param>
	void AnswerButtonClick (GameObject button) {
		// Matching is by object name, so renaming a button in the scene silently disables its
		// branch.
		if (button.name == "playButton") {
			isPlay = true;
			GenerateBall ();
			StartHelper ();
		}
		else if (button.name == "soundButton") {
			sound ();
		}
		else if (button.name == "statsButton") {
			
			if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				
				UM_GameServiceManager.instance.ShowLeaderBoardsUI (); 
				
			}else {
				
				UM_GameServiceManager.instance.Connect();
				
			}
		}
		else if (button.name == "leadButton") {
			if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
				
				UM_GameServiceManager.instance.ShowAchievementsUI(); 
				
			}else {
				
				UM_GameServiceManager.instance.Connect();
				
			}
		}
		else if (button.name == "reStart") {
			// Returns to the menu layout only; play starts again through playButton.
			soundButton.SetActive (true);
			statsButton.SetActive (true);
			leadButton.SetActive (true);
			playButton.SetActive (true);
			ustBant.SetActive (true);
			logo.SetActive (true);
			reStart.SetActive (false);
			finishScore.SetActive (false);
			finishHighScore.SetActive (false);
			ustBar.SetActive (false);
			playScore.SetActive (false);
		}
	}

	// Use this for initialization
	void Start () {
		isPlay = false;
		timestamp = Time.time;
		if (!EncryptedPlayerPrefs.HasKey ("sound")) {
			EncryptedPlayerPrefs.SetInt ("sound", 1);	
		} else {
			// The value read here is discarded; Update reads the flag each frame.
			EncryptedPlayerPrefs.GetInt ("sound");
		}
	}

	void Update () {
		if (EncryptedPlayerPrefs.GetInt ("sound") == 0) {
			soundButton.GetComponent<UISprite> ().alpha = 0.25f;
		} else {
			soundButton.GetComponent<UISprite> ().alpha = 1;
		}
		if (isPlay) {
			if (Input.GetMouseButtonDown (0)) {
				// Even counts aim at qBack and odd counts at qForward, so taps alternate; Lost
				// resets counter to 0 and qTo to qForward so the next game's first tap flips to
				// qBack.
				if (counter % 2 == 0) {
					qTo = qBack;
				} else {
					qTo = qForward;
				}
				counter++;
			}
		
			// Turns at most speed degrees per second, so with 300 a full 180-degree flip takes 0.6
			// s.
			transform.rotation = Quaternion.RotateTowards (transform.rotation, qTo, Time.deltaTime * speed);	
		} else {
			// One turn per 5 seconds from timestamp, for example 2.5 s later gives 180 degrees;
			// after Lost the rotation jumps to this idle angle.
			float angle = (Time.time - timestamp) / 5f * 360f;
			transform.rotation = Quaternion.AngleAxis (angle, Vector3.forward);
		}
	}
	

	void GenerateBall () {

		float offsetY = camera.orthographicSize;
		// A value above 1.5 (about half the time) moves the spawn from the top edge
		// (+orthographicSize) to the bottom edge.
		float deger = UnityEngine.Random.Range (1f, 2f);
		string edge = "ust";
		if (deger > 1.5) {	
			offsetY = -1f * offsetY;
			edge = "alt";
		}



		string topcik = "KoyuMaviTop";

		float degerRenk = UnityEngine.Random.Range (1f, 2f);
		// The prefab is loaded by this name from a Resources folder; KoyuMaviCollider compares the
		// tag, so the dark prefab's tag must equal its name.
		if (degerRenk > 1.5) {
			topcik = "AcikMaviTop";
		}

		GameObject ballPrefab = Resources.Load (topcik) as GameObject; 
		GameObject clone = Instantiate (ballPrefab, new Vector3 (0, offsetY, 0), transform.rotation) as GameObject;
		// Balls from the top move down and balls from the bottom move up, both toward the centre.
		if (edge == "ust") {
			clone.rigidbody2D.velocity = (Vector3.down * hiz);
		} else {
			clone.rigidbody2D.velocity = (Vector3.up * hiz);
		}
	}

	public void StartHelper () {
		soundButton.SetActive (false);
		statsButton.SetActive (false);
		leadButton.SetActive (false);
		playButton.SetActive (false);
		ustBant.SetActive (false);
		logo.SetActive (false);
		reStart.SetActive (false);
		finishScore.SetActive (false);
		finishHighScore.SetActive (false);
		ustBar.SetActive (true);
		playScore.SetActive (true);
	}

	public void Lost () {
		if (EncryptedPlayerPrefs.GetInt ("sound") == 1) {
			audio.PlayOneShot (dead);
		}

		say = say + 1;

		if (say % 2 == 0) {
			UM_AdManager.instance.StartInterstitialAd ();
		}

		// On the very first loss the score is only stored; submission and achievements need a
		// later run beating the stored best while connected.
		if (!EncryptedPlayerPrefs.HasKey ("puanH")) {
			EncryptedPlayerPrefs.SetInt ("puanH", puan);

		} else {
			if (EncryptedPlayerPrefs.GetInt ("puanH") < puan) {

				EncryptedPlayerPrefs.SetInt ("puanH", puan);
				if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {

					UM_GameServiceManager.instance.SubmitScore(twoBallScore, EncryptedPlayerPrefs.GetInt ("puanH"));

					// Only the highest matching tier unlocks, for example a best of 120 unlocks
					// ac100 alone.
					if (EncryptedPlayerPrefs.GetInt ("puanH") > 299) {

						UM_GameServiceManager.instance.UnlockAchievement (ac300);
						
					} else if (EncryptedPlayerPrefs.GetInt ("puanH") > 199) {
						
						UM_GameServiceManager.instance.UnlockAchievement (ac200);
						
					} else if (EncryptedPlayerPrefs.GetInt ("puanH") > 99) {
						
						UM_GameServiceManager.instance.UnlockAchievement (ac100);
						
					} else if (EncryptedPlayerPrefs.GetInt ("puanH") > 49) {
						
						UM_GameServiceManager.instance.UnlockAchievement (ac50);
						
					} else if (EncryptedPlayerPrefs.GetInt ("puanH") > 9) {
						
						UM_GameServiceManager.instance.UnlockAchievement (ac10);
						
					}



				}
				
			}
		}
		
		finishHighScoreTxt.text = "" + EncryptedPlayerPrefs.GetInt ("puanH");
		finishScoreTxt.text = puan.ToString ();
		isPlay = false;
		playScore.SetActive (false);
		scoreTxt.text = "0";
		ustBant.SetActive (true);
		logo.SetActive (true);
		ustBar.SetActive (false);
		reStart.SetActive (true);
		finishScore.SetActive (true);
		finishHighScore.SetActive (true);
		// Reset after the labels above have shown this run's score.
		puan = 0;
		hiz = 4.5f;
		counter = 0;
		qTo = qForward;
		
	}
	
	void WinPoint () {
		if (EncryptedPlayerPrefs.GetInt ("sound") == 1) {
			audio.PlayOneShot (point);
		}

		puan ++;
		// Every fifth point adds 0.2, so 10 points give 4.9; the collider spawns the next ball
		// before calling WinPoint, so the new speed applies from the following ball.
		if (puan % 5 == 0) {
			hiz = hiz + 0.2f;
		}
		scoreTxt.text = puan.ToString ();
		
	}

	/// <summary>
	/// Toggles the stored flag between 1 and 0; Lost and WinPoint play sounds only when it is 1.
	/// </summary>
	void sound () {
		if (EncryptedPlayerPrefs.GetInt ("sound") == 1) {
			EncryptedPlayerPrefs.SetInt ("sound", 0);
			soundButton.GetComponent<UISprite> ().alpha = 0.25f;
		} else {
			EncryptedPlayerPrefs.SetInt ("sound", 1);
			soundButton.GetComponent<UISprite> ().alpha = 1;
		}
		
		
	}

	private void OnPlayerConnected() {
	}
	
	private void OnPlayerDisconnected() {
	}

}

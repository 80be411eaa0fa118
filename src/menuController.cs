/*
 * Runs the game's screen flow through the static STATE string, which both this script and moveBird
 * read and write: MAIN_MENU, GAME, GAME_PAUSED and GAME_OVER. Update freezes time outside GAME and
 * handles the back and menu keys. OnGUI draws each screen in a 480x800 virtual layout and changes
 * state on button presses, while IncDiff raises difficulty during play. It also keeps the
 * crushed-bird total in PlayerPrefs, reports achievements and leaderboard scores through Play
 * Games, and shows a banner plus an interstitial after every third quit, restart or return to the
 * menu.
 */
using UnityEngine;
using GooglePlayGames;
using System;
using GoogleMobileAds.Api;

public class menuController : MonoBehaviour {
	/// <summary>
	/// moveBird sets GAME_OVER from outside, and every branch here compares the value with Equals
	/// against exact literals, so a misspelt value matches no screen and OnGUI draws nothing.
	/// </summary>
	public static string STATE = "MAIN_MENU";
	
	private float rx;
	private float ry;
	public Texture darkScreen;
	/// <summary>
	/// Each pipe hit adds one, and it goes back to 0 only on Try Again or Main Menu.
	/// </summary>
	public static long SCORE;
	/// <summary>
	/// Starts at 0.5 and grows by 0.25 every ten seconds in GAME, so it is 1.25 after 30 seconds of
	/// play; moveBird reads it when a bird spawns to cap that bird's forward speed.
	/// </summary>
	public static float difficulty = 0.5f;

	public GUIStyle scoreStyle;
	public GUIStyle scoreStyleWhite;

	/// <summary>
	/// All GUI rects are written in this virtual size, and OnGUI scales it to the real screen.
	/// </summary>
	private float virtual_width = 480;
	private float virtual_height = 800;

	private float difficultyShow;

	//admob=============
	private BannerView bannerView;
	private InterstitialAd interstitial;
	private AdRequest interstitialRequest;

	/// <summary>
	/// Counts quits, restarts and returns to the menu; on the third, the interstitial is shown if
	/// it has loaded, and the counter resets to 0 whether or not an ad appeared.
	/// </summary>
	public static int adCounter;

	/// <summary>
	/// Being static, this survives the scene reload, so the Start that runs after LoadLevel skips
	/// authentication.
	/// </summary>
	public static bool signedIn;

	public static int birdsCrushed;

	void Start()
	{
		// GetInt gives 0 when the key was never saved, and the saved total carries over between
		// sessions and reloads.
		birdsCrushed = PlayerPrefs.GetInt("totalBirdsCrushed");

		PlayGamesPlatform.Activate ();
		if(!signedIn)
			Social.Active.localUser.Authenticate((bool success) => {
				signedIn = true;
			});

		InvokeRepeating ("IncDiff", 10f, 10f);

		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView("ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID", AdSize.SmartBanner, AdPosition.Bottom);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		
		// Load the banner with the request.
		bannerView.LoadAd(request);
		
		interstitial = new InterstitialAd("ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID");
		// Create an empty ad request.
		interstitialRequest = new AdRequest.Builder().Build();
		interstitial.LoadAd(interstitialRequest);
		
	}

	// A reload destroys this object and Start makes new ads, so the old ones are released here.
	void OnDestroy()
	{
		bannerView.Destroy();
		interstitial.Destroy();
	}

	public static void incBirdsCrushed()
	{
		birdsCrushed++;
	}
	
	void IncDiff () {
		if (STATE.Equals("GAME")){
			difficulty += 0.25f;
		}
	}

	void OnApplicationFocus( bool hasFocus ) {
		if ( hasFocus && STATE.Equals("GAME") )
			STATE = "GAME_PAUSED";
	}

	void Update()
	{
		// A time scale of 0 stops FixedUpdate, so birds do not move while any menu screen is up.
		if(!STATE.Equals("GAME"))
			Time.timeScale = 0;
		else
			Time.timeScale = 1;

		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.Menu))// keyboard controller for pausing and quitting
		{
			if(STATE.Equals("GAME"))
				STATE = "GAME_PAUSED";
			else if(STATE.Equals("MAIN_MENU"))
			{
				adCounter++;
				if (adCounter >= 3){
					
					if (interstitial.IsLoaded()) {
						interstitial.Show();
					}
					adCounter = 0;
				}

				Application.Quit();
			}
		}
		//achievements for birds crushed
		if(birdsCrushed == 1)
		{
			// At each threshold, the reached achievement is reported at 100% and the next one at
			// 0%; these reports repeat every frame while the count stays at that value.
			Social.ReportProgress("ACHIEVEMENT_CRUSH_1", 100.0f, (bool success) =>
			                      {
				
			});
			
			Social.ReportProgress("ACHIEVEMENT_CRUSH_10", 0.0f, (bool success) =>
			                      {
				
			});
		}
		if(birdsCrushed == 10)
		{
			Social.ReportProgress("ACHIEVEMENT_CRUSH_10", 100.0f, (bool success) =>
			                      {
				
			});
			Social.ReportProgress("ACHIEVEMENT_CRUSH_100", 0.0f, (bool success) =>
			                      {
				
			});
		}
		if(birdsCrushed == 100)
		{
			Social.ReportProgress("ACHIEVEMENT_CRUSH_100", 100.0f, (bool success) =>
			                      {
				
			});
			Social.ReportProgress("ACHIEVEMENT_CRUSH_1000", 0.0f, (bool success) =>
			                      {
				
			});
		}
		if(birdsCrushed == 1000)
		{
			Social.ReportProgress("ACHIEVEMENT_CRUSH_1000", 100.0f, (bool success) =>
			                      {
				
			});
			Social.ReportProgress("ACHIEVEMENT_CRUSH_10000", 0.0f, (bool success) =>
			                      {
				
			});
		}
		if(birdsCrushed == 10000)
		{
			Social.ReportProgress("ACHIEVEMENT_CRUSH_10000", 100.0f, (bool success) =>
			                      {
				
			});
			Social.ReportProgress("ACHIEVEMENT_CRUSH_100000", 0.0f, (bool success) =>
			                      {
				
			});
		}
		if(birdsCrushed == 100000)
		{
			Social.ReportProgress("ACHIEVEMENT_CRUSH_100000", 100.0f, (bool success) =>
			                      {
				
			});
		}
	}
	
	void OnGUI()
	{
		rx = Screen.width / virtual_width;
		ry = Screen.height / virtual_height;
		// For example, a 1080x1920 screen gives rx 2.25 and ry 2.4, so the Play button at (65,
		// 350) lands at about (146, 840) in pixels.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (rx, ry, 1));
		if(STATE.Equals("MAIN_MENU"))
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkScreen);
			
			GUI.Label(new Rect(20, 0, 350, 200), "<size=128><color=white>Crush</color></size>");
			
			GUI.Label(new Rect(90, 100, 350, 200), "<size=128><color=white>The</color></size>");
			
			GUI.Label(new Rect(160, 200, 350, 200), "<size=128><color=white>Bird!</color></size>");

			GUI.Label(new Rect(10, 650, 600, 200), "Birds Crushed: " + PlayerPrefs.GetInt("totalBirdsCrushed"), scoreStyleWhite);
			
			if(GUI.Button(new Rect(65, 350, 350, 80), @"<size=32>Play</size>"))
			{
				STATE = "GAME";
			}
			if(GUI.Button(new Rect(65, 450, 350, 80), @"<size=32>Scores</size>"))
			{
				PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
			}
			if(GUI.Button(new Rect(65, 550, 350, 80), @"<size=32>Achievements</size>"))
			{
				Social.ShowAchievementsUI();
			}
		}
		else if(STATE.Equals("GAME_OVER"))
		{
			// OnGUI runs at least once per frame, so the score report and the save repeat for as
			// long as the state stays GAME_OVER.
			Social.ReportScore(SCORE, "LEADERBOARD_ID", (bool success) =>
			                      {
				
			});
			PlayerPrefs.SetInt("totalBirdsCrushed", birdsCrushed);
			PlayerPrefs.Save();

			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkScreen);

			GUI.Label(new Rect(65, 200, 350, 200), "<size=64><color=white>Game Over!</color></size>");

			GUI.Label(new Rect(10, 10, 500, 200), "Score: "+SCORE, scoreStyleWhite);
			GUI.Label(new Rect(10, 50, 500, 200), "Difficulty: "+ difficulty, scoreStyleWhite);

			if(GUI.Button(new Rect(65, 300, 350, 80), @"<size=32>Try Again</size>"))
			{
				//admob=========================
				adCounter++;

				if (adCounter >= 3){
					
					if (interstitial.IsLoaded()) {
						interstitial.Show();
					}
					adCounter = 0;
				}
				// The static values set next survive the reload and are what the new scene starts
				// with.
				Application.LoadLevel("main");
				STATE = "GAME";
				SCORE = 0;
				difficulty = 0.5f;
			}
			if(GUI.Button(new Rect(65, 400, 350, 80), @"<size=32>Main Menu</size>"))
			{
				//admob=========================
				adCounter++;

				if (adCounter >= 3){
					
					if (interstitial.IsLoaded()) {
						interstitial.Show();
					}
					adCounter = 0;
				}
				Application.LoadLevel("main");
				STATE = "MAIN_MENU";
				SCORE = 0;
				difficulty = 0.5f;
			}
		}
		else if(STATE.Equals("GAME_PAUSED"))
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkScreen);
			
			GUI.Label(new Rect(35, 200, 500, 200), "<size=64><color=white>Game Paused</color></size>");
			
			GUI.Label(new Rect(10, 10, 500, 200), "Score: "+SCORE, scoreStyleWhite);
			GUI.Label(new Rect(10, 50, 500, 200), "Difficulty: "+ difficulty, scoreStyleWhite);
			
			if(GUI.Button(new Rect(65, 300, 350, 80), @"<size=32>Resume</size>"))
			{
				STATE = "GAME";
			}
			if(GUI.Button(new Rect(65, 400, 350, 80), @"<size=32>Main Menu</size>"))
			{
				//admob=========================
				adCounter++;

				if (adCounter >= 3){
					
					if (interstitial.IsLoaded()) {
						interstitial.Show();
					}
					adCounter = 0;
				}

				// The total is saved before reloading because the new Start reads it back from
				// PlayerPrefs; without this, the crushes of this run would be lost.
				PlayerPrefs.SetInt("totalBirdsCrushed", birdsCrushed);
				PlayerPrefs.Save();
				Application.LoadLevel("main");
				STATE = "MAIN_MENU";
				SCORE = 0;
				difficulty = 0.5f;
			}
		}
		else if(STATE.Equals("GAME"))
		{
			
			GUI.Label(new Rect(10, 10, 500, 200), "Score: "+SCORE, scoreStyle);
			GUI.Label(new Rect(10, 50, 500, 200), "Difficulty: "+ difficulty, scoreStyle);
		}
	}
}

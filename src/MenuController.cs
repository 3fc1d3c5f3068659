/*
 * Runs a menu scene, driving its widgets from values kept in PlayerPrefs: points, rotation
 * sensitivity, a map toggle, unlocked level counts per stage, weapon unlocks and medic kits.
 * Missing keys are given defaults on load. An integer state, sceneCounter, records which panel is
 * in front, and both the Escape key and the back button dispatch on it. Each transition coroutine
 * plays tween components forward or in reverse, waits, then updates the state. Level buttons save
 * the chosen level and stage flags before callTheScene loads a gameplay scene asynchronously, and
 * store buttons spend points on unlocks. Several handlers parse the clicked button's name as an
 * integer, so those buttons must be named with digits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {
	public GameObject cameraUI;
	public GameObject settingsPanel;
	/// <summary>
	/// Panel state: 0 settings, 1 main menu, 2 levels panel, 3 handled by the back handlers as the
	/// missions view, 4 store. Transition coroutines assign it after their waits.
	/// </summary>
	private int sceneCounter=1;
	public bool moveSettingsPanelDown;
	public GameObject soundController;
	private int currentRegionClicked;
	/// <summary>
	/// Static, so other scripts can read it without a reference; this class sets it true in Start
	/// and false in OnDestroy.
	/// </summary>
	public static bool setSoundSprites;

	public GameObject levelsPanel;

	public GameObject quitPanel;
	public GameObject menuPanel;
	public GameObject storePanel;
	public GameObject loadingPanel;


	public GameObject logo;
	public GameObject playButton;
	public GameObject storeButton;
	public GameObject SettingsButton;
	public GameObject moreGamesButton;
	public GameObject rateusButton;
	public GameObject leaderBoardButton;
	public GameObject acheivmentsButton;

	public GameObject levelsButton;
	public GameObject levelsBG;
	public GameObject mainBarPanel;

	public GameObject map01LevelLocks;
	public GameObject map01LevelLabels;
	public GameObject map02LevelLocks;
	public GameObject map02LevelLabels;
	public GameObject map03LevelLocks;
	public GameObject map03LevelLabels;

	/// <summary>
	/// Indexed by level button number minus one, so a button named "1" opens element 0.
	/// </summary>
	public GameObject[] MissionsPanels;

	private int levelCounter;
	private string levelToLoad;
	public UISlider rotationSenstivitySlider;


	public GameObject map01On;
	public GameObject map01Off;
	/// <summary>
	/// Mirrors the saved MapOn value (1 on, 0 off) and is flipped by mapSettingMethod.
	/// </summary>
	private bool mapIsOn=true;

	/// <summary>
	/// callTheScene picks the scene from the first of these flags that is true, checked from 01 to
	/// 05; Start clears them and a level method sets one just before loading.
	/// </summary>
	private bool isFromStage01;
	private bool isFromStage02;
	private bool isFromStage03;
	private bool isFromStage04;
	private bool isFromStage05;

	public GameObject crossSettings;

	private int currentLevelClicked;
	/// <summary>
	/// One-based number of the missions panel opened last; starting at 1 makes the first back or
	/// switch act on element 0.
	/// </summary>
	private int currentActiveMissionsPanel=1;

	public GameObject[] weaponButtons;
	public GameObject[] weapon01Labels;
	public GameObject[] weapon02Labels;
	public GameObject[] weapon03Labels;
	public GameObject[] weapon04Labels;

	public UILabel pointsLabel;


	void Awake() {
		
		// Either branch leaves a Points key saved, so the store code reads a stored value from the
		// first run on.
		if (PlayerPrefs.HasKey ("Points")) {
			pointsLabel.text = PlayerPrefs.GetInt ("Points").ToString ();
			PlayerPrefs.SetInt ("Points", PlayerPrefs.GetInt ("Points"));

		} else {
			pointsLabel.text = "0";
			PlayerPrefs.SetInt ("Points",0);
		}

		// The slider works on a 0 to 1 scale while the stored sensitivity is ten times larger; a
		// first run stores 2, shown as slider value 0.2, and rotationSenstivitySliderMethod
		// multiplies by 10 on the way back.
		if(PlayerPrefs.HasKey("RotationSenstibity"))
		{
			rotationSenstivitySlider.value = PlayerPrefs.GetFloat("RotationSenstibity")/10f;
		}
		else
		{
			PlayerPrefs.SetFloat("RotationSenstibity",2f);
			rotationSenstivitySlider.value = PlayerPrefs.GetFloat("RotationSenstibity")/10f;
		}


		// When the menu is entered from gameplay, an AudioListener is added to the sound object
		// and the flag is cleared, so a later Awake adds one only if the flag is set again. An
		// object named SoundController must exist, or Find returns null and these calls throw.
		if (GameController.isFromGamePlay == true) {
			
			GameObject.Find ("SoundController").AddComponent <AudioListener>();
			GameController.isFromGamePlay = false;
		}
		GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforMenus();
	}

	void Start()
	{
        levelCounter = 0;
        sceneCounter = 1;
		moveSettingsPanelDown = true;
		currentRegionClicked = 0;
		currentLevelClicked = 0;
		setSoundSprites = true;
		currentActiveMissionsPanel = 1;
		isFromStage01 = false;
		isFromStage02 = false;
		isFromStage03 = false;
		isFromStage04 = false;
		isFromStage05 = false;

		// Each stage's unlocked count defaults to 1 so its first level is playable; this has to
		// run before lockLevelsMethod, which reads these keys.
		PlayerPrefs.SetInt("unloackedLevelsStage01",PlayerPrefs.HasKey ("unloackedLevelsStage01") ? PlayerPrefs.GetInt ("unloackedLevelsStage01") : 1);
		PlayerPrefs.SetInt("unloackedLevelsStage02",PlayerPrefs.HasKey("unloackedLevelsStage02")?PlayerPrefs.GetInt("unloackedLevelsStage02"):1);
		PlayerPrefs.SetInt("unloackedLevelsStage03",PlayerPrefs.HasKey ("unloackedLevelsStage03") ? PlayerPrefs.GetInt ("unloackedLevelsStage03") : 1);
		lockLevelsMethod ();

		// A stored 0 shows the off widget; any other stored value, or no key, shows the on widget
		// and saves 1, so a stored 5 comes back as 1.
		if (PlayerPrefs.HasKey ("MapOn")) {
			if (PlayerPrefs.GetInt ("MapOn") == 0) {
				map01On.SetActive (false);
				map01Off.SetActive (true);
				mapIsOn = false;
				PlayerPrefs.SetInt ("MapOn", 0);
			} else {
				map01On.SetActive (true);
				map01Off.SetActive (false);
				mapIsOn = true;
				PlayerPrefs.SetInt ("MapOn", 1);
			}

		} else {
			map01On.SetActive (true);
			map01Off.SetActive (false);
			mapIsOn = true;
			PlayerPrefs.SetInt ("MapOn", 1);
		}

		// A stored value above 0 shows label 0 and hides label 1, the same swap unlockWeapon makes
		// after a purchase; a missing key is saved as 0 and the labels keep their scene state.
		if (PlayerPrefs.HasKey ("unlockedRapture")) {
			PlayerPrefs.SetInt ("unlockedRapture", PlayerPrefs.GetInt ("unlockedRapture"));
			if (PlayerPrefs.GetInt ("unlockedRapture") > 0) {
				weapon01Labels [0].gameObject.SetActive (true);
				weapon01Labels [1].gameObject.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt ("unlockedRapture", 0);
		}

		if (PlayerPrefs.HasKey ("unlockedM16")) {
			PlayerPrefs.SetInt ("unlockedM16", PlayerPrefs.GetInt ("unlockedM16"));
			if (PlayerPrefs.GetInt ("unlockedM16") > 0) {
				weapon02Labels [0].gameObject.SetActive (true);
				weapon02Labels [1].gameObject.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt ("unlockedM16", 0);
		}

		if (PlayerPrefs.HasKey ("unlockedShotGun")) {
			PlayerPrefs.SetInt ("unlockedShotGun", PlayerPrefs.GetInt ("unlockedShotGun"));
			if (PlayerPrefs.GetInt ("unlockedShotGun") > 0) {
				weapon03Labels [0].gameObject.SetActive (true);
				weapon03Labels [1].gameObject.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt ("unlockedShotGun", 0);
		}

		if (PlayerPrefs.HasKey ("unlockedGrenade")) {
			PlayerPrefs.SetInt ("unlockedGrenade", PlayerPrefs.GetInt ("unlockedGrenade"));
			if (PlayerPrefs.GetInt ("unlockedGrenade") > 0) {
				weapon04Labels [0].gameObject.SetActive (true);
				weapon04Labels [1].gameObject.SetActive (false);
			}
		} else {
			PlayerPrefs.SetInt ("unlockedGrenade", 0);
		}

		if (PlayerPrefs.HasKey ("MedicKits")) {
			PlayerPrefs.SetInt ("MedicKits", PlayerPrefs.GetInt ("MedicKits"));
		} else {
			PlayerPrefs.SetInt ("MedicKits", 0);
		}


		// The leaderboard and achievements buttons appear one second after Start rather than at
		// once.
		StartCoroutine (activateGPGSButtons ());
    }

	private IEnumerator activateGPGSButtons()
	{
		yield return new WaitForSeconds (1f);
		leaderBoardButton.SetActive (true);
		acheivmentsButton.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		// Same dispatch as backToMenuMethod, but without its closing assignment of 1, so each
		// handler's own state change stands. State 1 has no case, so Escape on the main menu does
		// nothing here.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch (sceneCounter) {
			case 0:
                GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
				StartCoroutine (settingsMoveReverse ());
				break;
			case 2:
                GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
				StartCoroutine (waitOnBackToMenuButton ());
				break;
			case 3:
                GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
				backToLevels ();
				break;
			//STORE
			case 4:
                GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
				backToMenuFromStore();
				break;
			}
		}
	}

	/// <summary>
	/// this is for the exit
	/// </summary>
	public void yesMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
		// Application.Quit has no effect when running inside the editor.
		Application.Quit ();
	}

	/// <summary>
	/// not for the exit
	/// </summary>
	public void noMethon()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
		quitPanel.SetActive (false);
		menuPanel.SetActive (true);
		// Returns to the main menu state after hiding the quit panel.
		sceneCounter = 1;
	}

	#region  MAIN MENU METHODS

	/// <summary>
	/// Play button from the main menu
	/// </summary>
	public void playMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
		// StartCoroutine runs the coroutine synchronously up to its first yield, so
		// waitOnPlayButton still sees the previous state (4, 0 or 1) and picks its transition from
		// that before 2 is stored here.
		StartCoroutine (waitOnPlayButton ());
		sceneCounter=2;
	}

	private IEnumerator waitOnPlayButton()
	{
		if(sceneCounter==4)
		{
			storePanel.GetComponent<TweenPosition>().PlayReverse();
			// With these delays the levels panel starts moving at once and starts fading in 1.3
			// seconds later.
			levelsPanel.GetComponent<TweenPosition>().delay=0f;
			levelsPanel.GetComponent<TweenAlpha>().delay=1.3f;
			levelsPanel.GetComponent<TweenPosition>().PlayForward();
			levelsPanel.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			// Hides the missions panels at elements 1 and 2 half a second into the transition;
			// element 0 is left as it is.
			MissionsPanels[1].SetActive(false);
			MissionsPanels[2].SetActive(false);
		}

		if(sceneCounter==0)
		{
			settingsPanel.GetComponent<TweenPosition>().PlayReverse();
			levelsPanel.GetComponent<TweenPosition>().delay=0f;
			levelsPanel.GetComponent<TweenAlpha>().delay=1.3f;
			levelsPanel.GetComponent<TweenPosition>().PlayForward();
			levelsPanel.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			MissionsPanels[1].SetActive(false);
			MissionsPanels[2].SetActive(false);
		}
		else
		{
			// From the main menu: logo and play button tween out in reverse, the side buttons
			// tween forward, and the levels button is activated before sliding in with the levels
			// panel.
			logo.GetComponent<TweenPosition>().delay=0.5f;
			logo.GetComponent<TweenScale>().PlayReverse();
			logo.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenPosition>().delay=0f;
			playButton.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenAlpha>().PlayReverse();
			moreGamesButton.GetComponent<TweenPosition>().PlayForward();
			rateusButton.GetComponent<TweenPosition>().PlayForward();
			leaderBoardButton.GetComponent<TweenAlpha>().PlayReverse();
			acheivmentsButton.GetComponent<TweenAlpha>().PlayReverse();
			SettingsButton.GetComponent<TweenPosition>().PlayForward();
			storeButton.GetComponent<TweenPosition>().PlayForward();
			levelsButton.SetActive(true);
			levelsPanel.GetComponent<TweenPosition>().delay=0f;
			levelsButton.GetComponent<TweenPosition>().PlayForward();
			levelsPanel.GetComponent<TweenAlpha>().delay=1.3f;
			levelsPanel.GetComponent<TweenPosition>().PlayForward();
			levelsPanel.GetComponent<TweenAlpha>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			MissionsPanels[1].SetActive(false);
			MissionsPanels[2].SetActive(false);
		}

	}

	public void backToMenuMethod()
	{
		
		// For case 3, backToLevels sets the state to 2, but the assignment after this switch then
		// makes it 1; the coroutines started for cases 0 and 2 set 1 again after their waits.
		switch (sceneCounter) {
			case 0:
			GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
			StartCoroutine (settingsMoveReverse ());
			break;
			case 2:
			GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
			StartCoroutine (waitOnBackToMenuButton ());
			break;
			case 3:
			GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
			backToLevels ();
			break;
			//STORE
			case 4:
			GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
			backToMenuFromStore();
			break;
		}
		
		sceneCounter=1;
	}

	/// <summary>
	/// Reverses the play transition. The levels panel starts sliding out after 0.5 seconds while
	/// fading over 0.5 seconds; that duration stays on the tween component, so later fades of this
	/// panel use it unless it is set again.
	/// </summary>
	private IEnumerator waitOnBackToMenuButton()
	{
		logo.GetComponent<TweenPosition>().delay=0.5f;
		logo.GetComponent<TweenScale>().PlayForward();
		logo.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenPosition>().delay=0f;
		playButton.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenAlpha>().PlayForward();
		moreGamesButton.GetComponent<TweenPosition>().PlayReverse();
		rateusButton.GetComponent<TweenPosition>().PlayReverse();
		leaderBoardButton.GetComponent<TweenAlpha>().PlayForward();
		acheivmentsButton.GetComponent<TweenAlpha>().PlayForward();
		SettingsButton.GetComponent<TweenPosition>().PlayReverse();
		storeButton.GetComponent<TweenPosition>().PlayReverse();
		levelsButton.GetComponent<TweenPosition>().PlayReverse();
		levelsPanel.GetComponent<TweenPosition>().delay=0.5f;
		levelsPanel.GetComponent<TweenPosition>().PlayReverse();
		levelsPanel.GetComponent<TweenAlpha>().delay=0f;
		levelsPanel.GetComponent<TweenAlpha>().duration=0.5f;
		levelsPanel.GetComponent<TweenAlpha>().PlayReverse();
		yield return new WaitForSeconds(1f);
		sceneCounter=1;
		// The levels button is hidden only after the one-second wait, once its slide-out has had
		// time to play.
		levelsButton.SetActive(false);
	}

	public void backToLevels()
	{
		sceneCounter=2;
		StartCoroutine(waitOnBackToLevels());
	}

	private IEnumerator waitOnBackToLevels()
	{
		// Slides out the missions panel that levelmethod opened last, then after 0.8 seconds hides
		// it and brings the levels panel back.
		MissionsPanels[currentActiveMissionsPanel-1].GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(0.8f);
		MissionsPanels[currentActiveMissionsPanel-1].SetActive(false);
		levelsPanel.SetActive(true);
		levelsPanel.GetComponent<TweenPosition>().PlayForward();
	}
	/// <summary>
	/// Settings the method.
	/// </summary>
	/// 
	public void settingMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		StartCoroutine(settingsMoveForward());
	}
	
	/// <summary>
	/// The blocks are tested in order against the current state. Each one that runs sets the state
	/// to 0 after its wait, so from 4 or 1 the later blocks are skipped. moveSettingsPanelDown is
	/// false while settings are open and is set back to true by settingsMoveReverse.
	/// </summary>
	private IEnumerator settingsMoveForward()
	{
		if(sceneCounter==4)
		{
			storePanel.GetComponent<TweenPosition>().PlayReverse();
			settingsPanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			moveSettingsPanelDown=false;
			sceneCounter = 0;
		}
		if(sceneCounter==1)
		{
			logo.GetComponent<TweenPosition>().delay=0.5f;
			logo.GetComponent<TweenScale>().PlayReverse();
			logo.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenPosition>().delay=0f;
			playButton.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenAlpha>().PlayReverse();
			moreGamesButton.GetComponent<TweenPosition>().PlayForward();
			rateusButton.GetComponent<TweenPosition>().PlayForward();
			leaderBoardButton.GetComponent<TweenAlpha>().PlayReverse();
			acheivmentsButton.GetComponent<TweenAlpha>().PlayReverse();
			SettingsButton.GetComponent<TweenPosition>().PlayForward();
			storeButton.GetComponent<TweenPosition>().PlayForward();
			levelsButton.SetActive(true);
			levelsButton.GetComponent<TweenPosition>().PlayForward();
			settingsPanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			moveSettingsPanelDown=false;
			sceneCounter = 0;
		}
		if(sceneCounter==2)
		{
			// From the levels panel, the slide-out waits 0.5 seconds while the fade runs for 0.5
			// seconds, so the panel is already faded when it starts moving.
			levelsPanel.GetComponent<TweenPosition>().delay=0.5f;
			levelsPanel.GetComponent<TweenPosition>().PlayReverse();
			levelsPanel.GetComponent<TweenAlpha>().delay=0f;
			levelsPanel.GetComponent<TweenAlpha>().duration=0.5f;
			levelsPanel.GetComponent<TweenAlpha>().PlayReverse();
			settingsPanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			moveSettingsPanelDown=false;
			sceneCounter = 0;
		}
	}


	private IEnumerator settingsMoveReverse()
	{
		logo.GetComponent<TweenPosition>().delay=0.5f;
		logo.GetComponent<TweenScale>().PlayForward();
		logo.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenPosition>().delay=0f;
		playButton.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenAlpha>().PlayForward();
		moreGamesButton.GetComponent<TweenPosition>().PlayReverse();
		rateusButton.GetComponent<TweenPosition>().PlayReverse();
		leaderBoardButton.GetComponent<TweenAlpha>().PlayForward();
		acheivmentsButton.GetComponent<TweenAlpha>().PlayForward();
		SettingsButton.GetComponent<TweenPosition>().PlayReverse();
		storeButton.GetComponent<TweenPosition>().PlayReverse();
		// The levels button is activated before its reverse slide so the tween can run on an
		// active object.
		levelsButton.SetActive(true);
		levelsButton.GetComponent<TweenPosition>().PlayReverse();
		settingsPanel.GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(0.5f);
		moveSettingsPanelDown=true;
		sceneCounter=1;
	}

	public void moreGamesMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // Opens a fixed external page through the platform's URL handler.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Technology");
	}




	#endregion



	#region  LEVELS METHOD

	/// <summary>
	/// Locking the levels
	/// </summary>
	private void lockLevelsMethod()
	{
        // Lock the levels in First Map
		int i = 0;
	    // Three matching passes, one per map, each pairing lock sprites with level labels. With a
	    // stored count of 3, lock sprites at indices 0 to 3 are hidden and index 4 onward are
	    // shown, while labels 0 to 3 are enabled. GetComponentsInChildren skips inactive children
	    // by default, which would shift every later index.
	    Transform[] allChildren = map01LevelLocks.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
			// GetComponentsInChildren includes the parent transform itself, so index 0 is the
			// container and level N is index N; with a stored count of 1 the lock of level 1 is
			// hidden. Each child must carry a UISprite or this throws.
			child.gameObject.GetComponent<UISprite>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage01") >= i ? false : true;
			i++;
        }
		int j = 0;
		Transform[] allLabels = map01LevelLabels.GetComponentsInChildren<Transform>();
		foreach (Transform child in allLabels)
		{
			// The opposite test to the locks above, so each position shows either its lock or its
			// label. Every object in the set, the container included, needs a UILabel.
			child.gameObject.GetComponent<UILabel>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage01") >= j ? true : false;
			j++;
		}
       
		// Lock the levels in Second Map
		int k = 0;
		Transform[] allChildren2 = map02LevelLocks.GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren2)
		{
			child.gameObject.GetComponent<UISprite>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage02") >= k  ? false : true;
			k++;
		}
		int h = 0;
		Transform[] allLabels2 = map02LevelLabels.GetComponentsInChildren<Transform>();
		foreach (Transform child in allLabels2)
		{
			child.gameObject.GetComponent<UILabel>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage02") >= h ? true : false;
			h++;
		}

		// Lock the levels in Thrird Map
		int l = 0;
		Transform[] allChildren3 = map03LevelLocks.GetComponentsInChildren<Transform>();
		foreach (Transform child in allChildren3)
		{
			child.gameObject.GetComponent<UISprite>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage03") >= l  ? false : true;
			l++;
		}
		int n = 0;
		Transform[] allLabels3 = map03LevelLabels.GetComponentsInChildren<Transform>();
		foreach (Transform child in allLabels3)
		{
			child.gameObject.GetComponent<UILabel>().enabled = PlayerPrefs.GetInt ("unloackedLevelsStage03") >= n ? true : false;
			n++;
		}
	}

	public void levelmethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// int.Parse throws FormatException if the button name is not a number.
		currentLevelClicked = int.Parse(UIButton.current.name);
		Debug.Log("Clicked >> " + currentLevelClicked);
		if(currentActiveMissionsPanel != currentLevelClicked)
		{
			// deactive previous panel
			MissionsPanels[currentActiveMissionsPanel-1].SetActive(false);
            // make currentActive to clicked always
		}
		// active new panel, also the same one after going back to levels slid it out and hid it
		MissionsPanels[currentLevelClicked-1].SetActive(true);
		// Plays the slide-in again even when the same panel is clicked twice.
		MissionsPanels[currentLevelClicked-1].GetComponent<TweenPosition>().PlayForward();

		currentActiveMissionsPanel = currentLevelClicked;

	}

	public void levelMissionsMethod01()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// Only levels up to the stage's unlocked count load: with a count of 2, a button named "3"
		// just plays the click sound. The saved currentLevel and stage flags are left for the
		// gameplay scene to read.
		int levelClicked = int.Parse(UIButton.current.name);
		if(levelClicked <= PlayerPrefs.GetInt("unloackedLevelsStage01"))
		{
			PlayerPrefs.SetInt("currentLevel",levelClicked);
			isFromStage01 = true;
			PlayerPrefs.SetInt("isFromStage01",1);
			PlayerPrefs.SetInt("isFromStage02",0);
			PlayerPrefs.SetInt("isFromStage03",0);
			StartCoroutine(callTheScene());
		}	
	}

	public void levelMissionsMethod02()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		int levelClicked = int.Parse(UIButton.current.name);
		if(levelClicked <= PlayerPrefs.GetInt("unloackedLevelsStage02"))
		{
			PlayerPrefs.SetInt("currentLevel",levelClicked);
			isFromStage02 = true;
			PlayerPrefs.SetInt("isFromStage01",0);
			PlayerPrefs.SetInt("isFromStage02",1);
			PlayerPrefs.SetInt("isFromStage03",0);
			StartCoroutine(callTheScene());
		}	
	}

	public void levelMissionsMethod03()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		int levelClicked = int.Parse(UIButton.current.name);
		if(levelClicked <= PlayerPrefs.GetInt("unloackedLevelsStage03"))
		{
			PlayerPrefs.SetInt("currentLevel",levelClicked);
			isFromStage03 = true;
			PlayerPrefs.SetInt("isFromStage01",0);
			PlayerPrefs.SetInt("isFromStage02",0);
			PlayerPrefs.SetInt("isFromStage03",1);
			StartCoroutine(callTheScene());
		}	
	}

	/// <summary>
	/// This method and levelMissionsMethod05 write all five stage flags; the first three methods
	/// write only flags 01 to 03.
	/// </summary>
	public void levelMissionsMethod04()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		int levelClicked = int.Parse(UIButton.current.name);
		// Start does not seed this key; when it is absent, GetInt returns 0 and no level passes
		// the check.
		if(levelClicked <= PlayerPrefs.GetInt("unloackedLevelsStage04"))
		{
			PlayerPrefs.SetInt("currentLevel",levelClicked);
			isFromStage04 = true;
			PlayerPrefs.SetInt("isFromStage01",0);
			PlayerPrefs.SetInt("isFromStage02",0);
			PlayerPrefs.SetInt("isFromStage03",0);
			PlayerPrefs.SetInt("isFromStage04",1);
			PlayerPrefs.SetInt("isFromStage05",0);
			StartCoroutine(callTheScene());
		}	
	}

	public void levelMissionsMethod05()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		int levelClicked = int.Parse(UIButton.current.name);
		if(levelClicked <= PlayerPrefs.GetInt("unloackedLevelsStage05"))
		{
			PlayerPrefs.SetInt("currentLevel",levelClicked);
			isFromStage05 = true;
			PlayerPrefs.SetInt("isFromStage01",0);
			PlayerPrefs.SetInt("isFromStage02",0);
			PlayerPrefs.SetInt("isFromStage03",0);
			PlayerPrefs.SetInt("isFromStage04",0);
			PlayerPrefs.SetInt("isFromStage05",1);
			StartCoroutine(callTheScene());
		}	
	}

	/// <summary>
	/// The levels panel fades over one second, then slides out after a one-second delay while the
	/// main bar slides away; after one second the panels are hidden and the loading panel is shown.
	/// Yielding the AsyncOperation resumes once the load completes; loading a scene this way
	/// replaces the menu scene, which destroys this object and runs OnDestroy.
	/// </summary>
	private IEnumerator callTheScene()
	{
		levelsPanel.GetComponent<TweenAlpha>().delay=0f;
		levelsPanel.GetComponent<TweenAlpha>().duration=1f;
		levelsPanel.GetComponent<TweenAlpha>().PlayReverse();
		levelsPanel.GetComponent<TweenPosition>().delay=1f;
		levelsPanel.GetComponent<TweenPosition>().PlayReverse();
		mainBarPanel.GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(1f);
		levelsPanel.SetActive(false);
		storePanel.SetActive(false);
		levelsButton.SetActive(false);
		loadingPanel.SetActive(true);

		if(isFromStage01)
		{
			levelToLoad = "GamePlayRegion01";
		}
		else if(isFromStage02)
		{
			levelToLoad = "GamePlayRegion02";
		}
		else if(isFromStage03)
		{
			levelToLoad = "GamePlayRegion03";
		}
		else if(isFromStage04)
		{
			levelToLoad = "GamePlayRegion04";
		}
		else if(isFromStage05)
		{
			levelToLoad = "GamePlayRegion05";
		}
		AsyncOperation async=Application.LoadLevelAsync(levelToLoad);
		yield return async;
	}
	
	
	public void backToRegionMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// Moves the UI camera along x from 4000 to 2000 through tweenPanel.
		tweenPanel(4000,2000);							
	}

	public void rotationSenstivitySliderMethod()
	{
		// Slider value 0.35 is saved as sensitivity 3.5.
		PlayerPrefs.SetFloat("RotationSenstibity",rotationSenstivitySlider.value *10);
	}

	/// <summary>
	/// Adds a temporary TweenPosition, sets it to move along x only, plays it and removes it after
	/// one second. cameraUI should carry no other TweenPosition, because GetComponent could return
	/// that one instead of the new one.
	/// </summary>
	private void tweenPanel(float fromX,float toX)
	{
		cameraUI.AddComponent<TweenPosition>();
		cameraUI.GetComponent<TweenPosition>().from = new Vector3(fromX,0,0);
		cameraUI.GetComponent<TweenPosition>().to = new Vector3(toX,0,0);
		cameraUI.GetComponent<TweenPosition>().PlayForward();
		Destroy(cameraUI.GetComponent<TweenPosition>(),1);
	}
	
	/// <summary>
	/// Same temporary-tween pattern for alpha; after one second the component is removed and the
	/// object's active state is set to setActive.
	/// </summary>
	private void tweenAlpha(GameObject tweenGameobject,float fromValue,float toValue,bool setActive)
	{
		tweenGameobject.AddComponent<TweenAlpha>();
		tweenGameobject.GetComponent<TweenAlpha>().from = fromValue;
		tweenGameobject.GetComponent<TweenAlpha>().to = toValue;
		tweenGameobject.GetComponent<TweenAlpha>().PlayForward();
		StartCoroutine(waitAndDeactivate(tweenGameobject,setActive));
	}
	
	private IEnumerator waitAndDeactivate(GameObject GO,bool setActive)
	{
		yield return new WaitForSeconds (1f);
		Destroy(GO.GetComponent<TweenAlpha>());
		GO.SetActive(setActive);
	}

	void OnDestroy()
	{
		setSoundSprites = false;
	}

	#endregion

	#region  NEW MAP AFTER RELEASE 

	/// <summary>
	/// Flips the map setting, saving 1 for on and 0 for off, and swaps which of the two widgets is
	/// visible.
	/// </summary>
	public void mapSettingMethod()
	{
		if(mapIsOn)
		{
			map01On.SetActive(false);
			map01Off.SetActive(true);
			mapIsOn = false;
			PlayerPrefs.SetInt("MapOn",0);
		}
		else
		{
			map01On.SetActive(true);
			map01Off.SetActive(false);
			mapIsOn = true;
			PlayerPrefs.SetInt("MapOn",1);
		}
	}

	#endregion


	#region  MORE APPS
	public void moreGameMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games+Studio");
	}
	#endregion

	public void rateUsMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.samplestudio.shooter.game");
	}

	#region  STORE

	/// <summary>
	/// As in playMethod, the coroutine reads the previous state up to its first yield before 4 is
	/// stored here.
	/// </summary>
	public void storeButtonMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonBulletSound();
		StartCoroutine(waitOnStoreButton());
		sceneCounter = 4;
	}

	private IEnumerator waitOnStoreButton()
	{
		if(sceneCounter==0)
		{
			settingsPanel.GetComponent<TweenPosition>().PlayReverse();
			storePanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			sceneCounter=4;
		}
		if(sceneCounter == 2)
		{
			// From the levels panel, the fade starts at once over 0.5 seconds and the slide-out
			// waits one second, while the store slides in.
			levelsPanel.GetComponent<TweenPosition>().delay=1f;
			levelsPanel.GetComponent<TweenAlpha>().delay=0f;
			levelsPanel.GetComponent<TweenAlpha>().duration=0.5f;
			levelsPanel.GetComponent<TweenPosition>().PlayReverse();
			levelsPanel.GetComponent<TweenAlpha>().PlayReverse();
			storePanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			sceneCounter=4;
		}
		else
		{
			logo.GetComponent<TweenPosition>().delay=0.5f;
			logo.GetComponent<TweenScale>().PlayReverse();
			logo.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenPosition>().delay=0f;
			playButton.GetComponent<TweenPosition>().PlayReverse();
			playButton.GetComponent<TweenAlpha>().PlayReverse();
			moreGamesButton.GetComponent<TweenPosition>().PlayForward();
			rateusButton.GetComponent<TweenPosition>().PlayForward();
			leaderBoardButton.GetComponent<TweenAlpha>().PlayReverse();
			acheivmentsButton.GetComponent<TweenAlpha>().PlayReverse();
			SettingsButton.GetComponent<TweenPosition>().PlayForward();
			storeButton.GetComponent<TweenPosition>().PlayForward();
			levelsButton.SetActive(true);
			levelsButton.GetComponent<TweenPosition>().PlayForward();
			storePanel.GetComponent<TweenPosition>().PlayForward();
			yield return new WaitForSeconds(0.5f);
			sceneCounter=4;
		}
	}

	public void backToMenuFromStore()
	{
		// The state becomes 1 at once rather than after the tween, so another back press during
		// the half-second transition finds the main menu state.
		sceneCounter=1;
		StartCoroutine(waitOnBackToMenu());
	}
	
	private IEnumerator waitOnBackToMenu()
	{
		logo.GetComponent<TweenPosition>().delay=0.5f;
		logo.GetComponent<TweenScale>().PlayForward();
		logo.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenPosition>().delay=0f;
		playButton.GetComponent<TweenPosition>().PlayForward();
		playButton.GetComponent<TweenAlpha>().PlayForward();
		moreGamesButton.GetComponent<TweenPosition>().PlayReverse();
		rateusButton.GetComponent<TweenPosition>().PlayReverse();
		leaderBoardButton.GetComponent<TweenAlpha>().PlayForward();
		acheivmentsButton.GetComponent<TweenAlpha>().PlayForward();
		SettingsButton.GetComponent<TweenPosition>().PlayReverse();
		storeButton.GetComponent<TweenPosition>().PlayReverse();
		levelsButton.SetActive(true);
		levelsButton.GetComponent<TweenPosition>().PlayReverse();
		storePanel.GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(0.5f);
		sceneCounter=1;
	}

	public void weaponsStoreMethod()
	{
		// Button names 2 to 5 select the four weapons at prices 5000, 10000, 20000 and 30000;
		// other names are ignored. A weapon whose flag is already 1 or more is not charged again.
		int weaponClicked = int.Parse(UIButton.current.name);
		switch(weaponClicked)
		{
			case 2: // 01
				if(PlayerPrefs.GetInt("unlockedRapture") < 1)
				{
					unlockWeapon(5000,weapon01Labels,"unlockedRapture");
				}

			break;

			case 3://02
				if(PlayerPrefs.GetInt("unlockedM16") < 1)
				{
					unlockWeapon(10000,weapon02Labels,"unlockedM16");
				}
				
			break;

			case 4://03
				if(PlayerPrefs.GetInt("unlockedShotGun") < 1)
				{
					unlockWeapon(20000,weapon03Labels,"unlockedShotGun");
				}
			break;

			case 5://04
				if(PlayerPrefs.GetInt("unlockedGrenade") < 1)
				{
					unlockWeapon(30000,weapon04Labels,"unlockedGrenade");
				}
			break;
		}
	}

	/// <summary>
	/// Spends points only when the balance covers the price. With 12000 points and price 10000, the
	/// balance becomes 2000, the label shows it, the unlock key is saved as 1, and the weapon's
	/// labels swap. If points are short, nothing changes.
	/// </summary>
	private void unlockWeapon(int weaponPrice,GameObject [] currentWeapon,string unlockedWeaponString)
	{
		if(PlayerPrefs.GetInt("Points") >= weaponPrice)
		{
			PlayerPrefs.SetInt("Points",(PlayerPrefs.GetInt("Points")-weaponPrice));
			pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
			PlayerPrefs.SetInt(unlockedWeaponString,1);
			currentWeapon[0].gameObject.SetActive(true);
			currentWeapon[1].gameObject.SetActive(false);
		}
	}

	private void setWeaponLabels(GameObject weapon)
	{
		// GetComponentsInChildren includes the object itself, so index 0 is the weapon object and
		// index 1 its first active child.
		Transform[] childLabels = weapon.GetComponentsInChildren<Transform>();
		childLabels[0].gameObject.SetActive(true);
		childLabels[1].gameObject.SetActive(false);
	}

	public void medicKitMethod()
	{
		// Three packs by button name: "1" gives 1 kit for 1000 points, "2" gives 3 for 5000, and
		// "3" gives 4 for 10000. With 6000 points, pack 2 leaves 1000 and adds 3 kits; if the
		// balance is too low, nothing changes.
		int medicKitClicked = int.Parse(UIButton.current.name);
		switch(medicKitClicked)
		{
			case 1:
				if(PlayerPrefs.GetInt("Points") >= 1000)
				{
					PlayerPrefs.SetInt("MedicKits",PlayerPrefs.GetInt("MedicKits")+1);
					PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")-1000);
					pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
				}

			break;
			
			case 2:
				if(PlayerPrefs.GetInt("Points") >= 5000)
				{
					PlayerPrefs.SetInt("MedicKits",PlayerPrefs.GetInt("MedicKits")+3);
					PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")-5000);
					pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
				}
			break;
			
			case 3:
				if(PlayerPrefs.GetInt("Points") >= 10000)
				{
					PlayerPrefs.SetInt("MedicKits",PlayerPrefs.GetInt("MedicKits")+4);
					PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Points")-10000);
					pointsLabel.text = PlayerPrefs.GetInt("Points").ToString();
				}
			break;
		}
	}


	#endregion
}

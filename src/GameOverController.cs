/*
 * Shows the result of the level just played from the values GameController saved in PlayerPrefs.
 * It then updates progress: stage unlocks, the current level, the high score and the Points total.
 * Its buttons then load the Loading or Menu scene.
 */
using UnityEngine;

public class GameOverController : MonoBehaviour {

	
	public GameObject missionCompleteLabel;
	public GameObject missionFailedLabel;
	public GameObject nextButton;
	public GameObject highScoreLabe;
	public UILabel scoreValue;
	void Awake(){
		// Gives the SoundController back the AudioListener that GameController removed in Awake.
		GameObject.Find("SoundController").AddComponent<AudioListener>();
	}
	// Use this for initialization
	void Start () {

        // check if mission complete , then count that as a win , activate the win label 

        (PlayerPrefs.GetInt("missionComplete") == 1 ? missionCompleteLabel : missionFailedLabel).SetActive(true);
		if(PlayerPrefs.GetInt("isFromStage01")==1){
			// A stage's unlocked count grows only when the won level equals that count. With 3
			// unlocked, winning level 3 makes it 4, while winning level 2 leaves it at 3.
			PlayerPrefs.SetInt("unloackedLevelsStage01", PlayerPrefs.GetInt("missionComplete")==1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage01") ? PlayerPrefs.GetInt("unloackedLevelsStage01")+1 : PlayerPrefs.GetInt("unloackedLevelsStage01"));

		} 
        if (PlayerPrefs.GetInt("isFromStage02") == 1) {
            PlayerPrefs.SetInt("unloackedLevelsStage02", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage02") ? PlayerPrefs.GetInt("unloackedLevelsStage02") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage02"));
        }
        if (PlayerPrefs.GetInt("isFromStage03") == 1) {
            PlayerPrefs.SetInt("unloackedLevelsStage03", PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage03") ? PlayerPrefs.GetInt("unloackedLevelsStage03") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage03"));
        }


        // disable nextbutton for all unwon levels

        nextButton.SetActive(PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") < 50 ? true : false);



		// increase currentlevel if won


		PlayerPrefs.SetInt("currentLevel",
			                 PlayerPrefs.GetInt("missionComplete") == 1 ? PlayerPrefs.GetInt("currentLevel") + 1 : PlayerPrefs.GetInt("currentLevel"));


		// isFromGamePlay, set in GameController.Start, makes the switch to menu music happen once
		// per game.
		if(GameController.isFromGamePlay){
		GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforMenus();
		GameController.isFromGamePlay = false;
		}


        // Score was reset to 0 in GameController.Start, so it holds only this level's points.
        if (PlayerPrefs.GetInt("Score") > PlayerPrefs.GetInt("HighScore"))
        {
            highScoreLabe.SetActive(true);
            PlayerPrefs.SetInt("HighScore",PlayerPrefs.GetInt("Score"));
        }


        scoreValue.text = PlayerPrefs.GetInt("Score").ToString();
        if (PlayerPrefs.HasKey("Points"))
        {
            // Points is a running total across games, raised by each game's score.
            PlayerPrefs.SetInt("Points", PlayerPrefs.GetInt("Points") + PlayerPrefs.GetInt("Score"));
        }
        else
        {
            PlayerPrefs.SetInt("Points",PlayerPrefs.GetInt("Score"));
        }
    }

	// Update is called once per frame
	void Update () 
	{
				
	}


	public void restartMethod(){
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Application.LoadLevel("Loading");
	}
	public void mainMenuMethod(){
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Destroy(GameObject.Find("SoundController"));
		Application.LoadLevel("Menu");
	}
		
	public void nexttMethod(){
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// Loads the same scene as restartMethod. On a win, Start has already raised currentLevel,
		// so both buttons continue from the next level.
		Application.LoadLevel("Loading");
	}














}

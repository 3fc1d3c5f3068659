/*
 * Runs one level: it sets player health and radar from PlayerPrefs, places the player and its
 * unlocked weapons, and spawns enemies in packs until the level's kill target has been spawned.
 * Enemies update its static counters and score flags. Each frame it turns those flags into score
 * and checks for the end, which is either a reached kill target or a health bar width of 2 or
 * less. It then loads the GameOver scene after 2 seconds, with missionComplete and Score saved in
 * PlayerPrefs for that scene.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour
{

    public static int playerMaxHealth = 20;
	public static int enemyDeathCounter;
	public static int waveIndexCounter;
	public static int enemiesShouldDie;
	public GameObject pauseButton;
	public GameObject pausePanel;
    public UILabel scoreLabel;
	public static float playerHealthBarWidth;
	GameObject[] enemiesPackToLoad;
	int enemiesGenerated;
	int generatedInThisWave;
	public static bool isFromGamePlay;
	int getRandomeNumber;

	public static bool addScore;
	public static bool add50ToScore;
	public static bool add75ToScore;
	public static bool add100ToScore;
	int score;
	public GameObject score50Prefab;
	public GameObject score75Prefab;
	public GameObject score100Prefab;
	public GameObject player;
	public GameObject[] playerPosition;
	public GameObject[] enemyPackToInstantiate01;
	GameObject[] spawnThisEnemyPack;
	public GameObject[] weapons;

	void Awake(){
        // Each medic kit adds 5 to a base of 20, so 3 kits give 35.
        playerMaxHealth = 20 + PlayerPrefs.GetInt("MedicKits") * 5;
        GameObject.Find("PlayerController").GetComponent<vp_FPPlayerDamageHandler>().MaxHealth = playerMaxHealth;
        // Removing the SoundController's AudioListener here pairs with GameOverController adding
        // one back in its Awake.
        if(GameObject.Find("SoundController"))
		Destroy(GameObject.Find("SoundController").GetComponent<AudioListener>());

		
		if(PlayerPrefs.GetInt("MapOn")==0)
		{
			GameObject.Find("RadarCameraMasked").SetActive(false);
		}
		else
		{
			GameObject.Find("RadarCameraMasked").SetActive(true);			
		}
	}

	// Use this for initialization
	void Start()
	{
		// Reset so that a win or a score from an earlier level cannot carry over into this one.
		PlayerPrefs.SetInt("missionComplete", 0);
		PlayerPrefs.SetInt("Score", 0);

		enemyDeathCounter = 0;
		waveIndexCounter = 0;
		enemiesGenerated = 0;
		generatedInThisWave = 0;
		addScore = false;
		add50ToScore = false;
		add75ToScore = false;
		add100ToScore = false;

        // use the first levels as tutorials by reducing enemy numbers , increase all enemy numbers by 2 each level by adding PlayerPrefs.GetInt("currentLevel")
        enemiesShouldDie = (PlayerPrefs.GetInt("currentLevel") == 1) ? 10 : 10 + 2 * (PlayerPrefs.GetInt("currentLevel") - 1);

        // The width also serves as the player's health: EnemyController subtracts 1 per hit, and
        // Update ends the level at 2 or less.
        playerHealthBarWidth = 250;
		spawnThisEnemyPack = enemyPackToInstantiate01;
		spawnEnemies(spawnThisEnemyPack);
		GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforGamePlay();
		isFromGamePlay = true;
        //if set to > 10 , it will go back to levels in stage01
        if (PlayerPrefs.GetInt("currentLevel") - 1 > 10) {
            // Levels above 11 reuse the spawn points: level 12 takes index 1, while level 11 takes
            // index 10.
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel") - 11].transform.position;
            generateWeapons(PlayerPrefs.GetInt("currentLevel") - 11);
        } else
        {
            player.transform.position = playerPosition[PlayerPrefs.GetInt("currentLevel") - 1].transform.position;
            generateWeapons(PlayerPrefs.GetInt("currentLevel") - 1);
        }

        // The spawn points are read only in Start and generateWeapons, so they can be destroyed
        // after 5 seconds.
        Invoke("destroyPositionsAfterAllocation",5);
		GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>().text = enemyDeathCounter.ToString() + " / " + enemiesShouldDie.ToString();
	}

    void destroyPositionsAfterAllocation() {
        foreach (GameObject position in playerPosition)
        {
            Destroy(position);
        }
    }

	// Update is called once per frame
	void Update()
	{
            // Forces a garbage collection on every 30th frame, about twice a second at 60 frames
            // per second.
            if (Time.frameCount % 30 == 0)
            System.GC.Collect();

		// This is checked every frame. A win is tested first, so reaching the kill target counts
		// as complete even if health is also down.
		if (enemyDeathCounter >= enemiesShouldDie || playerHealthBarWidth<=2)
		{
			if(enemyDeathCounter >= enemiesShouldDie)
			{
				PlayerPrefs.SetInt("missionComplete", 1);
			}
			else
			{
				PlayerPrefs.SetInt("missionComplete", 0);			
			}
            StartCoroutine(waitforPlayertoDie());
		}

		// waveIndexCounter counts kills since the last wave, so with a pack of 5 the next pack
		// spawns after the 4th kill.
		if (waveIndexCounter == enemyPackToInstantiate01.Length - 1)
		{
			waveIndexCounter = 0;
			spawnEnemies(spawnThisEnemyPack);
		}
		addScoreMethod();
	}
	IEnumerator waitforPlayertoDie()
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("GameOver");
	}
	public static void updateEnemiesCount()
	{

		GameObject.Find("EnemiesCountLabel").GetComponent<UILabel>().text = enemyDeathCounter.ToString() + " / " + enemiesShouldDie.ToString();
	}
	public static void updatePlayerHealthBar()
	{
		// The bar's pixel width is the float truncated to an int.
		GameObject.Find("PlayerHealthBar").GetComponent<UISprite>().width = (int)playerHealthBarWidth;
	}

	void spawnEnemies(GameObject[] enemies)
	{

		for (int i = 0; i < enemies.Length; i++)
		{

			// Entry i spawns only while at least i+1 enemies remain to be made, so the total never
			// passes enemiesShouldDie. For example, with 16 to kill and 15 already made, only
			// entry 0 spawns.
			if (i + 1 <= (enemiesShouldDie - enemiesGenerated))
			{
				Instantiate(enemies[i]);
				generatedInThisWave++;
			}
			// On the last entry, the wave's count is added to the total and then reset to 0.
			if (i + 1 == enemies.Length)
			{
				enemiesGenerated = enemiesGenerated + generatedInThisWave;
				generatedInThisWave = 0;
			}



		}





	}


	//pause,play,restart methods
	public void pauseMethod()
	{
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		// A time scale of 0 freezes motion driven by Time.deltaTime. The restart and menu methods
		// set it back to 1 because the value carries across scene loads.
		Time.timeScale = 0;
		pausePanel.SetActive(true);
		pauseButton.SetActive(false);


	}
	public void resumeMethod()
	{

		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Time.timeScale = 1;
		pauseButton.SetActive(true);
		pausePanel.SetActive(false);

	}
	public void restartMethod()
	{
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Time.timeScale = 1;
		Application.LoadLevel("Loading");

	}
	public void mainMenuMethod()
	{
		GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
		Time.timeScale = 1;
		Destroy(GameObject.Find("SoundController"));
		Application.LoadLevel("Menu");
	}

	public void addScoreMethod()
	{

		// Each flag is set by EnemyController.Damage and cleared here, so each one pays out at
		// most once per frame.
		if (add50ToScore)
		{
			Instantiate(score50Prefab);
			score = score + 50;
		

			scoreLabel.text = score.ToString();
			// Saved every time so GameOverController can read this level's score.
			PlayerPrefs.SetInt("Score", score);
			add50ToScore = false;
		}

		if (add75ToScore)
		{
			Instantiate(score75Prefab);
			score = score + 75;
			scoreLabel.text = score.ToString();
			PlayerPrefs.SetInt("Score", score);
			add75ToScore = false;
		}
		if (add100ToScore)
		{
			Instantiate(score100Prefab);
			score = score + 100;
	
			scoreLabel.text = score.ToString();
			PlayerPrefs.SetInt("Score", score);
			add100ToScore = false;
		}
	}


	void generateWeapons(int instantiateAtThisLocation)
	{
		// weapons needs five entries: index 0 always spawns, and indexes 1 to 4 each need their
		// unlock key above 0.
		Instantiate(weapons[0], playerPosition[instantiateAtThisLocation].transform.position, playerPosition[instantiateAtThisLocation].transform.rotation); //Instantiate the Minigun on the Player
		if (PlayerPrefs.GetInt("unlockedRapture") > 0)
		{
			Instantiate(weapons[1], playerPosition[instantiateAtThisLocation].transform.position, playerPosition[instantiateAtThisLocation].transform.rotation); //Instantiate the Raptor on the Player
		}
        if (PlayerPrefs.GetInt("unlockedM16") > 0)
		{
			Instantiate(weapons[2], playerPosition[instantiateAtThisLocation].transform.position, playerPosition[instantiateAtThisLocation].transform.rotation); //Instantiate the M16 on the Player
		}
        if (PlayerPrefs.GetInt("unlockedShotGun") > 0)
		{
			Instantiate(weapons[3], playerPosition[instantiateAtThisLocation].transform.position, playerPosition[instantiateAtThisLocation].transform.rotation); //Instantiate the Shot Gun on the Player
		}
        if (PlayerPrefs.GetInt("unlockedGrenade") > 0)
		{
			Instantiate(weapons[4], playerPosition[instantiateAtThisLocation].transform.position, playerPosition[instantiateAtThisLocation].transform.rotation); //Instantiate Fire Grenade on the Player
		}

	}

	void OnDestroy()
	{
        // Makes sure HighScore exists, stored as 0 when none has been saved yet.
        if (PlayerPrefs.HasKey("HighScore"))
        {
        }
        else
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
	}
}

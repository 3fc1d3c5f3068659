// The host's part for the game's scripts: it builds each scene's objects in code, as the engine
// would load them from the game's scenes, and plays a player's typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	public static void Start()
	{
		// Host.Start later calls the builder registered under the scene's name, and
		// Application.LoadLevel calls it by name as well, so these keys must match the names the
		// scripts load.
		Host.RegisterScene("Menu", Menu);
		Host.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<LoadingController>());
		// All five region scenes share one builder. Their names, GamePlayRegion01 to
		// GamePlayRegion05, are the names LoadingController builds from the isFromStage0N prefs.
		for (int region = 1; region <= 5; region++)
			Host.RegisterScene("GamePlayRegion0" + region, GamePlay);
		Host.RegisterScene("GameOver", GameOver);
		// Host.Start clears the host's lists, sets time to 0 and builds Menu, then wakes its
		// objects.
		Host.Start("Menu");
		// This first frame runs the new scripts' Start and one Update, so the menu is live before
		// the first command.
		Host.Frame();
	}

	// One typed command; every command but show lets one frame pass after it.
	public static void Run(string line)
	{
		// Runs of spaces count as one gap. An empty or blank line gives no words and falls to the
		// default case.
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length > 0 ? words[0] : "")
		{
			case "click":
				// Scripts that ask which button was clicked find a new UIButton on an object named
				// after the third word, or after the method when there is no third word.
				// Host.Prefab takes the object out of the scene again, so show never lists it and
				// it gets no Update.
				UIButton.current = Host.Prefab(new GameObject(words.Length > 2 ? words[2] : words[1])).AddComponent<UIButton>();
				// Host.Call matches a method by name and by the number of arguments, here none.
				// Any stops at the first enabled live script that has such a method, so at most
				// one script is called. A method that throws still counts as found.
				if (!Host.Live<MonoBehaviour>().Any(script => script.enabled && Host.Call(script, words[1])))
					Host.output("No script here has " + words[1]);
				break;
			case "key":
				Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				break;
			case "slide":
				// This picks the first slider among active objects, in scene order. It calls
				// onChange directly, as a player's move would.
				UISlider slider = Host.Live<UISlider>()[0];
				slider.value = Number(words[1]);
				slider.onChange();
				break;
			case "wait":
				for (int frame = (int)Math.Round(Number(words[1]) / Host.frameStep); frame > 1; frame--)
					Host.Frame();
				break;
			case "damage":
				// Component.name is its object's name. Only enabled colliders on active objects
				// are matched, and the first one in scene order wins.
				Collider hit = Host.Live<Collider>().FirstOrDefault(collider => collider.enabled && collider.name == words[1]);
				if (hit)
					hit.gameObject.SendMessage("Damage", Number(words[2]));
				else
					Host.output("Nothing named " + words[1] + " to hit");
				break;
			case "show":
				Host.output("Scene " + Host.sceneName);
				foreach (GameObject root in Host.Roots)
					Show(root, "  ");
				// show returns without a frame, so looking at the scene never moves time on.
				return;
			default:
				// Unknown commands and empty lines end up here, and no frame passes.
				Host.output("Commands: click METHOD [BUTTON], key Escape, slide VALUE, wait SECONDS, damage NAME AMOUNT, show");
				return;
		}
		// One frame follows click, key, slide, wait and damage. That frame runs any pending Start,
		// Update with any key pressed, coroutines, due Invokes and Destroys, and a requested scene
		// load.
		Host.Frame();
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject shown, string indent)
	{
		// An inactive object is left out together with all its children, since the check comes
		// before the recursion.
		if (!shown.activeSelf)
			return;
		// Describe returns null for parts that are not behaviours and are not named below, such as
		// Transform. Those parts are dropped from the list.
		string[] parts = shown.GetComponents<Component>().Select(Describe).Where(part => part != null).ToArray();
		Host.output(indent + shown.name + (parts.Length > 0 ? ": " + string.Join(", ", parts) : ""));
		// The children come from a copy of the child list, in the order they were parented.
		foreach (Transform child in shown.transform)
			Show(child.gameObject, indent + "  ");
	}

	static string Describe(Component component)
	{
		Behaviour behaviour = component as Behaviour;
		string state = behaviour != null && !behaviour.enabled ? " (off)" : "";
		if (component is UILabel)
			return "label \"" + ((UILabel)component).text + "\"" + state;
		if (component is UISprite)
			return "sprite width " + ((UISprite)component).width + state;
		if (component is UISlider)
			return "slider " + ((UISlider)component).value.ToString(CultureInfo.InvariantCulture);
		if (component is UITweener)
			return component.GetType().Name + " " + ((UITweener)component).factor.ToString("0.00", CultureInfo.InvariantCulture);
		if (component is Animator)
			return "Animator " + ((Animator)component).lastTrigger + state;
		if (component is NavMeshAgent)
			return "NavMeshAgent at " + component.transform.position + state;
		if (component is vp_FPPlayerDamageHandler)
			return "MaxHealth " + ((vp_FPPlayerDamageHandler)component).MaxHealth;
		return behaviour != null ? component.GetType().Name + state : null;
	}

	static GameObject Make(string name, bool active = true)
	{
		GameObject made = new GameObject(name);
		// Scenes are built inside Host.Load, which holds waking until the build ends, so this
		// SetActive wakes nothing yet.
		made.SetActive(active);
		return made;
	}

	static GameObject Make(string name, Vector3 position)
	{
		GameObject made = new GameObject(name);
		// The world position is set first. Parenting afterwards, as for an enemy's Gun, keeps it,
		// because the parent setter preserves world position.
		made.transform.position = position;
		return made;
	}

	static UILabel Label(string name, string text)
	{
		UILabel label = Make(name).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static AudioClip Clip(string name)
	{
		// The AudioSource stub prints "Sound " with this name each time the clip plays.
		return new AudioClip { name = name };
	}

	// A tween at factor 1 stands where its forward play ends.
	static GameObject Tween<T>(GameObject tweened, float factor) where T : UITweener, new()
	{
		// The same object comes back, so calls nest. The Logo gets both a TweenPosition and a
		// TweenScale.
		tweened.AddComponent<T>().factor = factor;
		return tweened;
	}

	// The container and each level carry the part, as the menu's lock loops expect.
	static GameObject Levels<T>(string name) where T : Component, new()
	{
		// Levels<UISprite>("Map01LevelLock") makes Map01LevelLock with children Map01LevelLock1 to
		// Map01LevelLock5, each carrying a UISprite. GetComponentsInChildren on the container
		// lists the container's own part first, then levels 1 to 5, six in all.
		GameObject map = Make(name);
		map.AddComponent<T>();
		for (int level = 1; level <= 5; level++)
		{
			GameObject child = Make(name + level);
			child.AddComponent<T>();
			child.transform.parent = map.transform;
		}
		return map;
	}

	static GameObject[] WeaponLabels(string weapon)
	{
		// The owned label starts inactive and the price label active, always in that order.
		return new[] { Make(weapon + "OwnedLabel", false), Make(weapon + "PriceLabel") };
	}

	static void Menu()
	{
		GameObject sound = Make("SoundController");
		// The SoundController and the AudioSource it plays through sit on one object. Its Awake
		// keeps that object when later scenes load.
		SoundController soundController = sound.AddComponent<SoundController>();
		soundController.musicSource = sound.AddComponent<AudioSource>();
		sound.AddComponent<AudioListener>();
		soundController.menuClip = Clip("MenuMusic");
		soundController.gamePlayClip = Clip("GamePlayMusic");
		soundController.buttonClip = Clip("ButtonClick");
		soundController.buttonBulletClip = Clip("BulletClick");

		MenuController menu = Make("MenuController").AddComponent<MenuController>();
		menu.cameraUI = Make("CameraUI");
		menu.soundController = sound;
		menu.logo = Tween<TweenScale>(Tween<TweenPosition>(Make("Logo"), 1), 1);
		menu.playButton = Tween<TweenAlpha>(Tween<TweenPosition>(Make("PlayButton"), 1), 1);
		menu.storeButton = Tween<TweenPosition>(Make("StoreButton"), 0);
		menu.SettingsButton = Tween<TweenPosition>(Make("SettingsButton"), 0);
		menu.moreGamesButton = Tween<TweenPosition>(Make("MoreGamesButton"), 0);
		menu.rateusButton = Tween<TweenPosition>(Make("RateUsButton"), 0);
		menu.leaderBoardButton = Tween<TweenAlpha>(Make("LeaderBoardButton", false), 1);
		menu.acheivmentsButton = Tween<TweenAlpha>(Make("AchievementsButton", false), 1);
		menu.levelsButton = Tween<TweenPosition>(Make("LevelsButton", false), 0);
		menu.menuPanel = Make("MenuPanel");
		menu.quitPanel = Make("QuitPanel", false);
		menu.mainBarPanel = Tween<TweenPosition>(Make("MainBarPanel"), 1);
		menu.settingsPanel = Tween<TweenPosition>(Make("SettingsPanel"), 0);
		menu.storePanel = Tween<TweenPosition>(Make("StorePanel"), 0);
		menu.levelsPanel = Tween<TweenAlpha>(Tween<TweenPosition>(Make("LevelsPanel"), 0), 0);
		menu.loadingPanel = Make("LoadingPanel", false);
		menu.MissionsPanels = new[] { Tween<TweenPosition>(Make("MissionsPanel1"), 1), Tween<TweenPosition>(Make("MissionsPanel2"), 1), Tween<TweenPosition>(Make("MissionsPanel3"), 1) };
		menu.map01LevelLocks = Levels<UISprite>("Map01LevelLock");
		menu.map01LevelLabels = Levels<UILabel>("Map01LevelLabel");
		menu.map02LevelLocks = Levels<UISprite>("Map02LevelLock");
		menu.map02LevelLabels = Levels<UILabel>("Map02LevelLabel");
		menu.map03LevelLocks = Levels<UISprite>("Map03LevelLock");
		menu.map03LevelLabels = Levels<UILabel>("Map03LevelLabel");
		menu.rotationSenstivitySlider = Make("RotationSenstivitySlider").AddComponent<UISlider>();
		// The slide command calls this directly after setting the slider's value.
		menu.rotationSenstivitySlider.onChange = menu.rotationSenstivitySliderMethod;
		menu.map01On = Make("MapOn");
		menu.map01Off = Make("MapOff");
		menu.weapon01Labels = WeaponLabels("Raptor");
		menu.weapon02Labels = WeaponLabels("M16");
		menu.weapon03Labels = WeaponLabels("ShotGun");
		menu.weapon04Labels = WeaponLabels("Grenade");
		menu.pointsLabel = Label("PointsLabel", "");
	}

	static void GamePlay()
	{
		GameController game = Make("GameController").AddComponent<GameController>();
		game.pauseButton = Make("PauseButton");
		game.pausePanel = Make("PausePanel", false);
		game.scoreLabel = Label("ScoreLabel", "0");
		// The popups are taken out of the scene, so they appear only as copies.
		game.score50Prefab = Host.Prefab(Make("Score50Popup"));
		game.score75Prefab = Host.Prefab(Make("Score75Popup"));
		game.score100Prefab = Host.Prefab(Make("Score100Popup"));
		game.player = Make("PlayerController");
		game.player.AddComponent<vp_FPPlayerDamageHandler>();
		GameObject body = Make("Player");
		// Both objects sit at the origin, so the Player body with its radius-1 collider stays
		// centred on the PlayerController.
		body.transform.parent = game.player.transform;
		body.AddComponent<Collider>().radius = 1f;
		// This gives eleven points, PlayerPosition1 to PlayerPosition11, at x = 0 to 10 on one
		// line.
		game.playerPosition = Enumerable.Range(1, 11).Select(level => Make("PlayerPosition" + level, new Vector3(level - 1, 0, 0))).ToArray();
		// The prefabs keep this order, so index 0 is Minigun and index 4 is Grenade.
		game.weapons = new[] { "Minigun", "Raptor", "M16", "ShotGun", "Grenade" }.Select(weapon => Host.Prefab(Make(weapon))).ToArray();
		// No field holds these three objects. GameObject.Find reaches them by name while they are
		// active.
		Make("RadarCameraMasked");
		Label("EnemiesCountLabel", "");
		// This widens the bar from the sprite's default width of 100.
		Make("PlayerHealthBar").AddComponent<UISprite>().width = 250;

		// Within 25 units of every spawn point, so that the enemies come near and fire.
		GameObject[] destinations = { Make("Destination1", new Vector3(0, 0, 10)), Make("Destination2", new Vector3(8, 0, 12)), Make("Destination3", new Vector3(-8, 0, 12)), Make("Destination4", new Vector3(4, 0, 18)) };
		// The kill bonuses are 50, 75, 100 and 50, and all four enemies share one destinations
		// array.
		game.enemyPackToInstantiate01 = new[] { Enemy(50, new Vector3(-10, 0, 40), destinations), Enemy(75, new Vector3(0, 0, 45), destinations), Enemy(100, new Vector3(10, 0, 40), destinations), Enemy(50, new Vector3(0, 0, 50), destinations) };

		// This dead troop is a live object in the scene, not a prefab.
		GameObject deadTroop = Make("EnemyTroopDead", new Vector3(5, 0, 30));
		deadTroop.AddComponent<Animator>();
		deadTroop.AddComponent<EnemyTroopDead>();
	}

	static GameObject Enemy(int killBonus, Vector3 position, GameObject[] destinations)
	{
		// Host.Copy renames each copy to "Enemy(Clone)".
		GameObject enemy = Host.Prefab(Make("Enemy", position));
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Animator>();
		enemy.AddComponent<NavMeshAgent>();
		EnemyController controller = enemy.AddComponent<EnemyController>();
		// Made at the enemy's position and then parented, the Gun ends at local offset zero.
		controller.gunAI = Make("Gun", position);
		controller.gunAI.transform.parent = enemy.transform;
		// Host.Copy clones object arrays but remaps only references inside the copied tree. So
		// every copy still aims at the scene's four destinations, while its gunAI points at its
		// own Gun.
		controller.agentDesitnationTarget = destinations;
		controller.killBonus = killBonus;
		return enemy;
	}

	static void GameOver()
	{
		GameOverController gameOver = Make("GameOverController").AddComponent<GameOverController>();
		// All four results start inactive. Only ScoreValue starts active.
		gameOver.missionCompleteLabel = Make("MissionCompleteLabel", false);
		gameOver.missionFailedLabel = Make("MissionFailedLabel", false);
		gameOver.nextButton = Make("NextButton", false);
		gameOver.highScoreLabe = Make("HighScoreLabel", false);
		gameOver.scoreValue = Label("ScoreValue", "");
	}
}

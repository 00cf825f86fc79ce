// The start: the host's part, which Unity plays in the real game. It builds each scene from the game's own
// scripts (objects named after the fields that hold them, placeholder art), loads Splash, runs frames of
// 1/60 s and reads one command a line from standard input. After each command it prints the scene's name
// and every text on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Batch;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	private static readonly List<GameObject> scene = new List<GameObject> ();

	public static void Main (string[] args)
	{
		// An optional platform name (IPhonePlayer) plays the game as on that platform.
		Start (null, args.Length > 0 ? Enum.Parse<RuntimePlatform> (args [0], true) : RuntimePlatform.Android);
		Console.Write (State ());
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			if (line.Trim ().Length > 0)
			{
				Console.WriteLine ("> " + line.Trim ());
				Console.Write (Run (line));
			}
	}

	/// <summary>Starts the game from the Splash scene; the saved game is kept in dataPath when one is given.</summary>
	public static void Start (string dataPath, RuntimePlatform platform)
	{
		Engine.Reset ();
		if (dataPath != null) Application.persistentDataPath = dataPath;
		Application.platform = platform;
		foreach (Action build in new Action[] { Splash, Game, Shop, Objects, Whales })
			Engine.AddScene (build.Method.Name, () => {
				scene.Clear ();
				build ();
			});
		Engine.Load ("Splash");
	}

	/// <summary>Carries out one command and tells what is on screen after it.</summary>
	public static string Run (string command)
	{
		string[] words = command.Trim ().Split (' ', 3, StringSplitOptions.RemoveEmptyEntries);
		string said = null;
		switch (words.Length < 2 && words [0] != "back" ? "" : words [0])
		{
		case "wait" when float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
			Frames ((int) Math.Round (seconds / Engine.FrameTime));
			break;
		case "tap":
			said = Tap (words [1]);
			Frames (1);
			break;
		case "swipe":
			said = Swipe (words [1]);
			break;
		case "hit":
			said = Hit (words [1]);
			Frames (1);
			break;
		case "back":
			Input.PressKey (KeyCode.Escape);
			Frames (1);
			break;
		case "offer" when words [1] != "GOLD" || words.Length > 2 && int.TryParse (words [2], out int gold):
			var offer = new Offer ();
			if (words [1] == "GOLD") offer.Resources.Add (new Resource { Reference = "GOLD", Quantity = int.Parse (words [2]) });
			else offer.Features.Add (new Feature { Reference = words [1], Value = words.Length > 2 ? words [2] : string.Empty });
			BatchPlugin.HandIn (offer);
			Frames (1);
			break;
		default:
			said = "commands: wait S, tap NAME, swipe up|down|left|right, hit NAME, back, offer GOLD N, offer NO_ADS TEXT, quit";
			break;
		}
		return (said == null ? string.Empty : said + "\n") + State ();
	}

	/// <summary>The scene's name, then each text on screen as name: text; a text whose image is hidden by its animator is left out.</summary>
	public static string State ()
	{
		var state = new StringBuilder ("scene: " + Engine.sceneName + "\n");
		foreach (GameObject go in Engine.Objects)
		{
			Text text = go.GetComponent<Text> ();
			Animator image = go.transform.parent?.GetComponent<Animator> ();
			if (image != null && image.GetCurrentAnimatorStateInfo (0).IsName ("hidden")) continue;
			if (text != null && text.isActiveAndEnabled && text.text.Length > 0) state.Append ("  " + go.name + ": " + text.text + "\n");
		}
		return state.ToString ();
	}

	// A scene that the last frame loaded gets one frame more, so its scripts have started when it is shown.
	private static void Frames (int count)
	{
		for (int i = 0; i < count && !Application.quitRequested; i++)
		{
			int loads = Engine.loads;
			Engine.Frame ();
			if (i == count - 1 && Engine.loads != loads) count++;
		}
	}

	private static string Tap (string name)
	{
		List<Button> buttons = Engine.Objects.Where (o => o.name == name).Select (o => o.GetComponent<Button> ()).Where (b => b != null).ToList ();
		Button button = buttons.FirstOrDefault (b => b.isActiveAndEnabled && b.interactable);
		if (button != null) button.onClick.Invoke ();
		else if (buttons.Count == 0) return "no button " + name;
		else if (!buttons [0].gameObject.activeInHierarchy) return name + " is not shown";
		else return name + (buttons [0].enabled ? " is not interactable" : " is disabled");
		return null;
	}

	private static string Swipe (string direction)
	{
		var directions = new Dictionary<string, Vector2> { { "up", new Vector2 (0, 200) }, { "down", new Vector2 (0, -200) }, { "left", new Vector2 (-200, 0) }, { "right", new Vector2 (200, 0) } };
		if (!directions.TryGetValue (direction, out Vector2 move)) return "swipe up, down, left or right";
		var from = new Vector2 (Screen.width / 2f, Screen.height / 2f);
		Input.SetTouch (from, TouchPhase.Began);
		Frames (1);
		Input.SetTouch (from + move, TouchPhase.Moved);
		Frames (1);
		Input.SetTouch (from + move, TouchPhase.Ended);
		Frames (1);
		return null;
	}

	// The whale meets NAME: its own collider, or with that off (the shield) its bubble's, must be on.
	private static string Hit (string name)
	{
		GameObject whale = Engine.Objects.FirstOrDefault (o => o.name == "Ballena");
		GameObject other = Engine.Objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		if (whale == null) return "no whale here";
		if (other == null || other.GetComponent<Collider2D> () == null || !other.GetComponent<Collider2D> ().enabled) return name + " has no collider on";
		if (!new [] { whale, whale.transform.GetChild (0).gameObject }.Any (o => o.activeInHierarchy && o.GetComponent<Collider2D> ().enabled)) return "the whale has no collider on";
		Engine.Collide (whale, other);
		return null;
	}

	// Scenes. What the names alone cannot wire is set by hand before Wire fills the rest.

	private static void Splash ()
	{
		Make ("camera", null, typeof (Camera), typeof (AudioListener), typeof (CameraSizeScript), typeof (BatchPlugin), typeof (SplashControllerScript));
		Make ("logo", null, typeof (SpriteRenderer), typeof (Animator), typeof (AudioSource), typeof (InitGameControllerScript));
		Wire ();
	}

	private static void Game ()
	{
		GameObject controller = Make ("gameController", null, typeof (GameControllerScript));
		controller.GetComponent<GameControllerScript> ().shake = 0.5f;
		Make ("camera", Make ("screen", null, typeof (Animator)).transform, typeof (Camera));
		Row ("mountains", "montana", -4f);
		Row ("backMountains", "backMontana", -2f);
		Make ("nube", Make ("clouds", null, typeof (NubesScript)).transform, typeof (SpriteRenderer), typeof (Animator), typeof (NubeScript));
		Make ("sun", null, typeof (SpriteRenderer)).SetActive (false);

		GameObject whale = Make ("Ballena", null, typeof (SpriteRenderer), typeof (Animator), typeof (Rigidbody2D), typeof (BoxCollider2D), typeof (BallenaScript));
		whale.GetComponent<Rigidbody2D> ().gravityScale = 0;
		Make ("Burbuja", whale.transform, typeof (Animator), typeof (CircleCollider2D)).SetActive (false);
		Make ("splash", whale.transform, typeof (Animator));
		GameObject enemy = Make ("BallenaEnemigo", null, typeof (SpriteRenderer), typeof (BoxCollider2D), typeof (BallenaEnemigoScript));
		enemy.transform.position = new Vector3 (30, -2.18f, 0);
		Make ("Tutorial1", enemy.transform, typeof (BoxCollider2D)).SetActive (false);
		Make ("Tutorial2", enemy.transform, typeof (BoxCollider2D)).SetActive (false);
		GameObject waves = Make ("Olas", null, typeof (BoxCollider2D), typeof (OlasScript));
		Make ("olas2", waves.transform).transform.position = new Vector3 (20.25f, 0, 0);
		// The pickup rides on a wave strip, so it passes x = -20 once a lap.
		GameObject pickup = Make ("bonusScript", Make ("olas1", waves.transform).transform, typeof (SpriteRenderer), typeof (Animator), typeof (CircleCollider2D), typeof (BonusScript));
		pickup.transform.position = new Vector3 (-1, -2.18f, 0);
		Make ("Tutorial3", null, typeof (BoxCollider2D)).SetActive (false);
		Make ("bonusTimeText", Make ("bonusImage", null, typeof (Image)).transform, typeof (Text));
		Make ("monedaScript", null, typeof (SpriteRenderer), typeof (CircleCollider2D), typeof (MonedaScript)).transform.position = new Vector3 (10, -2.18f, 0);
		Make ("cartel", null, typeof (SpriteRenderer), typeof (CartelScript)).transform.position = new Vector3 (6, 0, 0);
		CoinShower ();

		Group ("buttons", true, "shopButton", "objectsButton", "whaleButton", "leaderboardButton", "twitterButton", "settingsButton");
		Group ("settingsButtons", false, "soundButton", "remindersButton", "tutorialButton", "rateButton", "infoButton", "backSettingsButton");
		Make ("multiplierText", Make ("multiplierImage", null, typeof (Image)).transform, typeof (Text));
		Make ("multiplierSmallText", Make ("multiplierSmallImage", null, typeof (Image)).transform, typeof (Text));
		// The quit and sound hints show only while the game's `show` trigger plays, two seconds.
		GameObject exitImage = Make ("exitImage", null, typeof (Image));
		exitImage.GetComponent<Animator> ().runtimeAnimatorController = new RuntimeAnimatorController ("exit", "hidden").Add ("show", "shown", 2f);
		Make ("exitText", exitImage.transform, typeof (Text));
		// The hand shows with the tutorial's text; the short hint shows the text alone.
		Make ("tutorialHand", Make ("tutorialText", null, typeof (Text)).transform, typeof (Image));
		Button ("continueButton", null, "continueText", "continueMoneyText");
		Button ("continueVideoButton", null, "continueVideoText");
		Button ("earnCoinsButton", null, "earnCoinsText");
		Button ("rateUsButton", null, "rateUsText", "rateMoneyTextIcon");
		Button ("giftButton", null, "giftText");
		Button ("newWhaleButton", null, "newWhaleText");
		Button ("unlockButton", null, "unlockText");
		Button ("toLevelUpButton", null, "toLevelUpPointsText", "toLevelUpText");

		GameObject quickShop = Make ("quickShop", null, typeof (QuickShopControllerScript));
		Button ("bronzeButton", quickShop.transform, "bronzeMoneyText");
		Button ("silverButton", quickShop.transform, "silverMoneyText");
		Button ("goldButton", quickShop.transform, "goldMoneyText");
		Make ("waitText", quickShop.transform, typeof (Text));

		GameObject info = Make ("infoBlur", null, typeof (InfoBlurControllerScript));
		Button ("backButton", info.transform);
		Button ("deleteButton", info.transform);
		GameObject question = Make ("deleteText", info.transform, typeof (Text));
		Button ("deleteYesButton", question.transform, "deleteYesText");
		Button ("deleteNoButton", question.transform, "deleteNoText");
		Make ("developedByText", info.transform, typeof (Text));
		Make ("loveText", info.transform, typeof (Text));
		// The overlay's own leaderboard button, apart from the menu's.
		GameObject infoLeaderboard = Button ("leaderboardButton", info.transform);
		Button ("leaderboard2Button", info.transform);
		Button ("achievementsButton", info.transform);

		var blur = info.GetComponent<InfoBlurControllerScript> ();
		blur.leaderboardButton = infoLeaderboard.GetComponent<Button> ();
		blur.playButton = Find ("startButton", typeof (Button)).GetComponent<Button> ();
		blur.rateButton = Find ("rateUsButton").GetComponent<Button> ();
		blur.videoButton = Find ("earnCoinsButton").GetComponent<Button> ();
		blur.buyWhaleButton = Find ("newWhaleButton").GetComponent<Button> ();
		blur.moneyScoreText = Find ("moneyText", typeof (Text)).GetComponent<Text> ();
		whale.GetComponent<BallenaScript> ().bubble = Find ("Burbuja").transform;
		whale.GetComponent<BallenaScript> ().sea = waves.transform;
		pickup.GetComponent<BonusScript> ().tutorialCollider3 = Find ("Tutorial3").transform;
		Find ("backMountains").GetComponent<MontanasScript> ().montana = Find ("backMontana").transform;
		Wire ();
		// What the game only ever shows starts hidden, as in the game's scenes.
		foreach (string name in new [] { "quickShop", "infoBlur", "homeButton", "scoreText", "toNextLevelText", "maxScoreTextSmall", "continueButton", "continueVideoButton",
			"earnCoinsButton", "rateUsButton", "rateMoneyTextIcon", "giftButton", "newWhaleButton", "unlockButton", "toLevelUpButton", "finalScoreText", "newLevelText",
			"levelUpText", "tutorialText", "pauseButton", "waitText", "multiplierSmallImage" })
			Find (name).SetActive (false);
	}

	private static void Shop ()
	{
		Make ("camera", null, typeof (Camera));
		Make ("shopController", null, typeof (ShopControllerScript));
		Button ("bronzeButton", null, "bronzeMoneyText");
		Button ("silverButton", null, "silverMoneyText");
		Button ("goldButton", null, "goldMoneyText");
		Button ("adsButton", null, "adsMoneyText", "noAdsText");
		Button ("restoreButton", null, "restoreText");
		CoinShower ();
		Wire ();
		Find ("waitText").SetActive (false);
	}

	private static void Objects ()
	{
		Make ("camera", null, typeof (Camera));
		Make ("objectsController", null, typeof (ObjectsShopController));
		Button ("multiplierButton", null, "multiplierText", "multiplierPriceText");
		Button ("invisibleButton", null, "invisibleText", "invisiblePriceText");
		Button ("shieldButton", null, "shieldText", "shieldPriceText");
		Button ("tutorialButton", null, "tutorialText");
		Wire ();
		Find ("tutorialButton").SetActive (false);
	}

	private static void Whales ()
	{
		Make ("camera", null, typeof (Camera));
		Make ("whalesController", null, typeof (WhalesShopControllerScript));
		Make ("panel", null, typeof (ScrollRectSnap_CS));
		Make ("cartel", null, typeof (SpriteRenderer), typeof (CartelTiendaScript));
		Button ("buyButton", null, "priceText");
		Wire ();
	}

	// Building blocks.

	private static GameObject Make (string name, Transform parent, params Type[] components)
	{
		var go = new GameObject (name);
		scene.Add (go);
		foreach (Type type in components) Add (go, type);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	// A component, with what the game's scripts ask of its kind: buttons have an image with a placeholder
	// sprite, an animator and a sound; texts and images have an animator.
	private static Component Add (GameObject go, Type type)
	{
		Component component = go.GetComponent (type) ?? go.AddComponent (type);
		if (type == typeof (Button)) (go.GetComponent<Image> () ?? go.AddComponent<Image> ()).sprite = new Sprite (go.name);
		if (type == typeof (Button)) Add (go, typeof (AudioSource));
		if (type == typeof (Button) || type == typeof (Text) || type == typeof (Image)) Add (go, typeof (Animator));
		return component;
	}

	private static GameObject Button (string name, Transform parent, params string[] texts)
	{
		GameObject button = Make (name, parent, typeof (Button));
		foreach (string text in texts) Make (text, button.transform, typeof (Text));
		return button;
	}

	private static void Group (string name, bool shown, params string[] buttons)
	{
		GameObject group = Make (name, null);
		foreach (string button in buttons) Button (button, group.transform);
		group.SetActive (shown);
	}

	private static void Row (string name, string template, float speed)
	{
		GameObject row = Make (name, null, typeof (MontanasScript));
		row.GetComponent<MontanasScript> ().speed = speed;
		Make (template, row.transform, typeof (SpriteRenderer), typeof (MontanaScript)).GetComponent<MontanaScript> ().level = 1;
	}

	private static void CoinShower ()
	{
		GameObject shower = Make ("ganarMonedasScript", null, typeof (GanarMonedasScript));
		Make ("money", shower.transform, typeof (SpriteRenderer), typeof (Rigidbody2D)).GetComponent<Rigidbody2D> ().gravityScale = 0;
		shower.transform.position = new Vector3 (0, 6, 0);
		shower.SetActive (false);
	}

	// This scene's object of that name (any case), made when there is none; with a type, one that has it.
	private static GameObject Find (string name, Type type = null)
	{
		GameObject found = scene.FirstOrDefault (o => string.Equals (o.name, name, StringComparison.OrdinalIgnoreCase) && (type == null || o.GetComponent (type) != null));
		return found ?? Make (name, null, type == null || type == typeof (Transform) || type == typeof (GameObject) ? new Type [0] : new [] { type });
	}

	// As a scene file does, fills each empty field of each script: with the object named after the field,
	// else the script's own component of that kind, else a new object of that name; sprites and animator
	// controllers are blank placeholders.
	private static void Wire ()
	{
		for (int i = 0; i < scene.Count; i++)
			foreach (MonoBehaviour script in scene [i].GetComponents<MonoBehaviour> ())
				foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				{
					Type type = field.FieldType;
					if (field.DeclaringType.Assembly != typeof (GameControllerScript).Assembly || field.GetValue (script) as UnityEngine.Object != null || type.IsValueType) continue;
					if (type == typeof (Sprite)) field.SetValue (script, new Sprite (field.Name));
					else if (type == typeof (Sprite[])) field.SetValue (script, Enumerable.Range (0, 20).Select (n => new Sprite (field.Name + n)).ToArray ());
					else if (type == typeof (RuntimeAnimatorController[]))
						field.SetValue (script, Enumerable.Range (0, 20).Select (n => new RuntimeAnimatorController ("whale" + n, "Ballena_Sprite_").Add ("acelerar", "BallenaAcelerarAnimator", 1f)).ToArray ());
					else if (type == typeof (GameObject)) field.SetValue (script, Find (field.Name));
					else if (typeof (Component).IsAssignableFrom (type))
					{
						bool named = scene.Any (o => string.Equals (o.name, field.Name, StringComparison.OrdinalIgnoreCase));
						GameObject go = named || type == typeof (Transform) || script.GetComponent (type) == null ? Find (field.Name) : script.gameObject;
						field.SetValue (script, Add (go, type));
					}
				}
	}
}

// The engine's part, as each screen's scene would do it: builds the screen's objects, wired as
// in the scene, with blank placeholder art, then runs frames on commands read from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The arguments pick which screen to build. Each builder clears the scene and ends with one frame,
// so OnEnable and Start have already run before the first command is read.
if(args.Length == 1 && args[0] == "menu")
{
	Example.Menu();
}
else if(args.Length == 3 && args[0] == "game")
{
	Example.Game(int.Parse(args[1]), int.Parse(args[2]));
}
else
{
	Console.WriteLine("usage: menu | game BOOK LEVEL");
	return 1;
}
// An empty snapshot makes every object count as changed, so the first output lists the whole
// scene's state, then the time scale.
Console.Write(Example.Changes(new Dictionary<GameObject, string>()));
string line;
// Reading stops at the end of input, or once a frame has set Engine.quit (for example through
// Application.Quit from the exit dialog's yes button), even if more lines follow.
while(!Engine.quit && (line = Console.ReadLine()) != null)
{
	// A failing command prints only its exception message and the loop goes on; any frames it
	// already ran stay run. An exception thrown inside a game script arrives wrapped by
	// MethodInfo.Invoke, so the printed message is the wrapper's.
	try
	{
		Console.Write(Example.Command(line));
	}
	catch(Exception e)
	{
		Console.WriteLine(e.Message);
	}
}
return 0;

/// <summary>
/// Builds each screen by hand and turns text commands into input and frames. It reports what
/// changed by comparing one state string per object before and after each command.
/// </summary>
public static class Example
{
	/// <summary>
	/// The main menu screen, its background, exit dialog and the screens it opens
	/// </summary>
	public static void Menu()
	{
		// NewScene clears the objects, the pending Invokes and the quit flag, and resets the
		// clocks and the time scale. Because of this, building a second screen keeps nothing from
		// the first.
		Engine.NewScene();
		// The fader's object is the first one created, and Frame calls OnEnable in object order.
		// So the fader's static instance is set before any later behaviour can fade. Alpha 1
		// starts the menu black.
		Fader(1.0f);
		GameObject music = Add("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundMusic>();
		// The menu camera's object also carries PlayButtonScreen and is the target of its buttons.
		// A press reaches the screen's private handlers through SendMessage's lookup by name.
		tk2dCamera view = Camera("menu");
		GameObject menu = view.gameObject;
		PlayButtonScreen screen = menu.AddComponent<PlayButtonScreen>();
		screen.playButton = Button("playButton", menu, menu, "OnPlayButtonPressed");
		screen.infoButton = Button("infoButton", menu, menu, "OnAboutButtonPressed");
		screen.quitButton = Button("quitButton", menu, menu, "OnExitButtonPressed");
		screen.gameCompleteButton = Button("gameCompleteButton", menu, menu, "OnGameCompleteButtonPressed");
		screen.soundButton = Button("soundButton", menu, menu, "ToggleSound").GetComponent<tk2dAnimatedSprite>();
		screen.background = Camera("background");
		screen.background.gameObject.AddComponent<PlayButtonScreenBackgroundRotator>();
		for(int i = 1; i <= 3; i++)
		{
			// Only bg1 starts opaque; bg2 and bg3 start at alpha 0. Assigning to color.a in place
			// compiles because color is a field. Through a property, C# would reject changing a
			// member of the returned copy.
			Sprite("bg" + i, screen.background.gameObject).color.a = i == 1 ? 1.0f : 0.0f;
		}
		screen.badfly = Sprite("badfly", menu).gameObject.AddComponent<PlayButtonScreenBadfly>();
		screen.badfly.viewCamera = view;
		tk2dAnimatedSprite mouse = Sprite("mouse", menu);
		// With 3 frames at 10 frames a second, the blink clip lasts 0.3 s, which is about 20
		// frames of 1/64 s.
		mouse.clip = "mouse-blink";
		mouse.frames = 3;
		mouse.gameObject.AddComponent<Animation>();
		screen.mouseChar = mouse.gameObject.AddComponent<PlayButtonScreenMouseChar>();
		screen.mouseChar.viewCamera = view;
		screen.exitConfirmationScreen = Add("exitDialog").AddComponent<QuitConfirmationDialogScreen>();
		GameObject dialog = screen.exitConfirmationScreen.gameObject;
		screen.exitConfirmationScreen.playButtonScreen = screen;
		Button("yesButton", dialog, dialog, "OnYesButtonPressed");
		Button("noButton", dialog, dialog, "OnNoButtonPressed");
		// The dialog is switched off before the first frame. The active setter calls nothing while
		// the scene isn't running, and Frame skips objects that aren't live, so its behaviour gets
		// neither OnEnable nor Start until it is shown.
		dialog.SetActiveRecursively(false);
		// Screens opened later are cameras created inactive. Activating chapterSelection later
		// calls ChapterSelectionScreen.OnEnable at once.
		screen.chapterSelectionCamera = Camera("chapterSelection", false);
		screen.chapterSelectionCamera.gameObject.AddComponent<ChapterSelectionScreen>();
		screen.gameCompleteScreenCamera = Camera("gameComplete", false);
		screen.creditsCamera = Camera("credits", false);
		Engine.Frame();
	}
	
	/// <summary>
	/// The gameplay screen at the level that the level selection screen would set
	/// </summary>
	public static void Game(int book, int level)
	{
		Engine.NewScene();
		// The level is set before the first frame, as the level selection screen would set it.
		// Changes reports it on the game object's line through Main.
		LevelLoader.currentBook = book;
		LevelLoader.currentLevel = level;
		// Alpha 0 starts this screen already clear.
		Fader(0.0f);
		Main main = Camera("game").gameObject.AddComponent<Main>();
		GameObject game = main.gameObject;
		main.shooter = Add("shooter", game).AddComponent<Shooter>();
		main.shooter.cheese = Sprite("cheese", game).gameObject.AddComponent<Cheese>();
		// Without parentGame, the cheese's collisions could not reach the shooter's bounce and
		// destroy events.
		main.shooter.cheese.parentGame = main;
		main.level = Add("level", game);
		for(int i = 1; i <= 3; i++)
		{
			// Each coin is a child of level, which RetryGame reactivates. Each gets a Collider so
			// that "send cheese OnTriggerEnter coinN" can pass it to Cheese, and CollectCoin then
			// deactivates that coin.
			Sprite("coin" + i, main.level).gameObject.AddComponent<Collider>();
		}
		Button("pauseButton", game, game, "OnPauseButtonPressed");
		main.hud = Add("hud", game).AddComponent<Hud>();
		GameObject hud = main.hud.gameObject;
		main.hud.coin1 = Sprite("hudCoin1", hud);
		main.hud.coin2 = Sprite("hudCoin2", hud);
		main.hud.coin3 = Sprite("hudCoin3", hud);
		foreach(tk2dAnimatedSprite coin in new[] { main.hud.coin1, main.hud.coin2, main.hud.coin3 })
		{
			coin.clip = "coin";
			// Five frames at 10 a second play for 0.5 s and stop on frame 4.
			coin.frames = 5;
		}
		main.hud.ammoAnchor = Add("ammo", hud).AddComponent<tk2dCameraAnchor>();
		for(int i = 1; i <= 5; i++)
		{
			Sprite("ammo" + i, main.hud.ammoAnchor.gameObject);
		}
		main.hud.bounceCounterText = Add("bounceText", hud).AddComponent<tk2dTextMesh>();
		main.hud.bounceCounterText.gameObject.AddComponent<Animation>();
		main.hud.bounceCounterSprite = Sprite("bounceCounter", hud);
		main.pauseMenuDialog = Add("pauseDialog", game).AddComponent<PauseMenuDialog>();
		GameObject dialog = main.pauseMenuDialog.gameObject;
		main.pauseMenuDialog.parentGame = main;
		main.pauseMenuDialog.resumeButton = Button("resumeButton", dialog, dialog, "OnResumeButtonPressed");
		main.pauseMenuDialog.retryButton = Button("retryButton", dialog, dialog, "OnRetryGameButtonPressed");
		main.pauseMenuDialog.nextLevelButton = Button("nextLevelButton", dialog, dialog, "OnNextLevelButtonPressed");
		main.pauseMenuDialog.levelSelectionButton = Button("levelSelectionButton", dialog, dialog, "OnLevelSelectionScreenButtonPressed");
		// The pause dialog starts hidden. Main.OnPauseButtonPressed shows it and sets the time
		// scale to 0.
		dialog.SetActiveRecursively(false);
		main.levelSelectionCamera = Camera("levelSelection", false);
		Engine.Frame();
	}
	
	/// <summary>
	/// Runs one command and tells what changed
	/// </summary>
	public static string Command(string line)
	{
		Dictionary<GameObject, string> before = Engine.objects.ToDictionary(o => o, State);
		// Splitting drops repeated spaces. A blank line gives no first word and falls to the usage
		// message, while a missing argument throws IndexOutOfRangeException.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(words.FirstOrDefault())
		{
		case "wait":
			// Run rounds up to whole frames of 1/64 s: "wait 1" runs 64 frames and "wait 0.01"
			// runs 1. The invariant culture makes "0.5" parse the same in every locale.
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			// Press does nothing on a button whose object is inactive. The frame after it still
			// runs, so Updates and due Invokes follow every click.
			Find(words[1]).GetComponent<tk2dButton>().Press();
			Engine.Frame();
			break;
		case "key":
			// Only Escape and Menu parse. Frame clears the key at its end, so the press is seen
			// for exactly one frame.
			Input.keyDown = Enum.Parse<KeyCode>(words[1]);
			Engine.Frame();
			break;
		case "mouse":
			// "down" sets button 0 down, and "up" sets button 0 up. Any other word leaves both at
			// -1 and just runs a frame.
			Input.mouseButtonDown = words[1] == "down" ? 0 : -1;
			Input.mouseButtonUp = words[1] == "up" ? 0 : -1;
			Engine.Frame();
			break;
		case "send":
			// Physics and animation events reach active objects only
			GameObject target = Find(words[1]);
			if(target.active)
			{
				// The optional third object's Collider is passed only to a handler that takes a
				// parameter. An object without a Collider passes null.
				target.SendMessage(words[2], words.Length > 3 ? Find(words[3]).GetComponent<Collider>() : null);
			}
			Engine.Frame();
			break;
		default:
			throw new ArgumentException("commands: wait SECONDS, click OBJECT, key Escape|Menu, mouse down|up, send OBJECT MESSAGE [OTHER]");
		}
		return Changes(before);
	}
	
	/// <summary>
	/// Each object whose state is not as before, and the time scale
	/// </summary>
	public static string Changes(Dictionary<GameObject, string> before)
	{
		// An object is listed if it is new since the snapshot or its state string differs. Lines
		// come in creation order.
		string changes = string.Concat(Engine.objects.Select(o => (o, state: State(o))).Where(s => !before.ContainsKey(s.o) || before[s.o] != s.state).Select(s => s.o.name + ": " + s.state + "\n"));
		return changes + "time scale " + Number(Time.timeScale) + (Engine.quit ? "\nquit\n" : "\n");
	}
	
	public static GameObject Find(string name)
	{
		// When names repeat, the earliest created object is returned.
		return Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);
	}
	
	/// <summary>
	/// For example, the menu's fader at start reads "active, shown, alpha 1, at (0, 0)". Its
	/// animated sprite counts as a tk2dSprite, and it has no clip, so no clip part is added.
	/// </summary>
	private static string State(GameObject o)
	{
		List<string> state = new List<string> { o.active ? "active" : "inactive" };
		if(o.renderer != null)
		{
			state.Add(o.renderer.enabled ? "shown" : "hidden");
		}
		tk2dSprite sprite = o.GetComponent<tk2dSprite>();
		if(sprite != null)
		{
			state.Add("alpha " + Number(sprite.color.a) + (sprite.flippedX ? " flipped" : ""));
		}
		tk2dAnimatedSprite animated = o.GetComponent<tk2dAnimatedSprite>();
		if(animated?.clip != null)
		{
			state.Add("clip " + animated.clip + " frame " + animated.frame + (animated.isPlaying ? " playing" : ""));
		}
		Animation animation = o.GetComponent<Animation>();
		if(animation != null)
		{
			state.Add("animation" + (animation.clip == null ? "" : " " + animation.clip) + (animation.isPlaying ? " playing" : " stopped"));
		}
		if(o.GetComponent<Main>() != null)
		{
			state.Add("book " + LevelLoader.currentBook + " level " + LevelLoader.currentLevel);
		}
		tk2dTextMesh text = o.GetComponent<tk2dTextMesh>();
		if(text != null)
		{
			state.Add("text \"" + text.shownText + "\"");
		}
		tk2dButton button = o.GetComponent<tk2dButton>();
		if(button != null)
		{
			state.Add(button.enabled ? "button enabled" : "button disabled");
		}
		AudioSource audio = o.GetComponent<AudioSource>();
		if(audio != null)
		{
			state.Add(audio.isPlaying ? "music playing" : "music stopped");
		}
		Vector3 turn = o.transform.rotation.eulerAngles;
		state.Add("at (" + Number(o.transform.position.x) + ", " + Number(o.transform.position.y) + ")");
		// Rotation about z is never reported.
		if(turn.x != 0 || turn.y != 0)
		{
			state.Add("turned (" + Number(turn.x) + ", " + Number(turn.y) + ")");
		}
		return string.Join(", ", state);
	}
	
	private static string Number(float value)
	{
		// This gives at most two decimals with trailing zeros dropped: 0.5 gives "0.5", 1 gives
		// "1", and 0.015625 gives "0.02".
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
	
	private static GameObject Add(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		// A null parent leaves the object at the root. The GameObject constructor has already
		// registered it in Engine.objects.
		o.transform.parent = parent?.transform;
		return o;
	}
	
	private static tk2dCamera Camera(string name, bool active = true)
	{
		tk2dCamera camera = Add(name).AddComponent<tk2dCamera>();
		camera.ScaledResolution = new Vector2(960, 640);
		// Setting this before the scene runs calls no OnEnable or OnDisable.
		camera.gameObject.active = active;
		return camera;
	}
	
	/// <summary>
	/// A sprite of blank placeholder art, 100 units square
	/// </summary>
	private static tk2dAnimatedSprite Sprite(string name, GameObject parent)
	{
		GameObject o = Add(name, parent);
		// bounds is a field of struct type, so its size is set in place on the renderer.
		o.AddComponent<Renderer>().bounds.size = new Vector3(100, 100, 0);
		return o.AddComponent<tk2dAnimatedSprite>();
	}
	
	private static tk2dButton Button(string name, GameObject parent, GameObject target, string message)
	{
		tk2dButton button = Sprite(name, parent).gameObject.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return button;
	}
	
	/// <summary>
	/// The screen fader's black sprite, first so that it is ready for the screens
	/// </summary>
	private static void Fader(float alpha)
	{
		tk2dAnimatedSprite fader = Sprite("fader", null);
		fader.color = new Color(0, 0, 0, alpha);
		fader.gameObject.AddComponent<ScreenFader>();
	}
}

// Stands in for Unity's player, the engine's host part: it builds the game's four scenes in code from the
// classes of src/, setting their public fields as the editor would, and feeds them typed input, one
// command a line. Art and sound are named placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	/// <summary>
	/// Piece prefab i: width x height, then its cells as x,y from the bottom-left cell.
	/// </summary>
	private static readonly string[] Shapes = {
		"1x1 0,0",
		"2x2 0,0 1,0 0,1 1,1",
		"2x3 1,0 0,1 1,1 0,2",
		"3x2 0,0 1,0 1,1 2,1",
		"4x1 0,0 1,0 2,0 3,0",
		"1x4 0,0 0,1 0,2 0,3",
		"3x2 0,0 1,0 2,0 0,1 2,1",
		"2x3 0,0 1,0 0,1 0,2 1,2",
		"3x2 0,0 2,0 0,1 1,1 2,1",
		"2x3 0,0 1,0 1,1 0,2 1,2",
		"2x3 0,0 1,0 0,1 0,2",
		"3x2 0,0 0,1 1,1 2,1",
		"2x3 1,0 1,1 0,2 1,2",
		"3x2 0,0 1,0 2,0 2,1",
		"2x3 0,0 0,1 1,1 0,2",
		"3x2 1,0 0,1 1,1 2,1",
		"2x3 1,0 0,1 1,1 1,2",
		"3x2 0,0 1,0 2,0 1,1",
	};

	/// <summary>
	/// Reads commands from standard input until input ends or Application.Quit sets Engine.HasQuit.
	/// HasQuit is checked before each read, so no line is read after a quit.
	/// </summary>
	public static void Main(){
		Start();
		string Line;
		while (!Engine.HasQuit && (Line = Console.ReadLine()) != null){
			Command(Line);
		}
	}

	/// <summary>
	/// A new engine with the SharedObject, which keeps itself across scenes, and then scene 0.
	/// </summary>
	public static void Start(){
		Engine.Reset();
		// The array's index is the number Application.LoadLevel takes: 0 is the menu, 1 the level
		// picker, 2 the board and 3 help. Engine.Frame calls the builder at that index after it
		// has cleared the old scene.
		Engine.Scenes = new Action[] { Menu, LevelPicker, Board, Help };
		// The SharedObject is made before the menu, so it comes first in Engine.Objects and its
		// Start runs before the menu's in the first frame. Its tag lets scripts find it with
		// FindGameObjectWithTag.
		GameObject Shared = new GameObject("SharedObject");
		Shared.tag = "SharedObject";
		Shared.AddComponent(typeof(SharedObject));
		// The menu is built directly rather than through LoadLevel, so Application.loadedLevel
		// keeps the 0 that Reset set.
		Menu();
		Engine.Frame();
	}

	/// <summary>
	/// Runs one typed command. After click, drag and key, two seconds of frames go by.
	/// </summary>
	public static void Command(string Line){
		// Empty entries are dropped, so extra spaces do no harm and a blank line gives no words at
		// all.
		string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A missing word, a number float.Parse rejects or an unknown key name throws inside
		// Safely, which prints the error and keeps the session running.
		Engine.Safely(() => {
			switch (Words.Length == 0 ? "" : Words[0]){
			case "":
				return;
			case "click":
				// The rest of the line is joined back so that a name with spaces can still match.
				Click(string.Join(" ", Words, 1, Words.Length - 1));
				break;
			case "drag":
				// A drag takes three frames. Began at the start point lets Engine.Frame pick the
				// object under it and send OnMouseDown. Moved carries the touch to the end point,
				// and Ended at that same point sends OnMouseUp to the pressed object.
				Touch(TouchPhase.Began, Number(Words[1]), Number(Words[2]));
				Touch(TouchPhase.Moved, Number(Words[3]), Number(Words[4]));
				Touch(TouchPhase.Ended, Number(Words[3]), Number(Words[4]));
				// Cleared so that the following frames see no touch; a leftover Ended touch would
				// keep GetButtonUp true.
				Input.Touches.Clear();
				break;
			case "key":
				// The key is down for exactly one frame, so GetKeyDown is true only in that frame.
				Input.KeysDown.Add(Enum.Parse<KeyCode>(Words[1]));
				Engine.Frame();
				Input.KeysDown.Clear();
				break;
			case "wait":
				// wait runs only its own frames and skips the two seconds below.
				Run(Number(Words[1]));
				return;
			case "show":
				Show();
				return;
			default:
				Console.WriteLine("unknown command " + Words[0] + ": click NAME, drag X1 Y1 X2 Y2, key Escape, wait SECONDS or show");
				return;
			}
			// Two seconds are 120 frames at Time.deltaTime's 1/60. A scene load that a handler
			// asked for happens at the end of the first of these frames, and any tween shorter
			// than two seconds finishes.
			Run(2);
		});
	}

	/// <summary>
	/// With the invariant culture, "1.5" reads as one and a half whatever the machine's locale.
	/// </summary>
	private static float Number(string Word){
		return float.Parse(Word, CultureInfo.InvariantCulture);
	}

	private static void Run(float Seconds){
		// A frame runs while Frame is below Seconds * 60, so a fraction rounds up: wait 0.01 gives
		// 0.6 and so one frame, and wait 1.5 gives 90. A quit stops the loop early.
		for (int Frame = 0; Frame < Seconds * 60 && !Engine.HasQuit; Frame++){
			Engine.Frame();
		}
	}

	private static void Touch(TouchPhase Phase, float X, float Y){
		Input.Touches.Clear();
		Input.Touches.Add(new Touch { phase = Phase, position = new Vector2(X, Y) });
		Engine.Frame();
	}

	/// <summary>
	/// Presses the button on screen whose object name or label is the given name.
	/// </summary>
	private static void Click(string Name){
		foreach (GameObject Found in Engine.Objects.ToArray()){
			Button Button = (Button)Found.GetComponent(typeof(Button));
			// A button counts only while it is active and its world x is within 6.5 of the centre,
			// so a button whose group has moved aside is passed over. Back at -4 and Sound at 4
			// are inside. The first match in creation order is pressed.
			if (Button != null && Found.activeSelf && Mathf.Abs(Found.transform.position.x) <= 6.5f){
				// GetComponentInChildren also reaches the child Label that ButtonGroup gives each
				// level button. So "click 1" matches by label text, while the object's name is
				// Level1Button1.
				Text Label = (Text)Button.GetComponentInChildren(typeof(Text));
				if (Found.name == Name || (Label != null && Label.text == Name)){
					Button.onClick.Invoke();
					return;
				}
			}
		}
		// Nothing is pressed, but Command still runs its two seconds afterwards.
		Console.WriteLine("no button " + Name + " on screen");
	}

	private static void Show(){
		// Prefabs are not in Engine.Objects, so only scene objects and their clones are listed, in
		// creation order.
		foreach (GameObject Found in Engine.Objects){
			if (!Found.activeSelf){
				continue;
			}
			Vector3 Position = Found.transform.position;
			string Line = Found.name + " at (" + Format(Position.x) + ", " + Format(Position.y) + ") scale " + Format(Found.transform.localScale.x);
			Text Text = (Text)Found.GetComponent(typeof(Text));
			Image Image = (Image)Found.GetComponent(typeof(Image));
			Animator Animator = (Animator)Found.GetComponent(typeof(Animator));
			if (Text != null){
				Line += " text \"" + Text.text + "\"";
			}
			if (Image != null && Image.sprite != null){
				Line += " sprite " + Image.sprite.name;
			}
			if (Animator != null && Animator.LastTrigger != null){
				Line += " trigger " + Animator.LastTrigger;
			}
			Console.WriteLine(Line);
		}
	}

	private static string Format(float Value){
		// Prints at most two decimals and drops trailing zeros: 0.9 prints "0.9", 2.0 prints "2"
		// and 0.333 prints "0.33".
		return Value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	private static GameObject Make(string Name, float X, float Y){
		// The GameObject constructor adds the object to Engine.Objects, so it joins the scene
		// being built. With no parent, position also sets its local position.
		GameObject Made = new GameObject(Name);
		Made.transform.position = new Vector3(X, Y, 0);
		return Made;
	}

	private static Button MakeButton(string Name, float X, float Y){
		return (Button)Make(Name, X, Y).AddComponent(typeof(Button));
	}

	/// <summary>
	/// A button with the sprite on its Image as the scene shows it.
	/// </summary>
	private static Button MakeSoundButton(){
		Button Sound = MakeButton("Sound", 4, 8);
		// The Image lets the controller put MuteSprite or SoundSprite on the button, and Show
		// prints that sprite's name.
		Sound.gameObject.AddComponent(typeof(Image));
		return Sound;
	}

	private static AudioClip[] Clips(params string[] Names){
		// Each clip is only a name; AudioSource.Play prints it, as in "sound solved".
		AudioClip[] Made = new AudioClip[Names.Length];
		for (int Index = 0; Index < Names.Length; Index++){
			Made[Index] = new AudioClip { name = Names[Index] };
		}
		return Made;
	}

	private static void Menu(){
		Console.WriteLine("scene 0: menu");
		GameObject Holder = new GameObject("MenuController");
		MenuController Menu = (MenuController)Holder.AddComponent(typeof(MenuController));
		Holder.AddComponent(typeof(AudioSource));
		Menu.Clips = Clips("music", "click");
		// Each inner array is one row of letter objects; "RA" is a single object named LetterRA.
		string[][] Words = { new[] { "P", "L", "A", "Y" }, new[] { "H", "O", "W" }, new[] { "R", "RA", "T", "E" } };
		for (int Row = 0; Row < Words.Length; Row++){
			for (int Index = 0; Index < Words[Row].Length; Index++){
				// x = Index - Length / 2 + 0.5 centres each row on 0: four letters sit at -1.5,
				// -0.5, 0.5 and 1.5, and three at -1, 0 and 1. The rows sit at y 2, 0 and -2, the
				// heights of the Play, How and Rate buttons.
				GameObject Letter = Make("Letter" + Words[Row][Index], Index - Words[Row].Length / 2.0f + 0.5f, 2 - Row * 2);
				// Each letter is tagged with its own name, and its Animator keeps the last
				// trigger, which Show prints.
				Letter.tag = Letter.name;
				Letter.AddComponent(typeof(Animator));
			}
		}
		MakeButton("Play", 0, 2).onClick.AddListener(Menu.PlayMenuPressed);
		MakeButton("How", 0, 0).onClick.AddListener(Menu.HowMenuPressed);
		MakeButton("Rate", 0, -2).onClick.AddListener(Menu.RateMenuPressed);
	}

	private static void LevelPicker(){
		Console.WriteLine("scene 1: level picker");
		GameObject Holder = new GameObject("LevelController");
		LevelController Levels = (LevelController)Holder.AddComponent(typeof(LevelController));
		Holder.AddComponent(typeof(AudioSource));
		Levels.Clips = Clips("music", "click");
		Levels.BackButton = MakeButton("Back", -4, 8);
		Levels.BackButton.onClick.AddListener(Levels.BackButtonPressed);
		Levels.SoundButton = MakeSoundButton();
		Levels.SoundButton.onClick.AddListener(Levels.VolumeButtonPressed);
		// Each group gets its own click handler, and the out argument fills the controller's
		// matching button array.
		Levels.Level1ButtonGroup = ButtonGroup(1, Levels.Level1ButtonClicked, out Levels.Level1Buttons);
		Levels.Level2ButtonGroup = ButtonGroup(2, Levels.Level2ButtonClicked, out Levels.Level2Buttons);
		Levels.Level3ButtonGroup = ButtonGroup(3, Levels.Level3ButtonClicked, out Levels.Level3Buttons);
		Levels.MuteSprite = new Sprite { name = "mute" };
		Levels.SoundSprite = new Sprite { name = "sound" };
		Levels.SolvedPuzzleCoinSprite = new Sprite { name = "solved coin" };
		Levels.UnSolvedPuzzleCoinSprite = new Sprite { name = "unsolved coin" };
	}

	/// <summary>
	/// 25 buttons laid out 5 by 5 inside their group, each with an Image and a child Text.
	/// </summary>
	private static Transform ButtonGroup(int Group, Action<Button> Clicked, out Button[] Buttons){
		GameObject Holder = new GameObject("Level" + Group + "ButtonGroup");
		Buttons = new Button[25];
		for (int Index = 0; Index < 25; Index++){
			// Index 0 sits at (-4.8, 4.8), index 7 (column 2, row 1) at (0, 2.4) and index 24 at
			// (4.8, -4.8), 2.4 apart. The position is set before the parent, and the parent setter
			// keeps localPosition, so these become offsets within the group and the buttons follow
			// when the group moves.
			Button Button = MakeButton("Level" + Group + "Button" + (Index + 1), -4.8f + Index % 5 * 2.4f, 4.8f - Index / 5 * 2.4f);
			Button.transform.parent = Holder.transform;
			Button.gameObject.AddComponent(typeof(Image));
			new GameObject("Label").AddComponent(typeof(Text)).transform.parent = Button.transform;
			// Button is declared inside the loop, so each listener captures its own button and
			// passes it to the group's handler.
			Button.onClick.AddListener(() => Clicked(Button));
			Buttons[Index] = Button;
		}
		return Holder.transform;
	}

	private static void Board(){
		Console.WriteLine("scene 2: game board");
		// The tests compute board cells from this point, at 1.8 units a cell.
		GameObject Holder = Make("GameController", -4.5f, -6.5f);
		// The tag lets FindGameObjectWithTag find the controller, as the tests do.
		Holder.tag = "GameController";
		GameController Game = (GameController)Holder.AddComponent(typeof(GameController));
		Holder.AddComponent(typeof(AudioSource));
		Game.Clips = Clips("drop", "solved");
		Game.BackButton = MakeButton("Back", -4, 8);
		Game.BackButton.onClick.AddListener(Game.BackButtonPressed);
		Game.SoundButton = MakeSoundButton();
		Game.SoundButton.onClick.AddListener(Game.VolumeButtonPressed);
		Game.PuzzleTitleText = (Text)Make("Title", 0, 9).AddComponent(typeof(Text));
		Game.PuzzleLockImage = (Image)Make("Lock", 0, 8).AddComponent(typeof(Image));
		Game.MuteSprite = new Sprite { name = "mute" };
		Game.SoundSprite = new Sprite { name = "sound" };
		Game.PuzzleLockSprite = new Sprite { name = "lock" };
		Game.PuzzleOpenedSprite = new Sprite { name = "opened lock" };
		// Both arrays share the indices of Shapes, so a number in a puzzle layout picks the
		// matching piece and shadow.
		Game.PuzzleShapePrefabs = new Transform[Shapes.Length];
		Game.PuzzleShadowPrefabs = new Transform[Shapes.Length];
		for (int Index = 0; Index < Shapes.Length; Index++){
			string[] Cells = Shapes[Index].Split(' ');
			GameObject Piece = Prefab("Piece " + Index);
			PuzzleShape Shape = (PuzzleShape)Piece.AddComponent(typeof(PuzzleShape));
			// Subtracting '0' reads a single digit from a fixed place: "2x3" gives width 2 and
			// height 3, and the cell "1,0" gives (1, 0). So only sizes and coordinates up to 9 can
			// be written.
			Shape.WidthInCells = Cells[0][0] - '0';
			Shape.HeightInCells = Cells[0][2] - '0';
			Shape.ShapeInCells = new List<Vector2>();
			for (int Cell = 1; Cell < Cells.Length; Cell++){
				Shape.ShapeInCells.Add(new Vector2(Cells[Cell][0] - '0', Cells[Cell][2] - '0'));
			}
			// 2 units a cell: 1.8 on the board at ShapeFinalScale 0.9.
			((BoxCollider2D)Piece.AddComponent(typeof(BoxCollider2D))).size = new Vector2(2 * Shape.WidthInCells, 2 * Shape.HeightInCells);
			Game.PuzzleShapePrefabs[Index] = Piece.transform;
			// The shadow prefab is a bare named object with no components.
			Game.PuzzleShadowPrefabs[Index] = Prefab("Shadow " + Index).transform;
		}
	}

	/// <summary>
	/// A prefab is not in the scene; only its clones are.
	/// </summary>
	private static GameObject Prefab(string Name){
		GameObject Made = new GameObject(Name);
		// Outside Engine.Objects, the prefab gets no Start or Update calls, is never hit by a
		// touch, is not shown and is left alone by scene loads. Instantiate puts copies of it into
		// the scene.
		Engine.Objects.Remove(Made);
		return Made;
	}

	private static void Help(){
		Console.WriteLine("scene 3: help");
		HelpController Help = (HelpController)new GameObject("HelpController").AddComponent(typeof(HelpController));
		// Help's only button is Back, wired to the controller's BackPressed.
		MakeButton("Back", -4, 8).onClick.AddListener(Help.BackPressed);
	}
}

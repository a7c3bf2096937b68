// Plays the engine's part for the game's scripts: loads the splash, runs frames of 1/50 s, loads
// each scene a script asks for, and reads typed commands, one a line, printing what each changed.
// "help" lists the commands. Debug.Log output is shown with --log.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// The first word of each line is the name that Do switches on, so this text and the cases
	/// there must change together.
	/// </summary>
	const string Help = @"frames N            run N frames
click NAME          click an object, as the widget kit does
hover NAME          point at an object
send METHOD         send a method to the menu's camera, as a menu button does
slider NAME VALUE   set a slider
type NAME TEXT      type into an input
key KEYCODE         press a key for the next frame (Tab, Return, Escape, U, LeftControl, RightControl)
button NAME         press a button for the next frame (MenuGoBack, MenuItemSelect, XboxRightBumper, ...)
axis NAME VALUE     hold an axis for the next frame (Vertical, Horizontal, Xbox_LeftStick_Hor, ...)
mouse X Y           move the mouse
mouseclick          press the left mouse button for the next frame
enter|stay|exit ZONE  a zone entering, staying in or leaving the selected marble's trigger
gui CAPTION         press an OnGUI button for the next frame
show NAME           show an object
quit";

	public static void Main(string[] args)
	{
		// Makes float.Parse in the slider, axis and mouse commands read "0.5" with a dot, and
		// makes State print alpha with a dot, on any machine locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Script logging stays silent unless the --log flag is given anywhere in the arguments.
		UnityEngine.Debug.enabled = Array.IndexOf(args, "--log") >= 0;
		Scenes.Load("Splash");
		Console.WriteLine("Splash loaded. Type help for the commands.");
		string line;
		// The loop ends when a script requests quit, when input runs out, or when Do returns
		// false.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			// The line is split into at most three words, so the last one keeps its inner spaces.
			// For example, "type Create_Username my name" gives arg "Create_Username" and rest "my
			// name".
			string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// The load count, every object's state and the drawn GUI captions are taken before the
			// command, so that only what it changed is printed afterwards.
			int loads = Scenes.loads;
			Dictionary<GameObject, string> states = Snapshot(Host.Objects());
			List<string> drawn = new List<string>(GUI.drawn);
			try
			{
				if (!Do(words)) break;
			}
			catch (Exception e)
			{
				// Parse errors and Find's "no object named" errors are printed here, and the loop
				// reads the next line.
				Console.WriteLine("error: " + e.Message);
			}
			// After a load, the old objects are gone and a state diff would mean nothing, so only
			// the scene is named. Level 0 is printed as the menu's name.
			if (Scenes.loads != loads)
				Console.WriteLine("loaded scene " + (Application.loadedLevel == 0 ? Scenes.Menu : Application.loadedLevel.ToString()));
			else
				PrintChanges(states, Snapshot(Host.Objects()));
			// Joining the captions is a cheap way to compare both lists in order.
			if (string.Join("|", drawn) != string.Join("|", GUI.drawn))
				Console.WriteLine("GUI: " + string.Join(" | ", GUI.drawn));
		}
		Console.WriteLine(Application.quitRequested ? "The game quit." : "Bye.");
	}

	/// <summary>
	/// Returns false only for quit. Any other command, including an unknown one, returns true.
	/// </summary>
	static bool Do(string[] w)
	{
		string arg = w.Length > 1 ? w[1] : string.Empty;
		string rest = w.Length > 2 ? w[2] : string.Empty;
		switch (w[0])
		{
			case "help": Console.WriteLine(Help); break;
			case "quit": return false;
			// "frames 0" and negative counts run no frame. The loop also stops early once Run
			// reports that the game has quit.
			case "frames":
				// Paced as the engine would, so work on other threads has its time.
				for (int i = int.Parse(arg); i > 0 && Scenes.Run(1); i--)
					System.Threading.Thread.Sleep(20);
				break;
			case "click": Console.WriteLine(Scenes.Click(Find(arg)) ? "clicked" : "not clickable"); break;
			case "hover": Find(arg).SendMessage("OnHover", true); break;
			case "send": GameObject.Find("Main Camera").SendMessage(arg); break;
			// The slider's setter clamps the value to 0..1 and notifies its receiver only when the
			// value changes.
			case "slider": Find(arg).GetComponent<UISlider>().sliderValue = float.Parse(rest); break;
			case "type": Find(arg).GetComponentInChildren<UILabel>().text = rest; break;
			// The name must match a KeyCode member exactly, because Enum.Parse here is
			// case-sensitive.
			case "key": Input.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
			case "button": Input.buttonsDown.Add(arg); break;
			case "axis": Input.axes[arg] = float.Parse(rest); break;
			case "mouse":
				Vector3 to = new Vector3(float.Parse(arg), float.Parse(rest), 0);
				// The axes get the move's delta. Moving from (100,50) to (130,40) gives Mouse X 30
				// and Mouse Y -10.
				Input.axes["Mouse X"] = to.x - Input.mousePosition.x;
				Input.axes["Mouse Y"] = to.y - Input.mousePosition.y;
				Input.mousePosition = to;
				break;
			case "mouseclick": Input.mouseDown = true; break;
			case "enter":
			case "stay":
			case "exit":
				// "enter" becomes "Enter", and the marble is the one MainGame has selected at that
				// moment.
				string phase = char.ToUpper(w[0][0]) + w[0].Substring(1);
				Host.Trigger(MainGame.GetInstance().m_SelectedMarble, Find(arg), phase);
				break;
			// The caption is rebuilt from arg and rest, because the split may have cut it in two.
			case "gui": GUI.pressed = (arg + " " + rest).Trim(); break;
			case "show": Console.WriteLine(Path(Find(arg)) + ": " + State(Find(arg))); break;
			default: Console.WriteLine("unknown command; type help"); break;
		}
		return true;
	}

	/// <summary>
	/// The exception reaches Main's catch, which prints it as an error.
	/// </summary>
	static GameObject Find(string name)
	{
		return Scenes.Any(name) ?? throw new ArgumentException("no object named " + name);
	}

	static string Path(GameObject go)
	{
		Transform parent = go.transform.parent;
		// The path stops below UI Root, so widgets print as, for example, "UIMainMenu/PlayButton".
		return parent == null || parent.name == "UI Root" ? go.name : Path(parent.gameObject) + "/" + go.name;
	}

	/// <summary>
	/// For example, "inactive text "x" alpha 1.00 colour …" for a label, or "active checked" for a
	/// check box.
	/// </summary>
	static string State(GameObject go)
	{
		string s = go.active ? "active" : "inactive";
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) s += string.Format(" text \"{0}\" alpha {1:0.00} colour {2}", label.text, label.alpha, label.color);
		UICheckbox box = go.GetComponent<UICheckbox>();
		if (box != null) s += box.isChecked ? " checked" : " unchecked";
		return s;
	}

	// The state past its active flag.
	static string Rest(string state) { return state.IndexOf(' ') < 0 ? string.Empty : state.Substring(state.IndexOf(' ')); }

	/// <summary>
	/// The snapshot is keyed by object, so objects that share a name, such as the many "Label"
	/// children, stay apart.
	/// </summary>
	static Dictionary<GameObject, string> Snapshot(GameObject[] objects)
	{
		Dictionary<GameObject, string> states = new Dictionary<GameObject, string>();
		foreach (GameObject go in objects)
			states[go] = State(go);
		return states;
	}

	static void PrintChanges(Dictionary<GameObject, string> before, Dictionary<GameObject, string> after)
	{
		List<GameObject> changed = new List<GameObject>();
		// Objects new since the snapshot count as changed. Destroyed ones are not reported, since
		// only the after-state is walked.
		foreach (KeyValuePair<GameObject, string> pair in after)
			if (!before.ContainsKey(pair.Key) || before[pair.Key] != pair.Value)
				changed.Add(pair.Key);
		// A child that only followed its parent in or out of view is left to the parent's line.
		foreach (GameObject go in changed)
		{
			Transform parent = go.transform.parent;
			// A child is skipped when its parent also changed, when it already existed, when only
			// its active flag differs, and when that flag now matches the parent's. Hiding a panel
			// therefore prints the panel's line, not every label under it.
			bool followed = parent != null && changed.Contains(parent.gameObject) && before.ContainsKey(go)
				&& Rest(before[go]) == Rest(after[go]) && go.active == parent.gameObject.active;
			if (!followed)
				Console.WriteLine(Path(go) + ": " + after[go]);
		}
		if (Application.openedURL != null)
		{
			Console.WriteLine("opened " + Application.openedURL);
			// The URL is cleared once printed, so each opening is reported once.
			Application.openedURL = null;
		}
	}
}

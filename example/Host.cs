/*
 * Runs the game scripts named on the command line as a small frame loop that reads keys, clicks
 * and touches from standard input and prints each object's state. The constructor resets the
 * static Input and Application state, gives each script an object with a CharacterController and
 * an Animator, binds the scripts' public fields, then sends Awake and Start. Main hands each input
 * line to Run, which repeats Frame. Each Frame sends OnMouseDown, then Update, then
 * OnControllerColliderHit, prints positions, and then drops destroyed objects and any scene a
 * script asked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the engine's part for src/'s scripts: makes their objects, sets their fields, runs a frame
/// a line of input and prints what each frame left.
///     dotnet run --project example -- SCRIPT... [field=value...] &lt; input
/// </summary>
public class Host {
	/// <summary>
	/// The scene. Find adds to it, and Frame removes destroyed objects from it and, on a level
	/// load, every object not kept. The tests read it directly.
	/// </summary>
	public List<GameObject> objects = new List<GameObject>();
	/// <summary>
	/// Counts frames across every Run call. It is raised at the start of Frame, so the first
	/// printed frame is 1.
	/// </summary>
	int frame;

	public static void Main (string[] args) {
		Host host = new Host(args);
		string line;
		// Quit is checked before reading, so no further line is read once a script has quit.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
			host.Run(line);
		}
	}

	public Host (string[] args) {
		// This is the build order. loadedLevelName indexes this array, and LoadLevel(string) turns
		// a name into its index here, so index 0 names "start".
		Application.levels = new string[] { "start", "mains", "level1scale", "level2trans", "level3password", "level4hiddenb", "level5hiddenb2", "level6friction", "level7newcontrols", "level8knock", "level9gravity", "level10invis", "level11tele", "end", "credits" };
		// All of these are statics, so each new Host, such as each test's, starts from the same
		// fresh state.
		Application.loadedLevel = 0;
		Application.requestedLevel = -1;
		Application.quitRequested = false;
		Input.keys = new HashSet<string>();
		Input.mousePosition = Vector3.zero;
		// The camera object is not added to objects, so it is never printed or removed.
		Camera.main = (Camera)new GameObject("Main Camera").AddComponent(typeof(Camera));

		List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		// A word without '=' is a script type name, and its object gets that name. A later field
		// of the same name binds to this same object.
		foreach (string name in args.Where(arg => !arg.Contains('='))) {
			GameObject obj = Find(name);
			obj.AddComponent(typeof(CharacterController));
			obj.AddComponent(typeof(Animator));
			// GetType with true throws unless the assembly holding character has a type whose full
			// name is exactly this word.
			scripts.Add((MonoBehaviour)obj.AddComponent(typeof(character).Assembly.GetType(name, true)));
		}
		// As the inspector does: GameObject fields get the object of their name, field=value sets the rest.
		foreach (MonoBehaviour script in scripts) {
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				if (field.FieldType == typeof(GameObject)) {
					// A missing object is made and added to the scene, so a field named door
					// brings a door object into it.
					field.SetValue(script, Find(field.Name));
				}
				// The '=' in the match keeps "speed=4" from also matching a field named jspeed.
				// "speed=4" on a float field converts to 4f, and when a field is given twice the
				// last value wins.
				foreach (string arg in args.Where(arg => arg.StartsWith(field.Name + "="))) {
					field.SetValue(script, Convert.ChangeType(arg.Substring(field.Name.Length + 1), field.FieldType, CultureInfo.InvariantCulture));
				}
			}
		}
		// Every script gets Awake before any script gets Start.
		Send(scripts, "Awake");
		Send(scripts, "Start");
	}

	/// <summary>
	/// One line of input: the keys held, click[=NAME], at=X,Y, type=TEXT, touch=NAME[/TAG], and xN for N frames.
	/// </summary>
	public void Run (string line) {
		List<string> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
		// Only a word of x followed by digits counts as the repeat, and only the first such word
		// is removed. "right x5" runs five frames with right held in each.
		string repeat = words.Find(word => word.Length > 1 && word[0] == 'x' && word.Skip(1).All(char.IsDigit));
		words.Remove(repeat);
		int frames = repeat == null ? 1 : int.Parse(repeat.Substring(1));
		for (int i = 0; i < frames && !Application.quitRequested; i++) {
			Frame(words);
		}
	}

	void Frame (List<string> words) {
		frame++;
		// GetKeyDown compares against keysBefore, so a key held over xN frames is down only in the
		// first of them.
		Input.keysBefore = Input.keys;
		Input.keys = new HashSet<string>();
		// Typed text and the click last one frame, while mousePosition stays until the next at=.
		Input.inputString = "";
		Input.mouseDown = false;
		List<string> clicked = new List<string>();
		List<GameObject> touched = new List<GameObject>();
		foreach (string word in words) {
			// With a limit of 2, a value may itself contain '='. A bare click gives a null name,
			// which matches no object, so it sends no OnMouseDown.
			string[] pair = word.Split('=', 2);
			string value = pair.Length > 1 ? pair[1] : null;
			switch (pair[0]) {
			case "click":
				Input.mouseDown = true;
				clicked.Add(value);
				break;
			case "at":
				string[] point = value.Split(',');
				Input.mousePosition = new Vector3(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture), 0);
				break;
			case "type":
				Input.inputString = value;
				break;
			case "touch":
				string[] nameTag = value.Split('/');
				// Touching a name that is not in the scene creates that object, and its tag stays
				// set on later frames.
				GameObject obj = Find(nameTag[0]);
				if (nameTag.Length > 1) {
					obj.tag = nameTag[1];
				}
				touched.Add(obj);
				break;
			default:
				Input.keys.Add(word);
				break;
			}
		}

		// Within a frame, clicks come before Update, and touches come after it.
		foreach (string name in clicked) {
			Send(Scripts().Where(script => script.gameObject.name == name), "OnMouseDown");
		}
		Send(Scripts(), "Update");
		foreach (GameObject obj in touched) {
			// Every script gets each hit, not only the scripts on the touched object.
			Send(Scripts(), "OnControllerColliderHit", new ControllerColliderHit { gameObject = obj });
		}

		// Only objects carrying a script are printed. A null Animator state formats as empty, and
		// TrimEnd removes the space left before it.
		foreach (GameObject obj in objects.Where(o => o.GetComponent<MonoBehaviour>() != null)) {
			Vector3 p = obj.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "frame {0}: {1} at ({2:0.00;-0.00;0.00}, {3:0.00;-0.00;0.00}, {4:0.00;-0.00;0.00}) {5}", frame, obj.name, p.x, p.y, p.z, obj.GetComponent<Animator>().state).TrimEnd());
		}
		// A destroyed object still prints its position in the frame it is destroyed, then is
		// reported and dropped.
		foreach (GameObject obj in objects.Where(o => o.destroyed)) {
			Console.WriteLine("destroyed " + obj.name);
		}
		objects.RemoveAll(o => o.destroyed);
		if (Application.requestedLevel >= 0) {
			objects.RemoveAll(o => !o.kept);
			// LoadLevel with an unknown name sets -1, so no load happens.
			Application.loadedLevel = Application.requestedLevel;
			Application.requestedLevel = -1;
			string kept = objects.Count > 0 ? ", kept: " + string.Join(", ", objects.Select(o => o.name)) : "";
			Console.WriteLine("loaded {0} (scene {1}){2}", Application.loadedLevelName, Application.loadedLevel, kept);
		}
		if (Application.quitRequested) {
			Console.WriteLine("quit");
		}
	}

	/// <summary>
	/// The object of that name in the scene, made there if it is missing.
	/// </summary>
	GameObject Find (string name) {
		GameObject obj = objects.Find(o => o.name == name);
		if (obj == null) {
			obj = new GameObject(name);
			objects.Add(obj);
		}
		return obj;
	}

	IEnumerable<MonoBehaviour> Scripts () {
		// ToList takes a snapshot, so scripts can add objects while messages are being sent.
		return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
	}

	static void Send (IEnumerable<MonoBehaviour> scripts, string message, params object[] args) {
		foreach (MonoBehaviour script in scripts) {
			// Public, private and inherited instance methods all match, and a script without the
			// method is skipped.
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) {
				method.Invoke(script, args);
			}
		}
	}
}

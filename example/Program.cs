// The start program. It does the engine's part for the game's scripts: builds each scene in code as
// a scene file would, runs frames, and turns typed lines into clicks, key presses and trigger hits.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
	const float frame = 1 / 64f;
	static Dictionary<string, GameObject> named;

	public static void Main ()
	{
		Boot ();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null)
			Console.WriteLine (Run (line));
	}

	public static void Boot ()
	{
		Application.Run (Build);
		Step ();
	}

	// One frame, and one more after each scene load so that the new scene's Start has run.
	static void Step ()
	{
		while (Time.Frame (frame)) { }
	}

	// Runs one typed command and returns what the screen shows.
	public static string Run (string line)
	{
		var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		string what = word.Length > 1 ? word[1] : "";
		switch (word.Length > 0 ? word[0] : "") {
		case "click":
			int number = 0;
			if (word.Length > 2 && !int.TryParse (word[2], out number))
				return "not a number: " + word[2];
			bool found = false;
			foreach (var g in Object.FindObjectsOfType<GameObject> ())
				found |= g.SendMessage (what, number);
			if (!found)
				return "no method " + what;
			Step ();
			break;
		case "key":
			if (!Enum.TryParse (what, out KeyCode key))
				return "no key " + what;
			Input.Release (key);
			Step ();
			break;
		case "hit":
			var pad = GameObject.FindWithTag (what)?.GetComponent<Collider> ();
			var player = GameObject.FindWithTag ("Player");
			if (pad == null || player == null)
				return "nothing to hit: " + what;
			// The next physics step, after this frame's Update.
			Step ();
			player.SendMessage ("OnTriggerEnter", pad);
			break;
		case "wait":
			if (!float.TryParse (what, out float seconds))
				return "wait how long?";
			for (int i = 0; i < Math.Max (1, Math.Round (seconds / frame)); i++)
				Step ();
			break;
		default:
			return "commands: click METHOD [NUMBER], key KEY, hit TAG, wait SECONDS";
		}
		return Screen ();
	}

	static string Screen ()
	{
		string screen = "scene " + Application.loadedLevel + ", time " + Time.timeScale + ", shows: "
			+ string.Join (" ", Object.FindObjectsOfType<GameObject> ().Select (g => g.name));
		var rikshaw = Object.FindObjectOfType<Rikshaw_Stunt> ();
		if (rikshaw != null)
			screen += ", timer " + rikshaw.timmer.text + ", energy " + rikshaw.energy.value;
		return screen;
	}

	// Build list: Loading 0, Main Menu 1, LoadLevels 2, a level from 3 on.
	static void Build (int index)
	{
		named = new Dictionary<string, GameObject> ();
		Named ("AdsManager").AddComponent<AdsManager> ();
		if (index == 0)
			Add<Loading> ("Loading");
		else if (index == 1)
			Add<MainMenu> ("MainMenu");
		else if (index == 2) {
			Add<LoadLevels> ("LoadLevels");
			Add<LevelsUNlock> ("LevelsUNlock").level1.SetActive (true);
			for (int i = 2; i <= 10; i++)
				Named ("level" + i + "Lock").SetActive (true);
		}
		else
			BuildLevel ();
	}

	static void BuildLevel ()
	{
		var car = Named ("Rikshaw");
		car.tag = "Player";
		car.AddComponent<Rigidbody> ();
		car.AddComponent<RCCCarControllerV2> ().maxspeed = 50;
		Named ("rccCamera").AddComponent<RCCCarCamera> ();
		Named ("motionCam", false).AddComponent<Camera> ();
		var rikshaw = Add<Rikshaw_Stunt> ("Rikshaw");
		rikshaw.time = 60;
		rikshaw.energy = Named ("energy").AddComponent<Slider> ();
		rikshaw.timmer = Named ("timmer").AddComponent<Text> ();
		Add<PlayModeUI> ("PlayModeUI");

		var reset = Add<ResetPos> ("ResetPos");
		reset.Roatatingcamera.SetActive (true);
		reset.Roatatingcamera.AddComponent<orbitCam> ();
		reset.resetPositions = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// 100 apart along z, each turned a further quarter around y.
			var point = reset.resetPositions[i] = Named ("reset" + i);
			point.transform.position = new Vector3 (0, 0, 100 * i);
			point.transform.rotation = new Quaternion (0, (float)Math.Sin (i * Math.PI / 4), 0, (float)Math.Cos (i * Math.PI / 4));
		}

		var cars = Add<SelectedCar> ("SelectedCar").transform;
		for (int i = 0; i < 2; i++)
			Named ("car" + i, false).transform.SetParent (cars);

		foreach (var tag in new[] { "boost", "reset", "NOS", "LevelComplete", "GameOver", "DeathTraps" }) {
			var pad = Named (tag + "Pad");
			pad.tag = tag;
			pad.AddComponent<Collider> ();
		}
	}

	// A script on the named object, its GameObject fields filled by name as a scene file would;
	// objects first made for a field start hidden.
	static T Add<T> (string name) where T : MonoBehaviour, new ()
	{
		var script = Named (name).AddComponent<T> ();
		foreach (var field in typeof (T).GetFields ())
			if (field.FieldType == typeof (GameObject))
				field.SetValue (script, Named (field.Name, false));
		return script;
	}

	static GameObject Named (string name, bool active = true)
	{
		if (!named.TryGetValue (name, out var g)) {
			named[name] = g = new GameObject (name);
			g.SetActive (active);
		}
		return g;
	}
}

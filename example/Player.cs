// A stand-in for the Unity player: it builds in code the objects that the scripts look up by tag, calls each
// script's Start once, then plays 60 frames a second and prints what the scene shows once a second.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

public class Player
{
	public const int FramesPerSecond = 60;

	private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour> ();
	private int frame = 0;

	// Builds the scene, one object for each tag, with the scripts and the components that they find, and starts it.
	public Player ()
	{
		string tags = "Gunman Gunrobo ShortHand1 ShortHand2 ShortHand3 LongHand1 LongHand2 LongHand3 LongHand4 SecondHand1 SecondHand2"
			+ " SecondHand3 SecondHand4 SecondHand5 SecondHand6 SecondHand7 SecondHand8 SecondHand9 CameraTargetDummy MainCamera DigitalClock GunClock";
		foreach (string tag in tags.Split (' ')) {
			new GameObject { tag = tag };
		}
		GameObject.FindWithTag ("DigitalClock").AddComponent<TextMesh> ();
		GameObject.FindWithTag ("Gunman").AddComponent<Animator> ();
		GameObject.FindWithTag ("Gunrobo").AddComponent<Animator> ();
		scripts.Add (GameObject.FindWithTag ("Gunman").AddComponent<GunmanBehaviour> ());
		scripts.Add (GameObject.FindWithTag ("Gunrobo").AddComponent<GunroboBehaviour> ());
		scripts.Add (GameObject.FindWithTag ("GunClock").AddComponent<TimerBehaviour> ());
		foreach (MonoBehaviour script in scripts) {
			Call (script, "Start");
		}
	}

	// Plays one frame with its input: each script's Update, then the method that InvokeRepeating named where it is
	// due, first at its start time and then every rate seconds. Tells whether such a method ran.
	public bool Frame (bool click = false, int touches = 0)
	{
		Input.SetFrame (click, touches);
		foreach (MonoBehaviour script in scripts) {
			Call (script, "Update");
		}
		bool invoked = false;
		foreach (MonoBehaviour script in scripts) {
			int first = (int)Math.Round (script.invokeTime * FramesPerSecond);
			int every = (int)Math.Round (script.invokeRate * FramesPerSecond);
			if (script.invokeMethod != null && frame >= first && (frame - first) % every == 0) {
				Call (script, script.invokeMethod);
				invoked = true;
			}
		}
		frame++;
		return invoked;
	}

	// Unity calls a script's methods by their names, private ones too.
	private static void Call (MonoBehaviour script, string method)
	{
		script.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (script, null);
	}

	public static Transform Find (string tag)
	{
		return GameObject.FindWithTag (tag).transform;
	}

	// Each line typed is one press of mouse button 0 in the next frame; the scene plays until it is stopped.
	public static void Main ()
	{
		int presses = 0;
		new Thread (() => {
			while (Console.ReadLine () != null) {
				Interlocked.Increment (ref presses);
			}
		}) { IsBackground = true }.Start ();
		Player player = new Player ();
		Stopwatch watch = Stopwatch.StartNew ();
		for (long frame = 0; ; frame++) {
			long wait = frame * 1000 / FramesPerSecond - watch.ElapsedMilliseconds;
			if (wait > 0) {
				Thread.Sleep ((int)wait);
			}
			bool click = Volatile.Read (ref presses) > 0;
			if (click) {
				Interlocked.Decrement (ref presses);
			}
			if (player.Frame (click)) {
				Console.WriteLine ("{0}  Gunman {1} turn {2:F1}  Gunrobo {3} turn {4:F1}  SecondHand9 {5}  GunClock turn {6:F0}  camera {7} target {8}",
					GameObject.FindWithTag ("DigitalClock").GetComponent<TextMesh> ().text,
					Find ("Gunman").position, Find ("Gunman").eulerAngles.y, Find ("Gunrobo").position, Find ("Gunrobo").eulerAngles.y,
					Find ("SecondHand9").position, Find ("GunClock").eulerAngles.z, Find ("MainCamera").position, Find ("CameraTargetDummy").position);
			}
		}
	}
}

/*
 * Each test builds a new Player, plays frames with or without a click or touch, then reads
 * positions, turns and the readout through Find and FindWithTag. Because FindWithTag returns the
 * newest object with a tag, each new scene stands in place of the objects left by earlier tests.
 */
using System;
using UnityEngine;
using Xunit;
using static Player;

// The stand-in's objects and input are shared, so these tests stay in one class, which xunit runs one at a time.
public class SceneTests
{
	static string Readout ()
	{
		return GameObject.FindWithTag ("DigitalClock").GetComponent<TextMesh> ().text;
	}

	static void Near (float x, float y, float z, Vector3 v)
	{
		Assert.Equal (x, v.x, 3);
		Assert.Equal (y, v.y, 3);
		Assert.Equal (z, v.z, 3);
	}

	// Checks that v lies the given share of the way from one position to another.
	static void Between (Vector3 from, Vector3 to, float share, Vector3 v)
	{
		// With share 0.5 the expected point is the midpoint of from and to.
		Near (from.x + share * (to.x - from.x), from.y + share * (to.y - from.y), from.z + share * (to.z - from.z), v);
	}

	[Fact]
	public void TheHandsAndTheReadoutShowTheTime ()
	{
		string before = DateTime.Now.ToString ("HH:mm:ss");
		new Player ().Frame ();
		string after = DateTime.Now.ToString ("HH:mm:ss");
		string text = Readout ();
		// The readout may be written on either side of a second boundary, so the time before or
		// after the frame is accepted.
		Assert.Contains (text, new[] { before, after });
		string[] hms = text.Split (':');
		int h = int.Parse (hms [0]), m = int.Parse (hms [1]), s = int.Parse (hms [2]);
		// Thirty degrees per hour plus the minutes' share: at 3:30, (3 + 0.5) * 30 gives 105
		// degrees, then radians.
		double hour = ((h % 12) + m / 60.0) * 30 * Math.PI / 180;
		double minute = (m + s / 60.0) * 6 * Math.PI / 180;
		double second = s * 6 * Math.PI / 180;
		// Sin gives x and Cos gives y, so twelve o'clock points along +y.
		Near ((float)(3 * Math.Sin (hour)), (float)(3 * Math.Cos (hour)), -2f, Find ("Gunman").position);
		Near ((float)(4 * Math.Sin (minute)), (float)(4 * Math.Cos (minute)), -1f, Find ("Gunrobo").position);
		Near ((float)(0.66 * 3 * Math.Sin (hour)), (float)(0.66 * 3 * Math.Cos (hour)), -2f, Find ("ShortHand3").position);
		Near ((float)(0.75 * 4 * Math.Sin (minute)), (float)(0.75 * 4 * Math.Cos (minute)), -1f, Find ("LongHand4").position);
		Near ((float)(0.8 * 5 * Math.Sin (second)), (float)(0.8 * 5 * Math.Cos (second)), -0.7f, Find ("SecondHand9").position);
	}

	[Fact]
	public void AClickOrATouchSpinsTheClockOneTurnWhileTheHandsStandStill ()
	{
		Player player = new Player ();
		player.Frame ();
		player.Frame (click: true);
		// Marks that a tick during the spin would overwrite.
		GameObject.FindWithTag ("DigitalClock").GetComponent<TextMesh> ().text = "spinning";
		Find ("Gunman").position = new Vector3 (9f, 9f, 9f);
		int ticks = 0;
		// The clock turns 2 degrees each frame of a spin, so 180 frames make 360; the click at
		// frame 100 must not restart the count.
		for (int frame = 1; frame <= 180; frame++) {
			ticks += player.Frame (click: frame == 100) ? 1 : 0;
			Assert.Equal (2f * frame, Find ("GunClock").eulerAngles.z, 3);
			Assert.Equal ("spinning", Readout ());
			Near (9f, 9f, 9f, Find ("Gunman").position);
		}
		// The repeating method still runs about once every 60 frames, though the readout keeps the
		// mark.
		Assert.Equal (3, ticks);
		for (int frame = 0; frame < 60; frame++) {
			player.Frame ();
		}
		// The turn is not wrapped, so a finished spin reads 360.
		Assert.Equal (360f, Find ("GunClock").eulerAngles.z, 3);
		Assert.NotEqual ("spinning", Readout ());
		// A touch held past the end of its turn starts no second turn.
		for (int frame = 0; frame < 240; frame++) {
			// Only the first frame sees the touch as Began; later frames see it as Stationary.
			player.Frame (touches: 1);
		}
		Assert.Equal (720f, Find ("GunClock").eulerAngles.z, 3);
	}

	[Fact]
	public void TheCameraCirclesAndLooksFromTheSecondHandToEachCharacterInTurn ()
	{
		Player player = new Player ();
		for (int n = 1; n <= 400; n++) {
			player.Frame ();
			Vector3 target = Find ("CameraTargetDummy").position;
			Vector3 secondHand1 = Find ("SecondHand1").position;
			if (n == 50) {
				Near (30 * MathF.Sin (0.5f), 30 * MathF.Cos (0.5f), -75f, Find ("MainCamera").position);
				Between (secondHand1, Find ("Gunrobo").position, 25f / 95, target);
			}
			if (n == 250) {
				Assert.Equal (-34f, Find ("MainCamera").position.z, 3);
				Between (Find ("Gunrobo").position, secondHand1, 29f / 95, target);
			}
			if (n == 400) {
				Assert.Equal (-92f, Find ("MainCamera").position.z, 3);
				Between (secondHand1, Find ("Gunman").position, 8f / 95, target);
			}
		}
	}

	[Fact]
	public void TheCharactersTurnInPlaceEachFrame ()
	{
		Player player = new Player ();
		for (int n = 0; n < 10; n++) {
			player.Frame ();
		}
		// Ten frames at 1 and -1.2 degrees a frame.
		Assert.Equal (10f, Find ("Gunman").eulerAngles.y, 3);
		Assert.Equal (-12f, Find ("Gunrobo").eulerAngles.y, 3);
	}
}

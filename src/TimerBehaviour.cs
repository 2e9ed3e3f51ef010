/*
 * Drives an analog clock scene with an orbiting camera. Start finds every piece by tag and
 * schedules Timeout once a second. Timeout reads the local time, places the hour, minute and
 * second hand segments and two figures at the hour and minute tips, and writes a digital readout.
 * Each frame, Update spins the clock object one full turn after a click or touch, and Timeout
 * leaves the hands alone during the spin. Update also circles the camera in X and Y, sweeps it in
 * Z, and keeps it looking at a dummy target that slides between the clock centre and the two
 * figures.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text;

public class TimerBehaviour : MonoBehaviour
{
	private Transform	gunman;
	private Transform	gunrobo;
	/// <summary>
	/// Filled in Start from the tags SecondHand1 to SecondHand9. Timeout puts index 0 at the clock
	/// centre, so the camera sweeps use it as the centre point.
	/// </summary>
	private Transform[]	secondHand = new Transform[9];
	private Transform	shortHand1;
	private Transform	shortHand2;
	private Transform	shortHand3;
	private Transform	longHand1;
	private Transform	longHand2;
	private Transform	longHand3;
	private Transform	longHand4;
	private Transform	camera;
	private Transform	cameraTargetDummy;
	/// <summary>
	/// Start points this at cameraTargetDummy, so LookAt follows the dummy's interpolated position.
	/// </summary>
	private Transform	cameraTarget;
	/// <summary>
	/// Holds the figure reached on the last inward sweep, so that the next inward sweep heads to
	/// the other figure.
	/// </summary>
	private Transform	cameraTargetPre;
	private Transform	cameraTargetFrom;
	private Transform	cameraTargetTo;
	private TextMesh	digitalClock;
	
	float 	count = 0f;
	float 	cameraUpdateCount = 0f;
	float	cameraPosX = 0f;
	float	cameraPosY = 0f;
	float 	cameraPosZ = -100f;
	float 	cameraPosZdiff = 0.5f;
	/// <summary>
	/// The camera's Z travels between these bounds at 0.5 per frame, which is 190 frames per sweep.
	/// </summary>
	float	CAMERAPOSZMAX = -5;
	float	CAMERAPOSZMIN = -100;

	int		clockRotation = 0;
	/// <summary>
	/// Zero means idle, and any positive value means a spin is under way.
	/// </summary>
	int		clockRotationCount = 0;
	
	void Start ()
	{
		gunman = GameObject.FindWithTag ("Gunman").transform;
		gunrobo = GameObject.FindWithTag ("Gunrobo").transform;
		shortHand1 = GameObject.FindWithTag ("ShortHand1").transform;
		shortHand2 = GameObject.FindWithTag ("ShortHand2").transform;
		shortHand3 = GameObject.FindWithTag ("ShortHand3").transform;
		longHand1 = GameObject.FindWithTag ("LongHand1").transform;
		longHand2 = GameObject.FindWithTag ("LongHand2").transform;
		longHand3 = GameObject.FindWithTag ("LongHand3").transform;
		longHand4 = GameObject.FindWithTag ("LongHand4").transform;
		for (int i = 0; i < secondHand.Length; i++) {
			secondHand [i] = GameObject.FindWithTag ("SecondHand" + (i + 1)).transform;
		}
		cameraTargetDummy = GameObject.FindWithTag ("CameraTargetDummy").transform;
		camera = GameObject.FindWithTag ("MainCamera").transform;
		cameraTarget = cameraTargetDummy;
		cameraTargetFrom = secondHand [0];
		cameraTargetTo = gunrobo;
		cameraTargetPre = gunman;
		digitalClock = GameObject.FindWithTag ("DigitalClock").GetComponent <TextMesh> ();
		// Runs at once and then every second.
		InvokeRepeating ("Timeout", 0f, 1f);
	}

	void Update ()
	{

		// A spin starts at 1 and adds 2 per frame, rotating 2 degrees while the count is 1, 3 and
		// so on up to 359. That is 180 frames, or 360 degrees, before the count passes 360 and
		// resets to 0.
		if (clockRotationCount > 0) {
			GameObject.FindWithTag ("GunClock").transform.Rotate (0, 0, 2);
			clockRotationCount += 2;
			if (clockRotationCount > 360) {
				clockRotationCount = 0;
			}
		}

		// Checked after the spin step, so a new spin starts rotating on the next frame.
		if (Input.GetMouseButtonDown (0) && clockRotationCount == 0) {
			clockRotationCount = 1;
		}

		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began && clockRotationCount == 0) {
			clockRotationCount = 1;
		}

		cameraUpdateCount = cameraUpdateCount + 1;
		// Circle of radius 30 whose angle grows by 0.01 radians per frame.
		cameraPosX = 30 * Mathf.Sin (cameraUpdateCount / 100);
		cameraPosY = 30 * Mathf.Cos (cameraUpdateCount / 100);
		cameraPosZ = cameraPosZ + cameraPosZdiff;
		// The camera reached its farthest point, so the next sweep moves inward from the centre to
		// whichever figure was not visited last.
		if (cameraPosZ < CAMERAPOSZMIN) {
			cameraPosZdiff = cameraPosZdiff * -1;
			cameraTargetFrom = secondHand [0];
			if (cameraTargetPre == gunman) {
				cameraTargetTo = gunrobo;
			} else {
				cameraTargetTo = gunman;
			}
		}
		// The camera reached its nearest point, so the next sweep moves back from that figure to
		// the centre.
		if (cameraPosZ > CAMERAPOSZMAX) {
			cameraPosZdiff = cameraPosZdiff * -1;
			cameraTargetPre = cameraTargetTo;
			cameraTargetFrom = cameraTargetTo;
			cameraTargetTo = secondHand [0];
		}

		// The interpolation fraction runs from 0 at Z=-100 to 1 at Z=-5. For example, Z=-52.5
		// gives 47.5/95 = 0.5, halfway from cameraTargetFrom to cameraTargetTo.
		if (cameraPosZdiff > 0) {
			cameraTargetDummy.position = new Vector3 (
				cameraTargetFrom.position.x
				+ (cameraPosZ - CAMERAPOSZMIN) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.x - cameraTargetFrom.position.x),
				cameraTargetFrom.position.y
				+ (cameraPosZ - CAMERAPOSZMIN) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.y - cameraTargetFrom.position.y),
				cameraTargetFrom.position.z
				+ (cameraPosZ - CAMERAPOSZMIN) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.z - cameraTargetFrom.position.z)
			);
		} else {
			// Moving outward, the fraction instead rises from 0 at Z=-5 to 1 at Z=-100.
			cameraTargetDummy.position = new Vector3 (
				cameraTargetFrom.position.x
				+ (CAMERAPOSZMAX - cameraPosZ) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.x - cameraTargetFrom.position.x),
				cameraTargetFrom.position.y
				+ (CAMERAPOSZMAX - cameraPosZ) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.y - cameraTargetFrom.position.y),
				cameraTargetFrom.position.z
				+ (CAMERAPOSZMAX - cameraPosZ) / (CAMERAPOSZMAX - CAMERAPOSZMIN) * (cameraTargetTo.position.z - cameraTargetFrom.position.z)
			);
		}

		camera.position = new Vector3 (cameraPosX, cameraPosY, cameraPosZ);
		camera.LookAt (cameraTarget);
		
		
	}

	
	void Timeout ()
	{
		// Holds the hands still while the clock spins.
		if (clockRotationCount > 0) {
			return;
		}
		DateTime nt = DateTime.Now;
		int H = nt.Hour;
		int M = nt.Minute;
		int S = nt.Second;
		count += 0.5f;
		// Sine on X and cosine on Y put angle 0 straight up and turn clockwise. The Z values layer
		// the hour, minute and second hands at different depths.
		Vector3 hpos = new Vector3 (3 * Mathf.Sin (hourToRadian (H, M)), 3 * Mathf.Cos (hourToRadian (H, M)), -2f);
		Vector3 mpos = new Vector3 (4 * Mathf.Sin (minuteToRadian (M, S)), 4 * Mathf.Cos (minuteToRadian (M, S)), -1f);
		Vector3 spos = new Vector3 (5 * Mathf.Sin (secondToRadian (S)), 5 * Mathf.Cos (secondToRadian (S)), -0.7f);
		gunman.position = hpos;
		gunrobo.position = mpos;
		shortHand1.position = new Vector3 (0f, 0f, hpos.z);
		shortHand2.position = new Vector3 (0.33f * hpos.x, 0.33f * hpos.y, hpos.z);
		shortHand3.position = new Vector3 (0.66f * hpos.x, 0.66f * hpos.y, hpos.z);
		longHand1.position = new Vector3 (0f, 0f, mpos.z);
		longHand2.position = new Vector3 (0.25f * mpos.x, 0.25f * mpos.y, mpos.z);
		longHand3.position = new Vector3 (0.5f * mpos.x, 0.5f * mpos.y, mpos.z);
		longHand4.position = new Vector3 (0.75f * mpos.x, 0.75f * mpos.y, mpos.z);
		for (int i = 0; i < secondHand.Length; i++) {
			// The factor i/10 places the nine segments from the centre out to 0.8 of radius 5.
			secondHand [i].position = new Vector3 ((float)i / 10 * spos.x, (float)i / 10 * spos.y, spos.z);
		}
		StringBuilder sb = new StringBuilder ();
		// Pads each field to two digits, so 9:05:07 shows as 09:05:07. The hour stays on a 24-hour
		// scale.
		if (H < 10) {
			sb.Append ("0");
		}
		sb.Append (H + ":");
		if (M < 10) {
			sb.Append ("0");
		}
		sb.Append (M + ":");
		if (S < 10) {
			sb.Append ("0");
		}
		sb.Append (S);
		digitalClock.text = sb.ToString ();
	}

	float hourToRadian (int h, int m)
	{
		// Each hour is 30 degrees, and the minutes add a fraction of an hour. For example, 15:30
		// gives (3 + 0.5) × 30 = 105 degrees.
		double deg = ((h % 12) + (double)m / 60) * 30;
		return (float)(Math.PI * deg / 180);
	}

	float minuteToRadian (int m, int s)
	{
		// Each minute is 6 degrees, and the seconds move the minute hand smoothly between marks.
		double deg = (m + (double)s / 60) * 6;
		return (float)(Math.PI * deg / 180);
	}
	
	float secondToRadian (int s)
	{
		double deg = s * 6;
		return (float)(Math.PI * deg / 180);
	}
}

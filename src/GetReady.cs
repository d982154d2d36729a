/*
 * Runs the "3, 2, 1, MOVE!" countdown shown before play starts. GetReadyStart pauses the game,
 * turns pieces off, shows the countdown and has Unity call GetReadySecond every second, starting
 * at once. GetReadySecond shows each number with its sound and, one second after "MOVE!", calls
 * GetReadyFinish. GetReadyFinish stops the repeat, hides the countdown, turns play back on and
 * starts the current Game.mode. The static methods use the instance stored in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetReady : MonoBehaviour
{
	public static GetReady instance;

	public GameObject countdown;
	public GameObject countdownHolder;

	public static int count;
	private static Dictionary<string, int> av;

	void Start ()
	{
		instance = this;
		countdownHolder.SetActive (false);
	}

	void Update ()
	{

	}

	public void GetReadySecond ()
	{
		switch (count) {
			case 3:
				countdown.GetComponent<Text> ().text = "3";
				Sounds.instance.Play (Sounds.instance.sound3);
				break;
			case 2:
				countdown.GetComponent<Text> ().text = "2";
				Sounds.instance.Play (Sounds.instance.sound2);
				break;
			case 1:
				countdown.GetComponent<Text> ().text = "1";
				Sounds.instance.Play (Sounds.instance.sound1);
				break;
			case 0:
				countdown.GetComponent<Text> ().text = "MOVE!";
				Sounds.instance.Play (Sounds.instance.soundGo);
				break;
			case -1:
				GetReadyFinish ();
				break;
		}
		// Decrementing after the switch means calls at 0, 1, 2, 3 and 4 seconds see count 3, 2, 1,
		// 0 and -1, so the fifth call ends the countdown.
		count--;
	}

	public static void GetReadyStart ()
	{
		Game.piecesActive = false;
		Game.paused = true;
		instance.countdownHolder.SetActive (true);
		count = 3;
		instance.InvokeRepeating ("GetReadySecond", 0, 1);
	}

	public static void GetReadyFinish ()
	{
		instance.CancelInvoke ("GetReadySecond");
		instance.countdown.GetComponent<Text> ().text = string.Empty;
		instance.countdownHolder.SetActive (false);
		Game.paused = false;
		Game.piecesActive = true;

		// Only the "TimeTrial" and "EatAll" modes need work here; other modes just resume.
		switch (Game.mode) {
			case "TimeTrial":
				TimeTrial.CreateRandomProblem ();
				break;
			case "EatAll":
				Game.startTime = Time.time;
				break;
		}
	}

}

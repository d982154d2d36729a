/*
 * Drives the in-level popup panels (level cleared, level failed, paused, time trial finished, pawn
 * promotion), their buttons and the Android hardware keys. Game modes reach it through the static
 * instance, often with a delayed Invoke, so Start must have run first. Each panel follows the same
 * pattern. Its Load method activates the panel and sets the Animator bool "remove" to false. Its
 * Close method sets "remove" to true and deactivates the panel 0.2 seconds later, so the exit
 * animation can play. Replay, pause and exit buttons send analytics design events keyed by mode,
 * package and level before rebuilding the problem or loading a scene.
 */
using GameAnalyticsSDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameButtons : MonoBehaviour
{
	/// <summary>
	/// Set in Start. CollectPoints and other callers use it to schedule panel loads with Invoke.
	/// </summary>
	public static GameButtons instance;

	public GameObject levelCleared;

	public GameObject levelFailed;

	public GameObject packageCleared;

	public GameObject levelPaused;

	public GameObject timeTrialFinished;

	public GameObject promotionPanel;

	public GameObject FailedMonster;

	public GameObject timeTrialFinishedText;

	private void Start()
	{
		// Assigned in Start rather than Awake, so any call made before this object's Start has run
		// finds the instance unset.
		GameButtons.instance = this;
	}

	private void Update()
	{
		// Only on Android: the Menu key opens the pause panel and Escape, the back key, leaves for
		// the map.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Menu))
			{
				this.PauseLoad();
			}
			else if (Input.GetKeyDown(KeyCode.Escape))
			{
				this.ExitToMap();
			}
		}
	}

	public void CompleteLoad()
	{
		int numStars = Game.numStars;
		// With auto mode on, the cleared panel is skipped and play advances at once. In PlayChess
		// and TimeTrial the panel is shown regardless of the auto setting.
		if (!SaveLoad.savedUser.autoOn || Game.mode == "PlayChess" || Game.mode == "TimeTrial")
		{
			this.levelCleared.SetActive(true);
			this.levelCleared.GetComponent<Animator>().SetBool("remove", false);
			this.CompleteStars(numStars);
			PieceSlider.slider.UpdateSlider();
			Globals.LoadAllText();
		}
		else
		{
			this.CompleteNextButton();
		}
	}

	public void CompleteClose()
	{
		if (!SaveLoad.savedUser.autoOn)
		{
			this.levelCleared.GetComponent<Animator>().SetBool("remove", true);
		}
		base.Invoke("CompleteCloseDelay", 0.2f);
	}

	public void CompleteCloseDelay()
	{
		this.levelCleared.SetActive(false);
	}

	public void CompleteStars(int numStars)
	{
		// Stars are children named Star0 to Star2 under Container, and the first numStars are
		// shown. For example, 2 shows Star0 and Star1 and hides Star2.
		for (int i = 0; i < 3; i++)
		{
			if (i < numStars)
			{
				this.levelCleared.transform.FindChild("Container").gameObject.transform.FindChild("Star" + i).gameObject.SetActive(true);
			}
			else
			{
				this.levelCleared.transform.FindChild("Container").gameObject.transform.FindChild("Star" + i).gameObject.SetActive(false);
			}
		}
	}

	public void CompleteNextButton()
	{
		// Does nothing while the cleared panel is already closing, so a second tap cannot advance
		// twice. Auto mode skips this check because the panel was never opened.
		if (SaveLoad.savedUser.autoOn || !this.levelCleared.GetComponent<Animator>().GetBool("remove"))
		{
			// The last problem in the file, or any PlayChess game, returns to the map. Otherwise
			// the level index is incremented and the next problem is built.
			if (Files.GetNumProblems() - 1 == Game.numLevel || Game.mode == "PlayChess")
			{
				this.ExitToMap();
			}
			else
			{
				Game.numLevel++;
				Game.instance.CreateProblem();
			}
			this.CompleteClose();
		}
	}

	public void CompleteReplayButton()
	{
		switch (Game.mode)
		{
		case "Puzzles":
			GameAnalytics.NewDesignEvent("Game:Puzzle:Replay:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		case "EatAll":
			GameAnalytics.NewDesignEvent("Game:EatAll:Replay:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		}
		Game.instance.CreateProblem();
		this.CompleteClose();
	}

	public void CompleteMenuButton()
	{
		this.ExitToMap();
	}

	public void LoseLoad()
	{
		this.levelFailed.SetActive(true);
		this.levelFailed.GetComponent<Animator>().SetBool("remove", false);
		// The failed panel shows the monster sprite indexed by the current package number.
		this.FailedMonster.GetComponent<Image>().sprite = Game.instance.monstersSprites[Game.numLevelPackage];
		Globals.LoadAllText();
	}

	public void LoseClose()
	{
		this.levelFailed.GetComponent<Animator>().SetBool("remove", true);
		base.Invoke("LoseCloseDelay", 0.2f);
	}

	public void LoseCloseDelay()
	{
		this.levelFailed.SetActive(false);
	}

	public void LoseReplayButton()
	{
		switch (Game.mode)
		{
		case "Puzzles":
			GameAnalytics.NewDesignEvent("Game:Puzzle:Replay:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		case "EatAll":
			GameAnalytics.NewDesignEvent("Game:EatAll:Replay:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		}
		Game.instance.CreateProblem();
		this.LoseClose();
	}

	public void LoseMenuButton()
	{
		this.ExitToMap();
	}

	public void PauseLoad()
	{
		switch (Game.mode)
		{
		case "Puzzles":
			GameAnalytics.NewDesignEvent("Game:Puzzle:Pause:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		case "TimeTrial":
			GameAnalytics.NewDesignEvent("Game:TimeTrial:Pause:Pacakge" + Game.numLevelPackage.ToString("D2"));
			break;
		}
		this.levelPaused.SetActive(true);
		// Game.paused stops play while the panel is open. PauseClose clears it again.
		Game.paused = true;
		this.levelPaused.GetComponent<Animator>().SetBool("remove", false);
		Globals.LoadAllText();
	}

	public void PauseClose()
	{
		Game.paused = false;
		this.levelPaused.GetComponent<Animator>().SetBool("remove", true);
		base.Invoke("PauseCloseDelay", 0.2f);
	}

	public void PauseCloseDelay()
	{
		this.levelPaused.SetActive(false);
	}

	public void PauseContinueButton()
	{
		this.PauseClose();
	}

	public void PauseReplayButton()
	{
		switch (Game.mode)
		{
		case "Puzzles":
			GameAnalytics.NewDesignEvent("Game:Puzzle:Replay:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		case "TimeTrial":
			GameAnalytics.NewDesignEvent("Game:TimeTrial:Replay:Pacakge" + Game.numLevelPackage.ToString("D2"));
			break;
		}
		// The pause is cleared before the problem is rebuilt.
		this.PauseClose();
		Game.instance.CreateProblem();
	}

	public void PauseLevelsButton()
	{
		this.ExitToMap();
	}

	public void PauseMenuButton()
	{
		// A package of -1 is stored before the menu loads. The scene is reloaded only if Menu is
		// not already the current scene.
		Levels.numPackage = -1;
		if (Application.loadedLevelName != "Menu")
		{
			Application.LoadLevel("Menu");
		}
	}

	public void TimeTrialFinishedLoad()
	{
		this.timeTrialFinished.SetActive(true);
		this.timeTrialFinished.GetComponent<Animator>().SetBool("remove", false);
		this.TimeTrialFinishedStars();
		int numStars = TimeTrialStars.numStars;
		// The text object is renamed before LoadAllText is called. Which name it gets depends on
		// whether every problem earned a star.
		if (numStars == Globals.TimeTrialNumProblems)
		{
			this.timeTrialFinishedText.name = "Text_time trial finished great";
		}
		else
		{
			this.timeTrialFinishedText.name = "Text_time trial finished try again";
		}
		Globals.LoadAllText();
	}

	public void TimeTrialFinishedClose()
	{
		this.timeTrialFinished.GetComponent<Animator>().SetBool("remove", true);
		base.Invoke("TimeTrialFinishedCloseDelay", 0.2f);
	}

	public void TimeTrialFinishedCloseDelay()
	{
		this.timeTrialFinished.SetActive(false);
	}

	public void TimeTrialFinishedReplayButton()
	{
		GameAnalytics.NewDesignEvent("Game:TimeTrial:Replay:Pacakge" + Game.numLevelPackage.ToString("D2"));
		Game.instance.CreateProblem();
		this.TimeTrialFinishedClose();
	}

	public void TimeTrialFinishedMenuButton()
	{
		this.ExitToMap();
	}

	private void TimeTrialFinishedStars()
	{
		int numStars = TimeTrialStars.numStars;
		// There is one star per time trial problem, named star0 upward under
		// Container/TimeTrialStars. The first numStars are shown.
		for (int i = 0; i < Globals.TimeTrialNumProblems; i++)
		{
			GameObject gameObject = this.timeTrialFinished.transform.FindChild("Container").gameObject.transform.FindChild("TimeTrialStars").gameObject.transform.FindChild("star" + i).gameObject;
			if (i < numStars)
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	public void PromotionLoad()
	{
		this.promotionPanel.SetActive(true);
		this.promotionPanel.GetComponent<Animator>().SetBool("remove", false);
		Globals.LoadAllText();
		// The promotion choices always use the white piece sprites.
		Transform transform = this.promotionPanel.transform.FindChild("Container").transform;
		transform.FindChild("Knight").GetComponent<Image>().sprite = Sprites.GetPiece("White", "Knight");
		transform.FindChild("Bishop").GetComponent<Image>().sprite = Sprites.GetPiece("White", "Bishop");
		transform.FindChild("Queen").GetComponent<Image>().sprite = Sprites.GetPiece("White", "Queen");
		transform.FindChild("Rook").GetComponent<Image>().sprite = Sprites.GetPiece("White", "Rook");
	}

	public void PromotionClose()
	{
		this.promotionPanel.GetComponent<Animator>().SetBool("remove", true);
		base.Invoke("PromotionCloseDelay", 0.2f);
	}

	public void PromotionCloseDelay()
	{
		this.promotionPanel.SetActive(false);
	}

	public void PromotionChoose(string piece)
	{
		this.PromotionClose();
		// Only the first character of the chosen name is passed on, so "Queen" gives 'Q'.
		PlayChess.PromotePiece(PlayChess.pieceToPromote, piece[0]);
		if (Game.mode == "PlayChess")
		{
			// In PlayChess, check particles are drawn if the promotion gives check. The full piece
			// name is then appended to the last recorded move, and the computer plays its reply.
			// Other modes only finish the pending move.
			if (Guide.IsCheck())
			{
				List<int[]> check = Guide.GetCheck();
				ParticleManager.particleManager.CreateChecks(check, false);
			}
			PlayChess.moves[PlayChess.moves.Count - 1] += piece;
			PlayChess.playChess.RunComputer();
		}
		else
		{
			Game.gameMode.FinishPieceMoved();
		}
	}

	public void HelpButton()
	{
		GameAnalytics.NewDesignEvent("Settings:Help");
		Game.instance.LoadInstructions();
	}

	public void ExitButton()
	{
		this.ExitToMap();
	}

	public void ExitToMap()
	{
		switch (Game.mode)
		{
		case "Puzzles":
			GameAnalytics.NewDesignEvent("Game:Puzzle:Exit:Pacakge" + Game.numLevelPackage.ToString("D2") + ":Level" + Game.numLevel.ToString("D2"));
			break;
		case "TimeTrial":
			GameAnalytics.NewDesignEvent("Game:TimeTrial:Exit:Pacakge" + Game.numLevelPackage.ToString("D2"));
			break;
		}
		// Map scenes are numbered from one, so numMap 0 loads "Map1". The scene loads only if it
		// is not already current, but numPackage is set either way.
		if (Application.loadedLevelName != "Map" + (Levels.numMap + 1))
		{
			Application.LoadLevel("Map" + (Levels.numMap + 1));
		}
		Levels.numPackage = Game.numLevelPackage;
	}
}

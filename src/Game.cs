/*
 * Runs a level by holding static game state and passing moves, mistakes and losses to the current
 * GameMode object. Start reads the current package and picks the mode, then shows the instructions
 * panels. FinishInstructions rereads the package and calls CreateProblem, which either starts the
 * mode or, when the level's mode differs, shows the instructions again. Mistakes count up to five
 * before the level is lost.
 */
using UnityEngine;

public class Game : MonoBehaviour 
{
	public static bool piecesActive = false;
	public static GameMode gameMode;
	public static bool paused = false;
	public static float startTime = 0f;
	public static Game instance;

	public GameObject instructionsPanel1;
	public GameObject instructionsPanel2;
	public GameObject helpButton;

	public Sprite[] monstersSprites;
	public Sprite[] piecesSprites;
	public static int numMove = 0;
	public static int numMoves = 0;
	public static int[] moveTo = new int[2];
	public static int[] moveFrom = new int[2];
	public static int numLevel = 0;
	public static int numLevelPackage = 0;
	public static int numMistakes = 0;
	public static int numStars;
	public static string pieceToPromote;
	public static bool isPromotion = false;
	public static bool isPromoted = false;
	public static bool isMate = false;
	/// <summary>
	/// These statics outlive any single Game instance, so values carry over between levels.
	/// </summary>
	public static bool first = true;

	public static string mode
	{ 
		get { return gameMode.name; }
	    set 
		{
		// An unrecognized name leaves the current gameMode unchanged. PlayChess also keeps its
		// instance in PlayChess.playChess for other code.
		switch (value)
		{
			case "Puzzles":
				gameMode = new Puzzles();
				gameMode.name = "Puzzles";
			break;
			case "TimeTrial":
				gameMode = new TimeTrial();
				gameMode.name = "TimeTrial";
			break;
			case "EatAll":
				gameMode = new EatAll();
				gameMode.name = "EatAll";
			break;
			case "HitAllTargets":
				gameMode = new HitAllTargets();
				gameMode.name = "HitAllTargets";
			break;
			case "CollectPoints":
				gameMode = new CollectPoints();
				gameMode.name = "CollectPoints";
			break;
			case "Maze":
				gameMode = new Maze();
				gameMode.name = "Maze";
			break;
			case "PlayChess":
				PlayChess.playChess = new PlayChess();
				gameMode = PlayChess.playChess;
				gameMode.name = "PlayChess";
			break;
		}
		}
	}

    public void myInvoke(string function, float time)
    {
        Invoke(function, time);
    }

	void Awake()
	{
	}

	void Start () 
	{
		instance = this;

		paused = true;
		piecesActive = false;
		
		Files.ReadFile(Files.files[Levels.numMap][numLevelPackage]);

		// TimeTrial and PlayChess keep the mode set before the scene started. Every other mode
		// comes from the current problem.
		if ( (mode != "TimeTrial") && (mode != "PlayChess") )
			mode = Files.GetMode(numLevel);
		
		LoadPanels();
		
		CheckInstructions();
	}

	public void CheckInstructions()
	{
		LoadInstructions ();
	}

	void LoadPanels()
	{
		instance.helpButton.SetActive(true);
		StarsCounter.counter.gameObject.SetActive (true);
		instance.UpdateAll();
		TimeTrialStars.timeTrialStars.gameObject.SetActive (false);
		PuzzlesStars.puzzlesStars.gameObject.SetActive (false);
		PointsSlider.slider.gameObject.SetActive (false);
		CountDownTime.countDown.gameObject.SetActive (false);
		CountDownMoves.countDown.gameObject.SetActive (false);
	}

	public void LoadInstructions()
	{
		instructionsPanel2.SetActive(true);
		instructionsPanel1.SetActive(true);
	}

	public void FinishInstructions()
	{
		Files.ReadFile(Files.files[Levels.numMap][numLevelPackage]);
		// The board origin is moved to the guide origin before the problem is built.
		Globals.boardX = Globals.guideX;
		Globals.boardY = Globals.guideY;
		CreateProblem();
	}

	public void UpdateAll()
	{
		PieceAndMonster.UpdatePiece();
		PieceAndMonster.UpdateMonster();
		StarsCounter.counter.UpdateCounter();
	}

	public void CreateProblem()
	{
		LoadPanels();

		startTime = Time.time;
		
		if ( (mode != "TimeTrial") && (mode != "PlayChess") )
		{//Si canvia de mode de joc -> canvi d'instruccions
			// A mode change shows the instructions instead of starting. FinishInstructions then
			// calls CreateProblem again, and with the modes now matching it starts. Map 1, package
			// 3, level 7 is reported as "1:03" with "07".
			if (Files.GetMode(numLevel) != mode)
			{
				mode = Files.GetMode(numLevel);
				LoadInstructions();
			}
			else
			{
				GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusStart, "level", Levels.numMap + ":" + (numLevelPackage).ToString ("D2"), numLevel.ToString ("D2"));
				gameMode.StartMode();
			}
		}
		else//No cal anar amb compte del mode
		{
			gameMode.StartMode();			
		}
	}
	
	public void PieceMoved(Piece piece, int newX, int newY)
	{
		gameMode.PieceMoved(piece, newX, newY);
	}

	public void Mistake()
	{
		gameMode.Mistake();

		// Stars are computed before and after the increment, so a star icon is removed only when
		// the count actually drops.
		int oldNumStars = Puzzles.CalculateStars();

		numMistakes++;

		if (oldNumStars > Puzzles.CalculateStars())
			PuzzlesStars.RemoveStar();

		PieceAndMonster.instance.AnimateMonster();
		// Mistakes 1 to 4 light fire particles 0 to 3, and the fifth mistake loses the level.
		if (numMistakes < 5)
			ParticleManager.particleManager.ActiveFireParticle(numMistakes-1);
		else
			Lose();
	}

	public void Lose()
	{
		// Input is stopped before the mode's own lose handling runs.
		piecesActive = false;
		paused = true;

		gameMode.Lose();
	}


	public void CleanFire()
	{
		ParticleManager.particleManager.UnActiveFireParticles();
		// Resets the mistake count together with the fire particles and star display, so the next
		// level starts clean.
		numMistakes = 0;
		PuzzlesStars.Reset();
	}
}

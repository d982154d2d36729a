/*
 * Runs a level where the player captures pieces to collect points toward a target that is read
 * from the level data. StartMode shows the level's UI, rebuilds the board and resets the static
 * counters. PieceMoved adds each captured piece's value to numPointsCollected. Success always
 * awards three stars. Lose turns the collected share of the target into stars through
 * CalculateStars. Both counters are static, so they keep their values until the next StartMode.
 */
using GameAnalyticsSDK;

public class CollectPoints : GameMode
{
	public static int numPoints;

	public static int numPointsCollected;

	public string name = "CollectPoints";

	public override void StartMode()
	{
		PointsSlider.slider.gameObject.SetActive(true);
		CountDownMoves.countDown.gameObject.SetActive(true);
		StarsCounter.counter.gameObject.SetActive(true);
		Game.instance.helpButton.SetActive(true);
		Board.Clean();
		Game.instance.CleanFire();
		Files.ReadBoardFromFile(Files.GetPosition(Game.numLevel));
		CountDownMoves.Reset(Files.GetLimitNumMoves(Game.numLevel));
		// The target must be set before the slider reset below, which uses it as the slider's
		// maximum.
		CollectPoints.numPoints = Files.GetNumPoints(Game.numLevel);
		CollectPoints.numPointsCollected = 0;
		PointsSlider.slider.Reset(0, CollectPoints.numPoints, 5f);
		Game.paused = false;
		Game.piecesActive = true;
	}

	public override void Success()
	{
		Game.paused = true;
		Game.piecesActive = false;
		PieceAndMonster.instance.AnimatePiece();
		Sounds.instance.Play(Sounds.instance.winSound);
		Game.numStars = 3;
		SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
		GameButtons.instance.Invoke("CompleteLoad", 2f);
		Game.instance.UpdateAll();
	}

	public override void Lose()
	{
		// A loss can still count as completed: any nonzero star count is saved as a finished
		// level, and only zero stars shows the failed panel.
		Game.numStars = CollectPoints.CalculateStars();
		if (Game.numStars > 0)
		{
			SaveLoad.savedUser.CompletedLevel(Levels.numMap, Game.numLevelPackage, Game.numLevel, Game.numStars);
			GameButtons.instance.Invoke("CompleteLoad", 2f);
		}
		else
		{
			GameButtons.instance.Invoke("LoseLoad", 2f);
			GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GA_Progression.GAProgressionStatus.GAProgressionStatusFail, "level", Levels.numMap + ":" + Game.numLevelPackage.ToString("D2"), Game.numLevel.ToString("D2"));
		}
	}

	public static int CalculateStars()
	{
		// The 1f factor forces float division, so 30 of 40 points gives 0.75 rather than the
		// integer result 0. A target of zero gives infinity or NaN.
		float pointsPercentaje = 1f * CollectPoints.numPointsCollected / CollectPoints.numPoints;
		return Globals.CalculateStars(pointsPercentaje);
	}

	public override void PieceMoved(Piece piece, int newX, int newY)
	{
		// An occupied destination is a capture. The occupant's value is scored and the occupant
		// removed before the moving piece is placed on that cell.
		if (!Board.CellIsFree(newX, newY))
		{
			CollectPoints.numPointsCollected += Globals.GetPieceValue(Board.boardArray[newX, newY].GetComponent<Piece>().piece);
			PointsSlider.slider.UpdateSlider(CollectPoints.numPointsCollected);
			Board.RemoveCellObject(newX, newY);
			ParticleManager.particleManager.CreateTakePieceParticle(newX, newY);
		}
		Board.MoveCellObject(piece, newX, newY);
		CountDownMoves.countDown.Moved();
	}
}

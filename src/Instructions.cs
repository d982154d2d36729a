/*
 * Plays a looping demonstration on the board while the instructions panel is open. OnEnable picks
 * the instructions file and entry from the current mode and sets the level-name text.
 * CreateInstructions then loads the starting position. MovePiece replays one scripted move every
 * three seconds through Invoke and, after the last move, restarts from the starting position.
 * OkButton ends the loop by clearing isActive and then clears the board before handing control
 * back to Game.
 */
using UnityEngine;
using UnityEngine.UI;

public class Instructions : MonoBehaviour
{
	public GameObject levelNameObject;

	public static Instructions instructions;

	public static int numLevel = -1;

	public static int numMove;

	public static int numMoves;

	public static int mixNum;

	public static bool isMix;

	public static string mode;

	public static bool isActive;

	private float moveSpeed = 1f;

	private void Awake()
	{
		Instructions.instructions = this;
	}

	private void OnEnable()
	{
		Instructions.mixNum = 0;
		Instructions.isMix = false;
		Instructions.isActive = true;
		Globals.boardX = -2.32f;
		Globals.boardY = 3.09f;
		Instructions.mode = Game.gameMode.name;
		// Puzzles and TimeTrial use a per-map file indexed by package. Each mini-game has a fixed
		// entry in the shared mini-games file. An unlisted mode keeps the previous numLevel.
		switch (Instructions.mode)
		{
		case "Puzzles":
		case "TimeTrial":
			Files.ReadFile(Files.instructionsFiles[Levels.numMap]);
			Instructions.numLevel = Game.numLevelPackage;
			break;
		case "EatAll":
			Files.ReadFile(Files.instructionsMiniGamesFile);
			Instructions.numLevel = 0;
			break;
		case "CollectPoints":
			Files.ReadFile(Files.instructionsMiniGamesFile);
			Instructions.numLevel = 1;
			break;
		case "HitAllTargets":
			Files.ReadFile(Files.instructionsMiniGamesFile);
			Instructions.numLevel = 2;
			break;
		case "Maze":
			Files.ReadFile(Files.instructionsMiniGamesFile);
			Instructions.numLevel = 3;
			break;
		case "PlayChess":
			Files.ReadFile(Files.instructionsMiniGamesFile);
			Instructions.numLevel = 4;
			break;
		}
		// One is added so that the check numMove < numMoves - 1 replays exactly the file's move
		// count. For example, 4 moves gives numMoves 5 and indices 0 to 3.
		Instructions.numMoves = Files.GetNumMoves(Instructions.numLevel) + 1;
		if (Instructions.mode == "Puzzles" || Instructions.mode == "TimeTrial")
		{
			this.levelNameObject.name = "Text_level" + Levels.numMap + "-" + Instructions.numLevel;
		}
		else
		{
			this.levelNameObject.name = "Text_" + Instructions.mode;
		}
		Globals.LoadAllText();
		this.CreateInstructions();
	}

	public void OkButton()
	{
		Instructions.isActive = false;
		// If a capture left Piece.pieceEaten set, that object is destroyed and the flag cleared
		// before the board is cleaned.
		if (Piece.isEaten)
		{
			Piece.isEaten = false;
			Piece.pieceEaten.GetComponent<CellObject>().DestroyThis();
		}
		Board.Clean();
		GameObject.Find("Instruction_Panel2").SetActive(false);
		Game.instance.FinishInstructions();
		base.gameObject.SetActive(false);
	}

	private void CreateInstructions()
	{
		Board.Clean();
		Instructions.numMove = 0;
		Game.numMove = 0;
		Files.ReadBoardFromFile(Files.GetPosition(Instructions.numLevel));
		// The first move comes after one second; later moves are spaced three times that.
		base.Invoke("MovePiece", this.moveSpeed);
	}

	private void MovePiece()
	{
		// Once OkButton clears isActive, the pending Invoke does nothing and the loop stops.
		if (Instructions.isActive)
		{
			if (Instructions.numMove < Instructions.numMoves - 1)
			{
				if (Instructions.mode == "Puzzles" || Instructions.mode == "TimeTrial" || Instructions.mode == "PlayChess")
				{
					// Chess modes read moves with an empty colour argument, while mini-game demos
					// force White.
					Files.ReadMoveFromFile(Files.GetMove(Instructions.numLevel, Instructions.numMove), string.Empty);
				}
				else
				{
					Files.ReadMoveFromFile(Files.GetMove(Instructions.numLevel, Instructions.numMove), "White");
				}
				// The move just read is applied using Game.moveFrom and Game.moveTo.
				Board.boardArray[Game.moveFrom[0], Game.moveFrom[1]].GetComponent<Piece>().MoveToCellComputer(Game.moveTo[0], Game.moveTo[1]);
				Instructions.numMove++;
				Game.numMove++;
				base.Invoke("MovePiece", this.moveSpeed * 3f);
			}
			else
			{
				this.CreateInstructions();
			}
		}
	}
}

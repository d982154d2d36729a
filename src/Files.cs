/*
 * Reads JSON puzzle sets from text assets assigned in the Inspector and exposes them through
 * static state, so other scripts can query them without a reference. Awake gathers the assets into
 * static arrays and counts the problems per map and per package. Every getter reads the one shared
 * parsed list, so ReadFile must first be called on the right package. ReadMoveFromFile turns an
 * algebraic move into board coordinates in Game.moveFrom and Game.moveTo. ReadBoardFromFile turns
 * a slash-separated layout string into pieces, monsters and items on Board.
 */
using UnityEngine;

using System.Collections.Generic;

using UnityEngine.UI;



public class Files : MonoBehaviour 
{
	public TextAsset test1Loader;
	public static TextAsset test1;
	/// <summary>
	/// Only this declaration uses the name; the foreach loops below declare locals with the same
	/// name.
	/// </summary>
	static string[] file;
	/// <summary>
	/// Parsed problems of whichever file ReadFile last read; shared by every getter below.
	/// </summary>
	static List<object> problems;

	public TextAsset[] filesLoader1;
	public TextAsset[] filesLoader2;
	public TextAsset[] filesLoader3;
	public TextAsset[] filesLoader4;
	/// <summary>
	/// Indexed [map][package]; filled from the four Inspector arrays in Awake.
	/// </summary>
	public static TextAsset[][] files;
	
	public static int[] numPositionsInMap;
	static int[][] numProblemsInPackages;

	public TextAsset instructionsFileLoader1;
	public TextAsset instructionsFileLoader2;
	public TextAsset instructionsFileLoader3;
	public TextAsset instructionsFileLoader4;
	public static TextAsset[] instructionsFiles;
	public TextAsset instructionsMiniGamesFileLoader;
	public static TextAsset instructionsMiniGamesFile;
	public TextAsset playChessFileLoader1;
	public TextAsset playChessFileLoader2;
	public TextAsset playChessFileLoader3;
	public TextAsset playChessFileLoader4;
	public static TextAsset[] playChessFiles;



	/// <summary>
	/// Copies the Inspector fields into statics, so any code that reads them must run after this
	/// Awake.
	/// </summary>
	void Awake()
	{
		test1 = test1Loader;

		files = new TextAsset[4][];
		files[0] = filesLoader1;
		files[1] = filesLoader2;
		files[2] = filesLoader3;
		files[3] = filesLoader4;

		instructionsFiles = new TextAsset[4]{instructionsFileLoader1, instructionsFileLoader2, instructionsFileLoader3, instructionsFileLoader4};

		instructionsMiniGamesFile = instructionsMiniGamesFileLoader;

		playChessFiles = new TextAsset[4]{playChessFileLoader1, playChessFileLoader2, playChessFileLoader3, playChessFileLoader4};


		ReadAllFiles();
	}


	/// <summary>
	/// Makes two passes over every package, one for map totals and one per package, and each pass
	/// reparses each file. Afterwards the shared list holds the last package of the last map.
	/// </summary>
	void ReadAllFiles()
	{
		numPositionsInMap = new int[files.Length];
		for (int numMap = 0; numMap < files.Length; numMap++)
		{
			numPositionsInMap[numMap] = 0;
			foreach (TextAsset file in files[numMap])
			{
				ReadFile(file);
				numPositionsInMap[numMap] += GetNumProblems();
			}
		}

		numProblemsInPackages = new int[files.Length][];
		for (int numMap = 0; numMap < files.Length; numMap++)
		{
			TextAsset[] filesInMap = files[numMap];

			numProblemsInPackages[numMap] = new int[filesInMap.Length];
			for (int numPackage = 0; numPackage < filesInMap.Length; numPackage++)
			{
				TextAsset file = filesInMap[numPackage];
				ReadFile(file);
				numProblemsInPackages[numMap][numPackage] = GetNumProblems();
			}
		}
	}

	public static int GetNumProblemsInMap(int numMap)
	{
		return numPositionsInMap[numMap];
	}

	/// <summary>
	/// Counts one cup for every package in a map after map 0 and one more for every package with at
	/// least 10 problems. For example, map 1 with packages of 5, 12 and 8 problems gives 3 + 1 = 4.
	/// The count is returned boxed as object.
	/// </summary>
	internal static object GetNumCupsInMap(int numMap)
	{
		int numCups = 0;

		int[] problemsInMap = numProblemsInPackages[numMap];
		for (int numPackage = 0; numPackage < problemsInMap.Length; numPackage++)
		{
			if (IsPlayChessPackage(numMap, numPackage))
				numCups += 1;
			
			if (IsTimeTrialPackage(numMap, numPackage))
				numCups += 1;
		}

		return numCups;
	}

    //Files Opeartions
    public static void ReadFile(TextAsset text)
	{
		// Replaces the shared list. The top level of the JSON must be an array, or the cast yields
		// null.
		problems = MiniJSON.Json.Deserialize(text.text) as List<object>;
	}
	
    public static int GetNumProblems()
	{
		return problems.Count;
	}

	public static Dictionary<string, object> GetProblem(int numPosition)
	{
		return (Dictionary<string, object>) problems[numPosition];
	}

	public static string GetMode(int numPosition)
	{
		return (string) GetProblem(numPosition)["mode"];
	}

	public static string GetPosition(int numPosition)
	{
		return (string) GetProblem(numPosition)["position"];
	}
	
	/// <summary>
	/// Formatting the value to a string and parsing it back gives an int whatever numeric type the
	/// JSON parser boxed it as. GetLimitNumMoves, GetTime and GetNumPoints read their numbers the
	/// same way.
	/// </summary>
	public static int GetPlayChessDifficulty(int numPosition)
	{
        object value = GetProblem(numPosition)["difficulty"];
        return int.Parse(string.Format("{0}", value));
	}
	
	/// <summary>
	/// Joins the three position fields with single spaces in this order, and all three keys must
	/// exist.
	/// </summary>
	public static string GetPlayChessPosition(int numPosition)
	{
		return (string) GetProblem(numPosition)["positionBefore"] +
			' ' + (string) GetProblem(numPosition)["position"] +
				' ' + (string) GetProblem(numPosition)["positionAfter"];
	}

	/// <summary>
	/// Split with no arguments splits on whitespace, so moves are space-separated. Consecutive
	/// spaces would produce empty entries that are still counted and indexed.
	/// </summary>
	public static string GetMove(int numPosition, int numMove)
	{
		string[] p = ( (string)GetProblem(numPosition)["moves"] ).Split();
		return p[numMove];
	}
	
	public static int GetNumMoves(int numPosition)
	{
		string[] p = ( (string)GetProblem(numPosition)["moves"] ).Split();
		return p.Length;
	}

	public static int GetLimitNumMoves(int numPosition)
	{
        object value = GetProblem(numPosition)["numMoves"];
        return int.Parse(string.Format("{0}", value));
	}

    internal static float GetTime(int numPosition)
    {
        object value = GetProblem(numPosition)["time"];
        return int.Parse(string.Format("{0}", value));
    }

    public static int GetNumPoints(int numPosition)
	{
        object value = GetProblem(numPosition)["numPoints"];
        return int.Parse(string.Format("{0}", value));
	}

    //Update Game
    public static void ReadMoveFromFile(string move, string color="")
	{
		// A '#' marks the move as mate. It is recorded before the suffixes are stripped.
		if (move.IndexOf("#") != -1)
			Game.isMate = true;
		else
			Game.isMate = false;

	//Clean move
	move = move.Replace("#", string.Empty);
	move = move.Replace("+", string.Empty);
	// After cleanup "Nxf3+" becomes "Nf3" and "exd5" becomes "ed5", so the length checks below
	// tell disambiguated moves from plain ones.
	move = move.Replace("x", string.Empty);
	
	//Détectar tipus peça
	string piece = "Pawn";
	// Any first character other than R, N, Q, K or B, such as a file letter, means a pawn.
	switch(move[0])
	{
		case 'R':
		piece = "Rook";
		break;
		case 'N':
		piece = "Knight";
		break;
		case 'Q':
		piece = "Queen";
		break;
		case 'K':
		piece = "King";
		break;
		case 'B':
		piece = "Bishop";
		break;
	}
	//Detectar color
	if (color == string.Empty)
	{
		// With no color given, even move counts are White and odd ones Black.
		if (Game.numMove%2 == 0)
			color = "White";
		else
			color = "Black";
	}
	//Promocions
	if (move[move.Length-2] == '=')
	{
		Game.isPromotion = true;
		Game.isPromoted = false;
		char c = move[move.Length-1];
		switch(c)
		{
			case 'R':
				Game.pieceToPromote = "Rook";
			break;
			case 'N':
				Game.pieceToPromote = "Knight";
			break;
			case 'Q':
				Game.pieceToPromote = "Queen";
			break;
			case 'K':
				Game.pieceToPromote = "King";
			break;
			case 'B':
				Game.pieceToPromote = "Bishop";
			break;
		}
		//Trobar moviment
		Game.moveTo[0] = move[move.Length-4] - 97;
		// Subtracting 97 ('a') turns files a–h into columns 0–7. 7 - (rank - 49) turns ranks 1–8
		// into rows 7–0, so "e8=Q" targets (4, 0).
		Game.moveTo[1] = 7 - (move[move.Length-3] - 49);
		// The source square is in the move's first column, one row back toward the mover's side.
		Game.moveFrom[0] = move[0] - 97;
		Game.moveFrom[1] = Game.moveTo[1] + (color == "White" ? 1 : -1);
	}
	else
	{
		Game.isPromotion = false;
		//Trobar moviment
		Game.moveTo[0] = move[move.Length-2] - 97;
		Game.moveTo[1] = 7 - (move[move.Length-1] - 49);
		
		//Buscar peces que es poden moure alla
		
		foreach(GameObject go in Board.boardArray)
		{
			if (go != null && go.GetComponent<Piece>() != null)
			{
				Piece p = go.GetComponent<Piece>();
				if ( (p.piece == piece) && (p.color == color))
				{
					Guide.CreateGuide(p.x, p.y, piece, p.color);
					//Comprovar que la celda està dins
					if (Guide.IsInGuide(Game.moveTo[0], Game.moveTo[1]))
					{
						// For a four-character move, such as "Nbd2" or "R1e4", the second
						// character filters candidates by file or by rank.
						if ( (piece != "Pawn") && (move.Length == 4))
						{
							if ( (move[1] >= '0') && (move[1] <= '8') )
							{
								if (p.y == 7 - (move[1] - 49))
								{
									Game.moveFrom[0] = p.x;
									Game.moveFrom[1] = p.y;
								}
							}
							else if ( (move[1] >= 'a') && (move[1] <= 'h') )
							{
								if (p.x == move[1] - 97)
								{
									Game.moveFrom[0] = p.x;
									Game.moveFrom[1] = p.y;
								}
							}
						}
						else if ( (piece == "Pawn") && (move.Length == 3))
						{
							if ( (move[0] >= 'a') && (move[0] <= 'h') )
							{
								if (p.x == move[0] - 97)
								{
									Game.moveFrom[0] = p.x;
									Game.moveFrom[1] = p.y;
								}
							}
						}
						else
						{
							Game.moveFrom[0] = p.x;
							Game.moveFrom[1] = p.y;
						}
					}
					// Clears the guide before the next candidate builds its own.
					Guide.CleanGuide();
				}
			}
		}
	}
}
	
	//BoardsDebugLoad
	public static void ReadBoardFromFile(string line)
	{
		// i is the column and j the row. Digits skip that many empty cells and '/' moves to the
		// start of the next row, so "2a/8" places monster 0 at (2, 0).
		int i = 0;
		int j = 0;
		foreach(char c in line)
		{
			//Empty cells
			if ((c >= '0') && (c <= '8'))
				i += c - 48;
			//Parse next line
			else if (c == '/') {
				j++;
				i = 0;
			}
			//Pieces and monsters
			else 
			{
				switch(c)
				{
					case 'h':
						Board.instance.AddItem(i, j, "Hole", "White");
					break;
					case 'i':
						Board.instance.AddItem(i, j, "Target", "Black");
					break;
					case 'j':
						Board.instance.AddItem(i, j, "Cup", "Black");
					break;
					case 'a':
						Board.instance.AddMonster(i, j, 0, "Black");
					break;
					case 'c':
						Board.instance.AddMonster(i, j, 1, "Black");
					break;
					case 'd':
						Board.instance.AddMonster(i, j, 2, "Black");
					break;
					case 'e':
						Board.instance.AddMonster(i, j, 3, "Black");
					break;
					case 'f':
						Board.instance.AddMonster(i, j, 4, "Black");
					break;
					case 'g':
						Board.instance.AddMonster(i, j, 5, "Black");
					break;
					default:
						// Any other character is looked up in the Globals tables for its piece
						// name and color.
						Board.instance.AddPiece(i, j, Globals.piecesAscii[c], Globals.colorAscii[c]);
					break;
				}
				// Each placed object takes up exactly one cell.
				i++;
			}
		}
	}


	internal static bool IsTimeTrialPackage(int numMap, int numPackage)
	{
		// A package counts as time trial only by its size: 10 or more problems.
		return (GetNumProblemsInPackage(numMap, numPackage) >= Globals.TimeTrialNumProblems);
	}

	internal static bool IsPlayChessPackage(int numMap, int numPackage)
	{
		// Every package of every map after map 0 counts as play-chess.
		return (numMap > 0);
	}



	public static int GetNumProblemsInPackage(int numMap, int numPackage)
	{
		return numProblemsInPackages[numMap][numPackage];
	}

	internal static int GetNumPackagesInMap(int numMap)
	{
		return numProblemsInPackages[numMap].Length;
	}
}

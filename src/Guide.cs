/*
 * Keeps an 8×8 grid of marker objects over the board and uses their active state as a scratch set
 * of marked squares. Awake instantiates the grid and hides every marker. CreateGuide passes a
 * piece to its per-piece class, which calls AddCell on each square that piece can reach. IsCheck,
 * GetCheck and GetRandomMove reuse the same grid to compute positions: each fills it from pieces
 * and clears it again. As a result, any highlights shown to the player are gone after they run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Guide : MonoBehaviour
{
	public GameObject guideObject;

	/// <summary>
	/// Indexed [column, row]. An active marker means the square is marked.
	/// </summary>
	public static GameObject[,] guideArray = new GameObject[8, 8];

	private static Color[] guideColor = new Color[2];

	private void Awake()
	{
		Guide.guideColor[0] = new Color(255f, 255f, 255f, 0f);
		Guide.guideColor[1] = new Color(255f, 255f, 255f, 255f);
		this.InitGuide();
		Guide.CleanGuide();
	}

	private void InitGuide()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				// Columns advance by boardCellSize from guideX. Rows go downward, so y decreases
				// as the row index grows.
				Guide.guideArray[j, i] = UnityEngine.Object.Instantiate(this.guideObject, new Vector3(Globals.guideX + j * Globals.boardCellSize, Globals.guideY - i * Globals.boardCellSize, -1f), this.guideObject.transform.rotation);
				// Each marker stores its own coordinates, so a click on it knows which square it
				// stands for.
				GuideObject guideObject = Guide.guideArray[j, i].GetComponent<GuideObject>();
				guideObject.x = j;
				guideObject.y = i;
				Guide.RemoveCell(j, i);
			}
		}
	}

	public static void CleanGuide()
	{
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				Guide.RemoveCell(j, i);
			}
		}
	}

	/// <summary>
	/// An unknown piece name marks nothing. The colour is passed on so each generator can tell
	/// which occupied squares are capturable.
	/// </summary>
	public static void CreateGuide(int column, int row, string piece, string color)
	{
		switch (piece)
		{
		case "Pawn":
			guidePawn.Create(column, row, color);
			break;
		case "Knight":
			guideKnight.Create(column, row, color);
			break;
		case "Bishop":
			guideBishop.Create(column, row, color);
			break;
		case "Rook":
			guideRook.Create(column, row, color);
			break;
		case "Queen":
			guideQueen.Create(column, row, color);
			break;
		case "King":
			guideKing.Create(column, row, color);
			break;
		}
	}

	public static bool IsInGuide(int x, int y)
	{
		return Guide.guideArray[x, y].activeSelf;
	}

	public static void AddCell(int x, int y)
	{
		Guide.guideArray[x, y].SetActive(true);
	}

	public static void RemoveCell(int x, int y)
	{
		Guide.guideArray[x, y].SetActive(false);
	}

	public static bool IsCheck()
	{
		// Cleared first so leftover highlights are not mistaken for reached squares.
		Guide.CleanGuide();
		// Marks the union of the squares reached by every piece on the board, then looks for a
		// King or a Target item standing on a marked square. Colour is not compared at this step;
		// only what the generators marked decides.
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				GameObject cellObject = Board.boardArray[i, j];
				if (cellObject != null && cellObject.GetComponent<Piece>() != null)
				{
					Piece piece = cellObject.GetComponent<Piece>();
					Guide.CreateGuide(piece.x, piece.y, piece.piece, piece.color);
				}
			}
		}
		GameObject[,] board = Board.boardArray;
		int width = board.GetLength(0);
		int height = board.GetLength(1);
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				GameObject cellObject = board[x, y];
				if (cellObject != null)
				{
					if (cellObject.GetComponent<Piece>() != null)
					{
						Piece piece = cellObject.GetComponent<Piece>();
						if (piece.piece == "King" && Guide.IsInGuide(piece.x, piece.y))
						{
							Guide.CleanGuide();
							return true;
						}
					}
					else if (cellObject.GetComponent<Item>() != null)
					{
						Item item = cellObject.GetComponent<Item>();
						if (item.item == "Target" && Guide.IsInGuide(item.x, item.y))
						{
							Guide.CleanGuide();
							return true;
						}
					}
				}
			}
		}
		Guide.CleanGuide();
		return false;
	}

	/// <summary>
	/// Builds the reach of one attacker at a time. Every King or Target it reaches is recorded as
	/// {attackerX, attackerY, targetX, targetY}, and the grid is cleared after each attacker so
	/// reaches do not mix.
	/// </summary>
	public static List<int[]> GetCheck()
	{
		List<int[]> list = new List<int[]>();
		GameObject[,] board = Board.boardArray;
		int width = board.GetLength(0);
		int height = board.GetLength(1);
		for (int x = 0; x < width; x++)
		{
			for (int y = 0; y < height; y++)
			{
				GameObject attackerObject = board[x, y];
				if (attackerObject != null && attackerObject.GetComponent<Piece>() != null)
				{
					Piece attacker = attackerObject.GetComponent<Piece>();
					Guide.CreateGuide(attacker.x, attacker.y, attacker.piece, attacker.color);
					for (int targetX = 0; targetX < width; targetX++)
					{
						for (int targetY = 0; targetY < height; targetY++)
						{
							GameObject cellObject = board[targetX, targetY];
							if (cellObject != null && cellObject.GetComponent<Piece>() != null)
							{
								Piece piece = cellObject.GetComponent<Piece>();
								if (piece.piece == "King" && Guide.IsInGuide(piece.x, piece.y))
								{
									list.Add(new int[]
									{
										attacker.x,
										attacker.y,
										piece.x,
										piece.y
									});
								}
							}
							else if (cellObject != null && cellObject.GetComponent<Item>() != null)
							{
								Item item = cellObject.GetComponent<Item>();
								if (item.item == "Target" && Guide.IsInGuide(item.x, item.y))
								{
									list.Add(new int[]
									{
										attacker.x,
										attacker.y,
										item.x,
										item.y
									});
								}
							}
						}
					}
					Guide.CleanGuide();
				}
			}
		}
		return list;
	}

	public static int[] GetRandomMove(string color)
	{
		List<int[]> moves = new List<int[]>();
		// The foreach visits every cell of the 2D board array.
		foreach (GameObject gameObject in Board.boardArray)
		{
			if (gameObject != null && gameObject.GetComponent<Piece>() != null && gameObject.GetComponent<Piece>().color == color)
			{
				Piece piece = gameObject.GetComponent<Piece>();
				Guide.CreateGuide(piece.x, piece.y, piece.piece, piece.color);
				for (int i = 0; i < 8; i++)
				{
					for (int j = 0; j < 8; j++)
					{
						if (Guide.IsInGuide(j, i))
						{
							// Moves are stored as {fromColumn, fromRow, toColumn, toRow}, with j
							// as the column and i as the row.
							moves.Add(new int[] { piece.x, piece.y, j, i });
						}
					}
				}
				Guide.CleanGuide();
			}
		}
		// Picks one move uniformly from every marked move of that colour. If the list is empty,
		// the index 0 is out of range and the call throws.
		return moves[UnityEngine.Random.Range(0, moves.Count)];
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

public class Guide : MonoBehaviour
{
	public GameObject guideObject;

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
				Guide.guideArray[j, i] = (GameObject)UnityEngine.Object.Instantiate(this.guideObject, new Vector3(Globals.guideX + (float)j * Globals.boardCellSize, Globals.guideY - (float)i * Globals.boardCellSize, -1f), this.guideObject.transform.rotation);
				GuideObject component = Guide.guideArray[j, i].GetComponent<GuideObject>();
				component.x = j;
				component.y = i;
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
		bool value = true;
		return Guide.guideArray[x, y].activeSelf == value;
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
		Guide.CleanGuide();
		for (int i = 0; i < 8; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				GameObject gameObject = Board.boardArray[i, j];
				if (gameObject != null && gameObject.GetComponent<Piece>() != null)
				{
					Piece component = gameObject.GetComponent<Piece>();
					Guide.CreateGuide(component.x, component.y, component.piece, component.color);
				}
			}
		}
		GameObject[,] obj;
		obj = Board.boardArray;
		int length;
		length = obj.GetLength(0);
		int length2;
		length2 = obj.GetLength(1);
		for (int num = 0; num < length; num++)
		{
			for (int num2 = 0; num2 < length2; num2++)
			{
				GameObject gameObject2;
				gameObject2 = obj[num, num2];
				if (gameObject2 != null)
				{
					if (gameObject2.GetComponent<Piece>() != null)
					{
						Piece component2 = gameObject2.GetComponent<Piece>();
						if (component2.piece == "King" && Guide.IsInGuide(component2.x, component2.y))
						{
							Guide.CleanGuide();
							return true;
						}
					}
					else if (gameObject2.GetComponent<Item>() != null)
					{
						Item component3 = gameObject2.GetComponent<Item>();
						if (component3.item == "Target" && Guide.IsInGuide(component3.x, component3.y))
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

	public static List<int[]> GetCheck()
	{
		List<int[]> list = new List<int[]>();
		GameObject[,] obj2;
		obj2 = Board.boardArray;
		int length2;
		length2 = obj2.GetLength(0);
		int length;
		length = obj2.GetLength(1);
		for (int num = 0; num < length2; num++)
		{
			for (int num2 = 0; num2 < length; num2++)
			{
				GameObject gameObject2;
				gameObject2 = obj2[num, num2];
				if (gameObject2 != null && gameObject2.GetComponent<Piece>() != null)
				{
					Piece component = gameObject2.GetComponent<Piece>();
					Guide.CreateGuide(component.x, component.y, component.piece, component.color);
					GameObject[,] obj;
					obj = Board.boardArray;
					int length4;
					length4 = obj.GetLength(0);
					int length3;
					length3 = obj.GetLength(1);
					for (int num3 = 0; num3 < length4; num3++)
					{
						for (int num4 = 0; num4 < length3; num4++)
						{
							GameObject gameObject;
							gameObject = obj[num3, num4];
							if (gameObject != null && gameObject.GetComponent<Piece>() != null)
							{
								Piece component2 = gameObject.GetComponent<Piece>();
								if (component2.piece == "King" && Guide.IsInGuide(component2.x, component2.y))
								{
									list.Add(new int[]
									{
										component.x,
										component.y,
										component2.x,
										component2.y
									});
								}
							}
							else if (gameObject != null && gameObject.GetComponent<Item>() != null)
							{
								Item component3 = gameObject.GetComponent<Item>();
								if (component3.item == "Target" && Guide.IsInGuide(component3.x, component3.y))
								{
									list.Add(new int[]
									{
										component.x,
										component.y,
										component3.x,
										component3.y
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
		foreach (GameObject gameObject in Board.boardArray)
		{
			if (gameObject != null && gameObject.GetComponent<Piece>() != null && gameObject.GetComponent<Piece>().color == color)
			{
				Piece component = gameObject.GetComponent<Piece>();
				Guide.CreateGuide(component.x, component.y, component.piece, component.color);
				for (int i = 0; i < 8; i++)
				{
					for (int j = 0; j < 8; j++)
					{
						if (Guide.IsInGuide(j, i))
						{
							moves.Add(new int[] { component.x, component.y, j, i });
						}
					}
				}
				Guide.CleanGuide();
			}
		}
		return moves[UnityEngine.Random.Range(0, moves.Count)];
	}
}

/*
 * Keeps the 8×8 board as a static array of GameObjects indexed [x, y]. Row y grows downward on
 * screen. Board converts between cells and world positions and spawns pieces, monsters and items
 * from prefabs. It also moves and removes objects so the array and each object's own coordinates
 * stay in step. Only the single instance set in Awake can spawn, because spawning needs its prefab
 * fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Board : MonoBehaviour 
{
	public static Board instance;
	public GameObject pieceObject;
	public GameObject monsterObject;
	public GameObject itemObject;
	public GameObject cageObject;
	public static GameObject[,] boardArray = new GameObject[8,8];

	public Vector2 clickedCell;
	public bool isClickedCell;

	void Awake()
	{
		instance = this;
	}

	public static bool CellIsFree(int x, int y)
	{
   		if (boardArray[x,y] == null)
   			return true;
   		return false;
   	}

   	public static bool CellCanBeEaten(int x, int y, string color)
   	{
   		// True only for an occupied cell holding a CellObject of a different color; empty cells
   		// return false.
   		if((boardArray[x,y] != null) && (boardArray[x,y].GetComponent<CellObject>() != null) && (boardArray[x,y].GetComponent<CellObject>().color != color))
   			return true;
   		return false;
   	}

   	public static Vector3 GetCellPosition(int x, int y)
   	{
   		// Row 0 sits at boardY and each further row is one cell size lower.
   		return new Vector3(Globals.boardX + x*Globals.boardCellSize, Globals.boardY - y*Globals.boardCellSize, 0);
   	}

   	public static Vector2 GetCell(float x, float y)
   	{
   		int newX = Mathf.RoundToInt((x - Globals.boardX)/Globals.boardCellSize);
   		// This inverts GetCellPosition. For y = boardY - 2·size it gives 8 - round(6) = 2.
   		// Rounding snaps positions near a cell to that cell.
   		int newY = 8 - Mathf.RoundToInt((y - Globals.boardY + 8 * Globals.boardCellSize)/Globals.boardCellSize);
   		return new Vector2(newX, newY);
   	}

   	public static CellObject GetCellObject(Vector2 cellPosition)
   	{
   		// The cell must be occupied, because it is dereferenced directly.
   		return boardArray[(int) cellPosition.x, (int) cellPosition.y].GetComponent<CellObject>();
   	}

   	public static Piece GetPiece(Vector2 cellPosition)
   	{
   		return boardArray[(int) cellPosition.x, (int) cellPosition.y].GetComponent<Piece>();
   	}

   	public static bool InRange(int x)
   	{
   		if ( (x >= 0) && (x < 8) )
   			return true;
   		return false;
   	}

   	/// <summary>
   	/// Fractional values such as 7.5 also pass, because the test is only x &lt; 8.
   	/// </summary>
   	public static bool InRange(float x)
   	{
   		if ( (x >= 0) && (x < 8) )
   			return true;
   		return false;
   	}

   	public void AddPiece(int x, int y, string piece, string color)
   	{
   		// Overwrites whatever reference the cell held without removing it. The Add methods all
   		// assume an empty cell.
   		boardArray[x,y] = Instantiate(pieceObject);
   		boardArray[x,y].GetComponent<Piece>().x = x;
   		boardArray[x,y].GetComponent<Piece>().y = y;
   		boardArray[x,y].GetComponent<Piece>().piece = piece;
   		boardArray[x,y].GetComponent<Piece>().color = color;
   	}

   	public void AddMonster(int x, int y, int monster, string color)
   	{
   		boardArray[x,y] = Instantiate(monsterObject);
   		boardArray[x,y].GetComponent<Monster>().x = x;
   		boardArray[x,y].GetComponent<Monster>().y = y;
   		boardArray[x,y].GetComponent<Monster>().monster = monster;
   		boardArray[x,y].GetComponent<Monster>().color = color;
   	}

   	public void AddItem(int x, int y, string item, string color = "White")
   	{
   		boardArray[x,y] = Instantiate(itemObject);
   		boardArray[x,y].GetComponent<Item>().x = x;
   		boardArray[x,y].GetComponent<Item>().y = y;
   		boardArray[x,y].GetComponent<Item>().item = item;
   		boardArray[x,y].GetComponent<Item>().color = color;
   	}

   	public static void RemoveCellObject(int x, int y)
   	{
   		GameObject piece = boardArray[x,y];
   		piece.GetComponent<CellObject>().RemoveThis();
   		boardArray[x,y] = null;
   	}

    public static void MoveCellObject(CellObject piece, int newX, int newY)
   	{
   		// The old coordinates are read from the object before ChangePosition updates them, so this
   		// order is required.
   		boardArray[newX, newY] = boardArray[piece.x, piece.y];
   		boardArray[piece.x, piece.y] = null;
   		piece.ChangePosition(newX, newY);
   	}

	public static int GetNumMonsters()
	{
		int numMonsters = 0;
		foreach(GameObject go in Board.boardArray)
		{
			if ((go != null) && (go.GetComponent<Monster>() != null))
				numMonsters++;
		}
		return numMonsters;
	}

	public static int GetNumTargets()
	{
		int numTargets = 0;
		foreach(GameObject go in Board.boardArray)
		{
			if ((go != null) && (go.GetComponent<Item>() != null) && (go.GetComponent<Item>().item == "Target"))
				numTargets++;
		}
		return numTargets;
	}

  	public static void Clean()
  	{
	  	// First each object removes itself, then every cell is nulled, so the array never points
	  	// at removed objects.
	  	foreach(GameObject go in Board.boardArray)
	  	{
	  		if (go != null)
	  			go.GetComponent<CellObject>().RemoveThis();
	  	}
	  	//Canviar el contingut a null
	  	for (int x = 0; x < 8; x++)
	  		for (int y = 0; y < 8; y++)
	  			boardArray[x,y] = null;
  	}

    public void ExplodeAll(string color)
    {
        List<Piece> pieces = new List<Piece>();
        foreach (GameObject go in Board.boardArray)
        {
            if (go != null)
            {
                Piece piece = go.GetComponent<Piece>();
                if ( (piece!=null) && (piece.color == color) )
                {
                    pieces.Add(piece);
                }
            }
        }
        // The cages are added over time, so the pieces are gathered first and the caging runs as a
        // coroutine.
        StartCoroutine(ExplodeAllDelay(pieces));
    }

    IEnumerator ExplodeAllDelay(List<Piece> pieces)
    {
        int numLevel = Game.numLevel;
        foreach (Piece p in pieces)
        {
            // Stops caging if the level number changes while the coroutine is still waiting.
            if (Game.numLevel == numLevel)
            {
                GameObject cage = Instantiate(cageObject, GetCellPosition(p.x, p.y), Game.instance.gameObject.transform.rotation);
                cage.transform.parent = p.transform;
                // A random 0.1–0.3 second pause between cages.
                yield return new WaitForSeconds(Random.Range(0.1f, 0.3f));
            }
        }
    }
}

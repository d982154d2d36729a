/*
 * Turns piece, monster and item names into sprites. Awake copies the arrays set in the Inspector
 * into static fields, so the static getters work only after Awake. Pieces are chosen first by the
 * saved user's piece set and then by color plus type.
 */
using UnityEngine;
using System.Collections.Generic;

internal class Sprites : MonoBehaviour
{
    public Sprite[] piecesDefault;
    public Sprite[] piecesVincen;
    public Sprite[] piecesKingdom;
	public static Sprite[][] pieces;

    public Sprite[] monstersHolder;
    public static Sprite[] monsters;

    public Sprite[] itemsHolder;
    public static Sprite[] items;

    /// <summary>
    /// Each piece set array must follow this order: White Pawn to King at 0–5, then Black Pawn to
    /// King at 6–11.
    /// </summary>
    public static Dictionary<string, int> piecesSprites = new Dictionary<string, int>()
    {
        {"WhitePawn", 0}, {"WhiteKnight", 1}, {"WhiteBishop", 2}, {"WhiteRook", 3}, {"WhiteQueen", 4}, {"WhiteKing", 5},
        {"BlackPawn", 6}, {"BlackKnight", 7}, {"BlackBishop", 8}, {"BlackRook", 9}, {"BlackQueen", 10}, {"BlackKing", 11},
    };

    public static Dictionary<string, int> itemsSprites = new Dictionary<string, int>()
    {
        {"Hole", 0}, {"Target", 1}, {"Cup", 2}
    };

    public void Awake()
    {
        // This order fixes the set index: 0 is piecesVincen, 1 is piecesKingdom and 2 is
        // piecesDefault.
        pieces = new Sprite[][] {piecesVincen, piecesKingdom, piecesDefault};
        monsters = monstersHolder;
        items = itemsHolder;
    }

    public static Sprite GetPiece(string color, string piece)
    {
        // "White" + "Queen" gives "WhiteQueen", index 4 in the set picked by savedUser.pieces. An
        // unknown name throws KeyNotFoundException.
        return pieces[SaveLoad.savedUser.pieces][piecesSprites[color + piece]];
    }

    public static Sprite GetMonster(int monster)
    {
        return monsters[monster];
    }

    public static Sprite GetItem(string item)
    {
        return items[itemsSprites[item]];
    }
}

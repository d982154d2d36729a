/*
 * Marks a queen's moves as the union of the rook lines and bishop diagonals from its square.
 */
using UnityEngine;

public class guideQueen : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		guideRook.Create(column, row, color);
		guideBishop.Create(column, row, color);
	}
}

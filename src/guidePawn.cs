/*
 * Marks a pawn's forward steps and diagonal captures. White moves toward lower row indices,
 * because direction 1 is subtracted, and any other colour moves toward higher ones.
 */
using UnityEngine;

public class guidePawn : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		int direction;
		if (color == "White")
		{
			direction = 1;
		}
		else
		{
			direction = -1;
		}
		if (Board.InRange(row - direction) && Board.CellIsFree(column, row - direction))
		{
			Guide.AddCell(column, row - direction);
			// The double step is offered only from row 6 for White or row 1 otherwise, and only
			// when the single step was free. For example, White on row 6 reaches rows 5 and 4.
			if ((direction == 1 && row == 6) || (direction == -1 && row == 1))
			{
				if (Board.InRange(row - 2 * direction) && Board.CellIsFree(column, row - 2 * direction))
				{
					Guide.AddCell(column, row - 2 * direction);
				}
			}
		}
		// Diagonal squares are marked only when they are capturable, never when they are empty.
		if (Board.InRange(column + 1) && Board.InRange(row - direction) && Board.CellCanBeEaten(column + 1, row - direction, color))
		{
			Guide.AddCell(column + 1, row - direction);
		}
		if (Board.InRange(column - 1) && Board.InRange(row - direction) && Board.CellCanBeEaten(column - 1, row - direction, color))
		{
			Guide.AddCell(column - 1, row - direction);
		}
	}
}

/*
 * Marks a rook's moves by walking left, right, up and down from its square. Each walk marks free
 * squares. It marks the first capturable square and stops there, and it stops without marking at
 * any other occupied square or at the board edge.
 */
using UnityEngine;

public class guideRook : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		for (int i = column - 1; i >= 0; i--)
		{
			if (Board.CellIsFree(i, row) || Board.CellCanBeEaten(i, row, color))
			{
				Guide.AddCell(i, row);
				// Marking comes before the break, so a capture square is included but nothing
				// beyond it.
				if (!Board.CellIsFree(i, row))
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		for (int j = column + 1; j < 8; j++)
		{
			if (Board.CellIsFree(j, row) || Board.CellCanBeEaten(j, row, color))
			{
				Guide.AddCell(j, row);
				if (!Board.CellIsFree(j, row))
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		for (int k = row - 1; k >= 0; k--)
		{
			if (Board.CellIsFree(column, k) || Board.CellCanBeEaten(column, k, color))
			{
				Guide.AddCell(column, k);
				if (!Board.CellIsFree(column, k))
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		for (int l = row + 1; l < 8; l++)
		{
			if (Board.CellIsFree(column, l) || Board.CellCanBeEaten(column, l, color))
			{
				Guide.AddCell(column, l);
				if (!Board.CellIsFree(column, l))
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
	}
}

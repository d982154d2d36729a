/*
 * Marks the squares a bishop can reach by walking the four diagonals outward from its square. Each
 * walk marks free squares. It marks the first capturable square and stops there, and it stops
 * without marking at any other occupied square or at the board edge.
 */
using UnityEngine;

public class guideBishop : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		// The up-left diagonal comes first, with both indices decreasing. The three loops below
		// cover the other diagonals in the same way.
		for (int i = column - 1, j = row - 1; i >= 0 && j >= 0; j--, i--)
		{
			if (Board.CellIsFree(i, j) || Board.CellCanBeEaten(i, j, color))
			{
				Guide.AddCell(i, j);
				// Marking comes before the break, so a capture square is included but nothing
				// beyond it.
				if (!Board.CellIsFree(i, j))
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		int k = column + 1;
		int l = row - 1;
		while (k < 8 && l >= 0)
		{
			if (Board.CellIsFree(k, l) || Board.CellCanBeEaten(k, l, color))
			{
				Guide.AddCell(k, l);
				if (!Board.CellIsFree(k, l))
				{
					break;
				}
			}
			else
			{
				break;
			}
			k++;
			l--;
		}
		int m = column - 1;
		int n = row + 1;
		while (m >= 0 && n < 8)
		{
			if (Board.CellIsFree(m, n) || Board.CellCanBeEaten(m, n, color))
			{
				Guide.AddCell(m, n);
				if (!Board.CellIsFree(m, n))
				{
					break;
				}
			}
			else
			{
				break;
			}
			m--;
			n++;
		}
		int p = column + 1;
		int q = row + 1;
		while (p < 8 && q < 8)
		{
			if (Board.CellIsFree(p, q) || Board.CellCanBeEaten(p, q, color))
			{
				Guide.AddCell(p, q);
				if (!Board.CellIsFree(p, q))
				{
					break;
				}
			}
			else
			{
				break;
			}
			p++;
			q++;
		}
	}
}

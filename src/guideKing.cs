/*
 * Marks each on-board neighbouring square that is free or capturable, one step in any direction.
 */
using UnityEngine;

public class guideKing : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		for (int i = -1; i <= 1; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				if (Board.InRange(column + i) && Board.InRange(row + j))
				{
					if (Board.CellIsFree(column + i, row + j) || Board.CellCanBeEaten(column + i, row + j, color))
					{
						Guide.AddCell(column + i, row + j);
					}
				}
			}
		}
	}
}

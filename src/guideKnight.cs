/*
 * Marks knight jumps. The two arrays read index by index give eight offset pairs, such as (1,2)
 * and (-2,-1). Each resulting on-board square that is free or capturable is marked.
 */
using UnityEngine;

public class guideKnight : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		int[] columnOffsets = new int[]
		{
			1,
			2,
			-2,
			-1,
			-1,
			2,
			-2,
			1
		};
		int[] rowOffsets = new int[]
		{
			2,
			1,
			-1,
			-2,
			2,
			-1,
			1,
			-2
		};
		for (int i = 0; i < 8; i++)
		{
			int newColumn = column + columnOffsets[i];
			int newRow = row + rowOffsets[i];
			if (Board.InRange(newColumn) && Board.InRange(newRow))
			{
				if (Board.CellIsFree(newColumn, newRow) || Board.CellCanBeEaten(newColumn, newRow, color))
				{
					Guide.AddCell(newColumn, newRow);
				}
			}
		}
	}
}

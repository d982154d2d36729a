using UnityEngine;

public class guidePawn : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		int num;
		if (color == "White")
		{
			num = 1;
		}
		else
		{
			num = -1;
		}
		if (Board.InRange(row - num) && Board.CellIsFree(column, row - num))
		{
			Guide.AddCell(column, row - num);
			if ((num == 1 && row == 6) || (num == -1 && row == 1))
			{
				if (Board.InRange(row - 2 * num) && Board.CellIsFree(column, row - 2 * num))
				{
					Guide.AddCell(column, row - 2 * num);
				}
			}
		}
		if (Board.InRange(column + 1) && Board.InRange(row - num) && Board.CellCanBeEaten(column + 1, row - num, color))
		{
			Guide.AddCell(column + 1, row - num);
		}
		if (Board.InRange(column - 1) && Board.InRange(row - num) && Board.CellCanBeEaten(column - 1, row - num, color))
		{
			Guide.AddCell(column - 1, row - num);
		}
	}
}

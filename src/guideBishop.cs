using UnityEngine;

public class guideBishop : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		for (int i = column - 1, j = row - 1; i >= 0 && j >= 0; j--, i--)
		{
			if (Board.CellIsFree(i, j) || Board.CellCanBeEaten(i, j, color))
			{
				Guide.AddCell(i, j);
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
			k = k + 1 + l - l--;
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
			m = m - 1 + n - n++;
		}
		int num = column + 1;
		int num2 = row + 1;
		while (num < 8 && num2 < 8)
		{
			if (Board.CellIsFree(num, num2) || Board.CellCanBeEaten(num, num2, color))
			{
				Guide.AddCell(num, num2);
				if (!Board.CellIsFree(num, num2))
				{
					break;
				}
			}
			else
			{
				break;
			}
			num = num + 1 + num2 - num2++;
		}
	}
}

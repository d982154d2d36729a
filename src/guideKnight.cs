using UnityEngine;

public class guideKnight : MonoBehaviour
{
	public static void Create(int column, int row, string color)
	{
		int[] array = new int[]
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
		int[] array2 = new int[]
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
			int num = column + array[i];
			int num2 = row + array2[i];
			if (Board.InRange(num) && Board.InRange(num2))
			{
				if (Board.CellIsFree(num, num2) || Board.CellCanBeEaten(num, num2, color))
				{
					Guide.AddCell(num, num2);
				}
			}
		}
	}
}

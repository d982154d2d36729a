/*
 * A single board marker: clicking it moves the selected piece here, clearing the selection, drag
 * effect and all highlights first.
 */
using System;
using UnityEngine;

public class GuideObject : MonoBehaviour
{
	public int x;

	public int y;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void OnMouseUpAsButton()
	{
		if (Board.instance.isClickedCell)
		{
			Piece piece = Board.GetPiece(Board.instance.clickedCell);
			Board.instance.isClickedCell = false;
			UnityEngine.Object.Destroy(piece.dragEffect);
			Guide.CleanGuide();
			piece.MoveToCellHuman(this.x, this.y, true, 5f);
			// Pieces are re-enabled after the move has started.
			Game.piecesActive = true;
		}
	}
}

/*
 * A chess piece that the player drags with the mouse and the computer moves in code. On mouse down
 * a White piece shows its guide of legal cells. On release it snaps back, counts as a click on its
 * own cell, or moves to a guide cell and reports the move through Game.instance.PieceMoved.
 * Computer moves record any captured piece and check state in static fields. MoveToCellAnimation
 * then reads those fields as the piece arrives, to remove the captured piece, show checks and play
 * particles. Pieces are turned off for the length of each animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Piece : CellObject
{
    /// <summary>
    /// Joined with color to form the sprite key in Sprites, e.g. "White" + "Knight".
    /// </summary>
    public string piece;

    public AudioClip dragSound;
    public AudioClip dropSound;
    
    /// <summary>
    /// Static, so they are set by MoveToCellComputer and read by the animation coroutine it starts.
    /// Only one computer move can be in flight without them being overwritten.
    /// </summary>
    public static bool isEaten;
    public static bool isChecked;
    public static bool isInstructionsMate;
    public static GameObject pieceEaten;
    
    public GameObject dragParticle;
    public GameObject dragEffect;

    /// <summary>
    /// Set on a valid mouse down. DragStopped acts only while it is true, so a release without a
    /// drag does nothing.
    /// </summary>
    public bool drag;

    private void OnMouseUpAsButton()
    {
        // Clicking a Black piece shows a particle for that piece at its cell. Only White pieces
        // can be dragged.
        if (color == "Black")
        {
            ParticleManager.particleManager.createValueParticle(piece, x, y);
        }
    }

    private Vector3 GetMousePosition()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // ScreenToWorldPoint keeps the camera's z, so it is set to 0 to keep the dragged piece on
        // the board plane.
        mousePos.z = 0;

        return mousePos;
    }

    private void OnMouseDown()
    {
        if (Game.piecesActive && !Game.paused && color == "White")
        {
            BlinkEnd();
            drag = true;
            Guide.CleanGuide();
            // PlayChess mode builds its guide through PlayChess, and every other mode through
            // Guide.
            if (Game.mode != "PlayChess")
            {
                Guide.CreateGuide(x, y, piece, color);
            }
            else
            {
                PlayChess.CreateGuide(x, y, piece, color);
            }
            // Draws the dragged piece above all other pieces until it is dropped.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;

            GetComponent<AudioSource>().PlayOneShot(dragSound);
            // The effect is made only once and parented to the piece, so it follows the drag.
            if (dragEffect == null)
            {
                dragEffect = Instantiate(dragParticle, transform.position, transform.rotation);
                dragEffect.transform.parent = transform;
            }
        }
    }

    private void OnMouseDrag()
    {
        if (drag && Game.piecesActive && !Game.paused && color == "White")
        {
            transform.position = GetMousePosition();
        }
    }

    private void OnMouseUp()
    {
        DragStopped();
    }

    public void DragStopped()
    {
        if (drag && Game.piecesActive && !Game.paused && color == "White")
        {
            drag = false;
            Vector2 cell = Board.GetCell(transform.position.x, transform.position.y);

            // Releasing on the piece's own cell counts as a click on that cell. The piece snaps
            // back without animation and the drag effect is kept.
            if (cell == new Vector2(x, y))
            {
                Board.instance.clickedCell = cell;
                Board.instance.isClickedCell = true;
                MoveToCell();
            }
            else
            {
                Destroy(dragEffect);

                // A drop counts only on an in-board cell that is in the current guide. Any other
                // drop animates the piece back at double speed, 10 against 5.
                if (Board.InRange(cell.x) && Board.InRange(cell.y) && Guide.IsInGuide((int)cell.x, (int)cell.y))
                {
                    MoveToCellHuman((int)cell.x, (int)cell.y, true, 5f);
                }
                else
                {
                    MoveToCellHuman(x, y, true, 10f);
                    gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
                }
                Guide.CleanGuide();
                GetComponent<AudioSource>().PlayOneShot(dropSound);
            }
        }
    }

    public void MoveToCellHuman(int newX, int newY, bool animation = false, float animationSpeed = 2.5f)
    {
        // Game is told only when the cell really changes, so returning to the same cell is not a
        // move.
        if (x != newX || y != newY)
        {
            Game.instance.PieceMoved(this, newX, newY);
        }

        if (animation)
        {
            StartCoroutine(MoveToCellAnimation(animationSpeed));
        }
        else
        {
            MoveToCell();
        }
    }

    public void MoveToCellComputer(int newX, int newY)
    {
        isEaten = false;
        
        // The occupant is read before MoveCellObject overwrites the cell, so the captured piece
        // can still be removed when the animation arrives.
        if (Board.boardArray[newX, newY] != null)
        {
            isEaten = true;
            pieceEaten = Board.boardArray[newX, newY];
        }

        Board.MoveCellObject(this, newX, newY);

        isChecked = false;
        isInstructionsMate = false;
        if (Guide.IsCheck())
        {
            isChecked = true;
            // The mate effect is queued only in instructions, when numMove + 1 equals numMoves -
            // 1, e.g. numMove 3 of numMoves 5, and the level is a mate or the mode is PlayChess.
            if (Instructions.isActive && Instructions.numMove + 1 == Instructions.numMoves - 1)
            {
                if (Game.isMate || Game.mode == "PlayChess")
                {
                    isInstructionsMate = true;
                }
            }
        }
        StartCoroutine(MoveToCellAnimation());
    }

    IEnumerator MoveToCellAnimation(float speed = 2.5f)
    {
        Vector3 animPos = Board.GetCellPosition(x, y);

        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

        // Turns off input for every piece until this animation ends.
        Game.piecesActive = false;
        while (transform.position != animPos)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, animPos, step);

            // Being within one step of the target means the piece arrives this frame, so the
            // capture is shown on contact and not at the start.
            if (isEaten && Vector3.Distance(transform.position, animPos) <= step)
            {
                isEaten = false;
                pieceEaten.GetComponent<CellObject>().RemoveThis();
                ParticleManager.particleManager.CreateTakePieceParticle(x, y);
                if (!Instructions.isActive)
                {
                    PieceAndMonster.instance.AnimateMonster();
                }
            }

            // Checked every frame during instructions, so a Pawn on row 0 is promoted to
            // Game.pieceToPromote.
            if (Instructions.isActive && piece == "Pawn" && y == 0)
            {
                PlayChess.PromotePiece(this, Game.pieceToPromote);
            }

            if (isChecked && Vector3.Distance(transform.position, animPos) <= step)
            {
                isChecked = false;
                if (Guide.GetCheck().Count > 0)
                {
                    List<int[]> checks = Guide.GetCheck();
                    // HitAllTargets passes true to CreateChecks, and other modes use its default.
                    if (Game.mode == "HitAllTargets")
                    {
                        ParticleManager.particleManager.CreateChecks(checks, true);
                    }
                    else
                    {
                        ParticleManager.particleManager.CreateChecks(checks);
                    }
                }
            }

            if (isInstructionsMate && Vector3.Distance(transform.position, animPos) <= step)
            {
                isInstructionsMate = false;
                if (Instructions.isActive)
                {
                    Board.instance.ExplodeAll("Black");
                }
            }

            yield return null;
        }
        Game.piecesActive = true;
    }

    public void ChangePiece(string newPiece)
    {
        piece = newPiece;
        ChangeSprite();
    }

    public override void ChangeSprite()
    {
        GetComponent<SpriteRenderer>().sprite = Sprites.GetPiece(color, piece);
    }

    internal void Blink(float time = 1f)
    {
        GetComponent<Animator>().SetBool("isBlink", true);
        // The blink turns off by itself after time seconds, or at once when the piece is grabbed.
        Invoke("BlinkEnd", time);
    }

    internal void BlinkEnd()
    {
        GetComponent<Animator>().SetBool("isBlink", false);
    }

    public void DestroyDragEffect()
    {
        // Waits 2 seconds before destroying the drag effect.
        Invoke("DestroyDragEffectInvoke", 2f);
    }

    public void DestroyDragEffectInvoke()
    {
        Destroy(dragEffect);
    }
}

/*
 * Base component for anything placed on a board cell: it keeps grid coordinates, sets its sprite
 * and snaps to Board.GetCellPosition on Start, and fades out before being destroyed.
 */
using UnityEngine;

public class CellObject : MonoBehaviour
{
    public int x, y;
    public string color;

    public CellObject()
    {
    }

    private void Start()
    {
        ChangeSprite();
        MoveToCell();
    }

    public void MoveToCell()
    {
        transform.position = Board.GetCellPosition(x, y);
    }

    public void ChangePosition(int newX, int newY)
    {
        x = newX;
        y = newY;
    }

    public static void ChangeSprites()
    {
        GameObject[] pieces = GameObject.FindGameObjectsWithTag("Piece");
        foreach (GameObject piece in pieces)
        {
            piece.GetComponent<CellObject>().ChangeSprite();
        }
    }

    public virtual void ChangeSprite()
    {
    }

    public void RemoveThis()
    {
        // The 0.75 second delay lets the Animator play the isAlive=false transition before
        // DestroyThis removes the object.
        gameObject.GetComponent<Animator>().SetBool("isAlive", false);
        Invoke("DestroyThis", 0.75f);
    }

    public void DestroyThis()
    {
        Destroy(gameObject);
    }
}

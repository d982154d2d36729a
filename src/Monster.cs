/*
 * A board monster that a computer move relocates. MoveToCellComputer first updates its board cell
 * through Board.MoveCellObject and then slides the sprite to that cell's position at a fixed
 * speed. While it moves, its sorting order is raised to 1 so it draws above objects at order 0.
 * ChangeSprite picks its sprite by the monster index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Monster : CellObject
{
    public int monster;

    public static bool isEaten;
    public static GameObject pieceEaten;

    private Vector3 animPos;

    public void MoveToCellComputer(int newX, int newY)
    {
        Board.MoveCellObject(this, newX, newY);
        StartCoroutine(MoveToCellAnimation());
    }

    IEnumerator MoveToCellAnimation(float speed = 2.5f)
    {
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;

        animPos = Board.GetCellPosition(x, y);

        // MoveTowards never overshoots, so the position lands exactly on animPos and the loop
        // ends.
        while (transform.position != animPos)
        {
            float step = speed * Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, animPos, step);

            yield return null;
        }

        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }

    public override void ChangeSprite()
    {
        GetComponent<SpriteRenderer>().sprite = Sprites.GetMonster(monster);
    }
}

/*
 * Shows the current monster and player piece sprites and plays short "Animate" animator pulses on
 * them. Awake stores the instance that the static update methods use. The sprites come from
 * Game.instance arrays, indexed by the level package number for the monster and by the saved
 * user's piece number for the piece. Piece calls AnimateMonster when a capture lands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PieceAndMonster : MonoBehaviour
{
    public static PieceAndMonster instance;

    public GameObject piece;
    public GameObject monster;

    private void Awake()
    {
        instance = this;
    }

    public static void UpdateMonster()
    {
        // Game.numLevelPackage must be a valid index into monstersSprites.
        instance.monster.GetComponent<SpriteRenderer>().sprite = Game.instance.monstersSprites[Game.numLevelPackage];
    }

    public void AnimateMonster()
    {
        StartCoroutine(CoroutineAnimateMonster());
    }

    public IEnumerator CoroutineAnimateMonster()
    {
        instance.monster.GetComponent<Animator>().SetBool("Animate", true);
        // The "Animate" flag stays on for 0.74 seconds and then turns off, so each call gives one
        // pulse.
        yield return new WaitForSeconds(0.74f);
        instance.monster.GetComponent<Animator>().SetBool("Animate", false);
    }

    public static void UpdatePiece()
    {
        // GetNumPiece must be a valid index into piecesSprites.
        instance.piece.GetComponent<SpriteRenderer>().sprite = Game.instance.piecesSprites[SaveLoad.savedUser.GetNumPiece()];
    }

    public void AnimatePiece()
    {
        StartCoroutine(CoroutineAnimatePiece());
    }

    public IEnumerator CoroutineAnimatePiece()
    {
        instance.piece.GetComponent<Animator>().SetBool("Animate", true);
        yield return new WaitForSeconds(0.74f);
        instance.piece.GetComponent<Animator>().SetBool("Animate", false);
    }
}

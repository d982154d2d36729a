/*
 * Runs one check ray between two cells. It blocks piece input while it is alive and sizes and
 * turns its bolt to span the two cells. After 0.25 seconds it either removes the piece at the
 * target cell or makes that piece blink. When its first particle system stops, it re-enables the
 * pieces and destroys itself.
 */
using UnityEngine;

public class ParticleRayCheck : MonoBehaviour {
    public bool isTarget;

    public int x;
    public int y;
    public int newX;
    public int newY;

    public GameObject bolt;
    public GameObject text;

    private bool effectPlayed;
    private float timeLeft = 0.25f;

    void Start()
    {
        Game.piecesActive = false;
        Sounds.instance.Play(Sounds.instance.checkSound);

        float angle;

        // The difference is always taken in the same x order, which keeps the direction consistent
        // because Vector2.Angle returns an unsigned angle from up of 0 to 180 degrees.
        if (x >= newX)
        {
            angle = Vector2.Angle(new Vector2(0, 1), Board.GetCellPosition(x, y) - Board.GetCellPosition(newX, newY));

        }
        else
        {
            angle = Vector2.Angle(new Vector2(0, 1), Board.GetCellPosition(newX, newY) - Board.GetCellPosition(x, y));
        }
        // Particle start rotation is in radians.
        angle = angle * Mathf.Deg2Rad;

        float sizeBefore = bolt.GetComponent<ParticleSystem>().startSize;
        float size = Vector2.Distance(Board.GetCellPosition(newX, newY), Board.GetCellPosition(x, y));

        bolt.GetComponent<ParticleSystem>().startSize = size;

        bolt.GetComponent<ParticleSystem>().startRotation += angle;
        // The outer effect scales by the same ratio as the bolt: a bolt that starts at 1 unit and
        // spans 3 units triples it.
        GetComponent<ParticleSystem>().startSize *= (1 * size) / sizeBefore;
        GetComponent<ParticleSystem>().Play();
    }

    void Update()
    {
        Game.piecesActive = false;

        timeLeft -= Time.deltaTime;

        if (!effectPlayed && timeLeft < 0)
        {
            effectPlayed = true;
            if (isTarget)
            {
                if (Board.boardArray[newX, newY] != null)
                {
                    Board.RemoveCellObject(newX, newY);
                }
            }
            else
            {
                if (Board.boardArray[newX, newY] != null)
                {
                    Board.boardArray[newX, newY].GetComponent<Piece>().Blink(1);
                }
            }
        }

        if (gameObject.GetComponentsInChildren<ParticleSystem>()[0].isStopped)
        {
            Game.piecesActive = true;
            Destroy(gameObject);
        }
    }
}

/*
 * Spawns the board's visual effects and plays their sounds: check rays, captures, promotion,
 * castling, piece value pop-ups, scene-wide fires and an explosion. Effects are placed at board
 * cell positions with the game's rotation. Check rays are given their endpoints so the ray script
 * can act on the target cell. The static particleManager is set in Start, so calls through it work
 * only after that.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class ParticleManager : MonoBehaviour
{
    public static ParticleManager particleManager;

    public GameObject checkParticle;
    public GameObject takePieceParticle;
    public GameObject promotionParticle;
    public GameObject castlingParticle;
    public GameObject valueParticle;
    public GameObject[] Fires;
    public GameObject Explosion;

    public AudioClip whooshSound;

    public Texture texture1;
    public Texture texture3;
    public Texture texture5;
    public Texture texture9;
    public Texture texture100;
    
    void Start()
    {
        particleManager = this;
    }

    void Update()
    {
    }

    public void CreateCheckParticle(int x, int y, int newX, int newY, bool isTarget = false)
    {
        // The midpoint of the two cells centers the ray effect between the attacker and the
        // target.
        GameObject particle = Instantiate(checkParticle,
            Vector2.Lerp(Board.GetCellPosition(x, y), Board.GetCellPosition(newX, newY), 0.5f),
            Game.instance.gameObject.transform.rotation);

        ParticleRayCheck script = particle.GetComponent<ParticleRayCheck>();
        // These fields are filled right after Instantiate and before the ray script's Start runs,
        // so Start sees the real endpoints.
        script.isTarget = isTarget;
        script.x = x;
        script.y = y;
        script.newX = newX;
        script.newY = newY;
    }

    public void CreateTakePieceParticle(int x, int y)
    {
        Instantiate(takePieceParticle, Board.GetCellPosition(x, y), Game.instance.gameObject.transform.rotation);
        Sounds.instance.Play(Sounds.instance.smallExplosionSound);
    }

    internal void CreatePromotionParticle(int x, int y)
    {
        Sounds.instance.Play(Sounds.instance.promotionSound);
        Instantiate(promotionParticle, Board.GetCellPosition(x, y), Game.instance.gameObject.transform.rotation);
    }

    internal void CreateCastlingParticle(int x, int y, int newX, int newY)
    {
        Sounds.instance.Play(Sounds.instance.castlingSound);
        
        Instantiate(castlingParticle, Vector2.Lerp(Board.GetCellPosition(x, y), Board.GetCellPosition(newX, newY), 0.5f), Game.instance.gameObject.transform.rotation);
    }

    internal void createValueParticle(string piece, int x, int y)
    {
        GameObject particle = Instantiate(valueParticle, Board.GetCellPosition(x, y), Game.instance.gameObject.transform.rotation);

        Texture texture;
        // Textures follow the usual piece values: Pawn 1, Knight or Bishop 3, Rook 5, Queen 9. Any
        // other name, such as "King", gets texture100.
        switch (piece)
        {
            case "Pawn":
                texture = texture1;
                break;
            case "Knight":
            case "Bishop":
                texture = texture3;
                break;
            case "Rook":
                texture = texture5;
                break;
            case "Queen":
                texture = texture9;
                break;
            default:
                texture = texture100;
                break;
        }
        // Renderer.material gives this spawned effect its own material instance, so changing the
        // texture does not affect other value effects.
        particle.transform.FindChild("Text PS").GetComponent<Renderer>().material.SetTexture("_MainTex", texture);
    }

    internal void ActiveFireParticle(int num)
    {
        // num indexes Fires directly and must be within its length.
        Fires[num].SetActive(true);
        Sounds.instance.Play(Sounds.instance.explosionSound);
    }

    internal void ActiveExplosionParticle()
    {
        Explosion.SetActive(true);
        Sounds.instance.Play(Sounds.instance.largeExplosionSound);
    }

    /// <summary>
    /// Resets every fire and the explosion so they can be activated again.
    /// </summary>
    internal void UnActiveFireParticles()
    {
        foreach (GameObject fire in Fires)
        {
            fire.SetActive(false);
        }
        Explosion.SetActive(false);
    }

    /// <summary>
    /// Each entry is {x, y, newX, newY}. With isHitAllTargets set, every ray also removes the piece
    /// on its target cell once it fires.
    /// </summary>
    public void CreateChecks(List<int[]> checks, bool isHitAllTargets = false)
    {
        foreach (int[] checkCoord in checks)
        {
            if (isHitAllTargets)
            {
                particleManager.CreateCheckParticle(checkCoord[0], checkCoord[1], checkCoord[2], checkCoord[3], true);
            }
            else
            {
                particleManager.CreateCheckParticle(checkCoord[0], checkCoord[1], checkCoord[2], checkCoord[3]);
            }
        }
    }
}

/*
 * Base for game modes: every hook is an empty virtual method, so a subclass overrides only the
 * events it handles.
 */
using UnityEngine;

public class GameMode
{
    public string name;

    public GameMode()
    {
    }
    
    public virtual void StartMode()
    {

    }
    public virtual void Success()
    {
    }
    public virtual void Lose()
    {
    }
    public virtual void PieceMoved(Piece piece, int newX, int newY)
    {
    }
    public virtual void FinishPieceMoved()
    {
    }
    public virtual void Mistake()
    {
    }
}

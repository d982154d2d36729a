/*
 * Empty MonoBehaviour that only declares a no-argument constructor.
 */
using UnityEngine;

public class PlayChessManager : MonoBehaviour
{
    public PlayChessManager()
    {
    }
}

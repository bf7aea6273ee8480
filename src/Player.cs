/*
 * Broadcasts a position to MoveEvent subscribers whenever Move is called; with none subscribed,
 * Move does nothing.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public delegate void MoveDelegate(Vector3 pos);
    public delegate void Rotate(Vector3 rota);

    public event MoveDelegate MoveEvent;
    public void Move(Vector3 pos)
    {
        if (MoveEvent != null)
        {
            MoveEvent(pos);
        }
    }
}

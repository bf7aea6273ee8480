/*
 * Holds a public id; its Start and Update do nothing.
 */
using UnityEngine;

using MVCS;

public class StoryPictureItem : MonoBehaviour
{
    public long id;
    private DB_SigPictrureBean sigPictureBean;
    void Start ()
    {
    }

    void Update ()
    {
    }
}

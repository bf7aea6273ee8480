/*
 * Each frame, when AdjustBoxCollider is set, sets the size of the BoxCollider on the same object
 * to the RectTransform's current rect width and height, with a fixed depth of 1.
 */
using UnityEngine;

public class BoxColliderAdjust : MonoBehaviour
{
    public bool AdjustBoxCollider;

    private BoxCollider boxCollider2D;
    private RectTransform gameObject;
    void Start()
    {

        gameObject = GetComponent<RectTransform>();
        boxCollider2D = GetComponent<BoxCollider>();
    }
    void Update()
    {

        if (boxCollider2D == null)
        {
            Debug.Log("can't find collider");
            return;
        }
        if (AdjustBoxCollider)
        {
            boxCollider2D.size = new Vector3(gameObject.rect.width, gameObject.rect.height, 1);
        }
    }
}

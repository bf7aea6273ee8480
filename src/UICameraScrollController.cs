using UnityEngine;

/// <summary>
/// On the dressing-room camera: while the pointer is over the character preview (isRangeIn), the
/// scroll wheel moves the camera towards or away from the selected character, at the camera's
/// height.
/// </summary>
public class UICameraScrollController : MonoBehaviour
{
    public static bool isRangeIn;

    public Transform mSelectTrans;
    public float scrollSpeed = 2f;
    public float minDistance = 1.5f;
    public float maxDistance = 10f;

    void Update()
    {
        if (!isRangeIn || mSelectTrans == null)
            return;
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll == 0)
            return;
        Vector3 center = new Vector3(mSelectTrans.position.x, transform.position.y, mSelectTrans.position.z);
        Vector3 offset = transform.position - center;
        if (offset.sqrMagnitude == 0)
            return;
        float distance = Mathf.Clamp(offset.magnitude - scroll * scrollSpeed, minDistance, maxDistance);
        transform.position = center + offset.normalized * distance;
    }
}

/*
 * Lets the left mouse button drag this object. On each frame the button is held, the change in the
 * pointer's world position since the last frame is added to the object's position, and the result
 * is then clamped to a fixed rectangle.
 */
using UnityEngine;
using DG.Tweening;

public class Follow : MonoBehaviour 
{
	private bool isMouseDown;
	/// <summary>
	/// Vector3.zero means there is no previous sample, so the first frame of a drag only records
	/// the pointer and does not move the object.
	/// </summary>
	private Vector3 lastMousePosition = Vector3.zero;
	public Transform hero;

	void Start()
    {
		
    }

	void Update()
    {
		if(Input.GetMouseButtonDown(0))
		{
			isMouseDown = true;
		}
		if(Input.GetMouseButtonUp(0))
		{
			isMouseDown = false;
			lastMousePosition = Vector3.zero;
		}
		if(isMouseDown)
		{
			if(lastMousePosition!=Vector3.zero)
			{
				Vector3 newPosition  = Camera.main.ScreenToWorldPoint( Input.mousePosition) - lastMousePosition;
				transform.position  =  transform.position+newPosition;
                checkPosition();
			} 
			lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} 
	}

    /// <summary>
    /// Clamps x to [-1.9, 1.9] and y to [-3.3, 3.3] and always sets z to 0; for example (2.5, -4,
    /// 1) becomes (1.9, -3.3, 0).
    /// </summary>
    private void checkPosition()
    {
        Vector3 temp = transform.position;
        float x, y;
        x = temp.x;
        y = temp.y;
        if (y < -3.3f)
        {
            y = -3.3f;
        }
        if (y > 3.3f)
        {
            y = 3.3f;
        }

        if (x < -1.9f)
        {
            x = -1.9f;
        }
        if (x > 1.9f)
        {
            x = 1.9f;
        }
        transform.position = new Vector3(x, y, 0);
    }

}

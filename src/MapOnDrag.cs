/*
 * Resizes the parent RectTransform while this handle is dragged, using the horizontal drag
 * distance.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapOnDrag : MonoBehaviour, IDragHandler, IEventSystemHandler
{
	public RectTransform MapRect;

	/// <summary>
	/// Multiplier on drag delta; at 1, a 10-pixel drag widens the map by 10.
	/// </summary>
	private float mDataSpeed = 1f;

	private void Start()
	{
		MapRect = base.transform.parent.GetComponent<RectTransform>();
	}

	private void Update()
	{
	}

	public void OnDrag(PointerEventData eventData)
	{
		RightUp(eventData);
	}

	private void RightUp(PointerEventData eventData)
	{
		// A drag step is applied only if the new width stays between 50 and 600 (exclusive) and
		// the height check stays above 50. Otherwise the whole step is dropped.
		if (MapRect.rect.width + eventData.delta.x * mDataSpeed > 50f && MapRect.rect.width + eventData.delta.x * mDataSpeed < 600f && MapRect.rect.height + eventData.delta.y * mDataSpeed > 50f)
		{
			MapRect.sizeDelta = new Vector2(MapRect.rect.width + eventData.delta.x * mDataSpeed, MapRect.rect.height);
			// Shifts the rect by half the size change, so delta.x = 10 grows the width from 200 to
			// 210 and moves x by 5.
			MapRect.localPosition = new Vector3(MapRect.localPosition.x + eventData.delta.x * mDataSpeed / 2f, MapRect.localPosition.y, MapRect.localPosition.z);
			MapRect.sizeDelta = new Vector2(MapRect.rect.width, MapRect.rect.height + eventData.delta.x * mDataSpeed);
			MapRect.localPosition = new Vector3(MapRect.localPosition.x, MapRect.localPosition.y + eventData.delta.x * mDataSpeed / 2f, MapRect.localPosition.z);
		}
	}
}

/*
 * Drives a minimap. Each frame, a quad under the view's "MinMap" is kept under the main camera and
 * turned with its yaw. While the pointer is over the map, a left click converts the click point
 * into terrain coordinates and moves the camera there. The pointer enter and exit handlers set the
 * isEnter flag, which Update reads.
 */
using DG.Tweening;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class MinMap : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IEventSystemHandler
{
	public Transform QuadPosition;

	public bool isEnter;

	private float mapX;

	private float mapY;

	public RectTransform rect;

	private float realX;

	private float realY;

	private void Start()
	{
		QuadPosition = Singleton<ControllerManager>.Instance.view.transform.Find("MinMap/Quad").transform;
		rect = base.transform.GetComponent<RectTransform>();
	}

	public void MapChangeMin(Transform target)
	{
		Vector3 endValue = new Vector3(1f, 1f, 1f);
		float duration = 0.5f;
		target.DOScale(endValue, duration);
	}

	public void MapChangeMax(Transform target)
	{
		Vector3 endValue = new Vector3(1.1f, 1.1f, 1.1f);
		float duration = 0.5f;
		target.DOScale(endValue, duration);
	}

	private void Update()
	{
		// Keeps the quad's own height but follows the camera's x and z. The 90° x rotation lays it
		// flat, and z follows the camera's yaw.
		QuadPosition.position = new Vector3(Camera.main.transform.position.x, QuadPosition.position.y, Camera.main.transform.position.z);
		QuadPosition.rotation = Quaternion.Euler(new Vector3(90f, 0f, Camera.main.transform.eulerAngles.y));
		if (isEnter && Input.GetMouseButtonDown(0))
		{
			GetRealPos();
		}
	}

	public void GetMapPos()
	{
	}

	public void GetRealPos()
	{
		// The map's left edge is taken as Screen.width / 2 (integer division) plus offsetMax.x
		// minus the width. With 1920, 960 and 300, the edge is 1620, so a click at x = 1770 gives
		// mapX 150.
		mapX = Input.mousePosition.x - (Screen.width / 2 + rect.offsetMax.x - rect.rect.width);
		mapY = Input.mousePosition.y - (Screen.height / 2 + rect.offsetMax.y - rect.rect.height);
		// Map-local pixels are scaled to a fraction of the rect and then to terrain size: 150 /
		// 300 = 0.5 of TerrainX.
		realX = mapX / rect.rect.width * Singleton<ControllerManager>.Instance.mode.SceneTypeDate.TerrainX;
		realY = mapY / rect.rect.height * Singleton<ControllerManager>.Instance.mode.SceneTypeDate.TerrainY;
		// Terrain y is written to world z, and the camera keeps its height.
		Camera.main.transform.position = new Vector3(realX, Camera.main.transform.position.y, realY);
		Debug.Log(realX + "  :  " + Camera.main.transform.position.y + "   :   " + realY);
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		// Entering through the object named "right_up" does not arm clicking, so a click on that
		// element does not move the camera.
		if (!eventData.pointerEnter.name.Equals("right_up"))
		{
			isEnter = true;
		}
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		isEnter = false;
	}
}

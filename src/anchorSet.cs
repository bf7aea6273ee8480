using UnityEngine;

/// <summary>
/// 不同分辨率下ui尺寸不变 
/// 	左下角（0,0）， 右下角（1,0）， 左上角（0,1）， 右上角（1,1）；四个角分别为（0到1）；中心为（0.5，0.5）
/// </summary>
public class anchorSet : MonoBehaviour {
	/// <summary>
	/// 设置图片锚点的方法
	/// </summary>
	static void AnchorsToCorners () {
		//返回的rectTransform（UI）设置锚点
		RectTransform rt = UnityEngine.GameObject.Find ("StoryAltas").GetComponent<RectTransform> ();
		RectTransform pa = UnityEngine.GameObject.Find ("StoryAltas").GetComponent<RectTransform> ().transform.parent as RectTransform;
		if (rt == null || pa == null)   //rt即storyAltas为空
			return;

		// Folds pixel offsets into anchors as fractions of the parent: offsetMin.x of 50 in a
		// 500-wide parent raises anchorMin.x by 0.1.
		Vector2 newAnchorsMin = new Vector2 (rt.anchorMin.x + rt.offsetMin.x / pa.rect.width,
											 rt.anchorMin.y + rt.offsetMin.y / pa.rect.height);
		Vector2 newAnchorsMax = new Vector2 (rt.anchorMax.x + rt.offsetMax.x / pa.rect.width,
											 rt.anchorMax.y + rt.offsetMax.y / pa.rect.height);
		rt.anchorMin = newAnchorsMin;
		rt.anchorMax = newAnchorsMax;
        //锚点给sizeDelta中的宽高
        rt.offsetMax = rt.offsetMin = new Vector2 (0, 0);
	}
	// Use this for initialization
	void Start () {
        AnchorsToCorners ();
	}

    // Update is called once per frame
    void Update () {
		
	}
}

/*
 * Shows a picture on a wall panel that can be resized, reset and dragged. The visible size lives
 * on the child RectTransform "rotation". FixedUpdate keeps this object's box collider and the
 * child's box collider matched to it. Before each change of size or handle visibility, this object
 * moves to the child's world position and the child is zeroed locally, which folds child offsets
 * made by WallOnDrag handles into the wall's own position. LoadPicture fetches an image in a
 * coroutine and records its pixel size for SelfAdaption.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Wall : MonoBehaviour {

    private Image mImage;
    private string mImagePath = null;
    /// <summary>
    /// All WallOnDrag handles under this wall; they are shown or hidden together with the buttons.
    /// </summary>
    private WallOnDrag[] mGame;
    private RectTransform mRect;
    /// <summary>
    /// Pixel width and height of the last loaded texture; both are 0 until a download succeeds.
    /// </summary>
    private float mV2x;
    private float mV2y;
    private BoxCollider mCollider;
    private BoxCollider mWallCollider;
    private Button plus;
    private Button minus;
    private Button reset;

    /// <summary>
    /// Set as soon as LoadPicture is called, before the download finishes or even if it fails.
    /// </summary>
    [HideInInspector]
    public string wallPaht;

    // Use this for initialization
    void Start () {
        plus = transform.Find("rotation/plus").GetComponent<Button>();
        minus = transform.Find("rotation/minus").GetComponent<Button>();
        reset = transform.Find("rotation/reset").GetComponent<Button>();
        mImage = GetComponentInChildren<Image>();
        mGame = GetComponentsInChildren<WallOnDrag>();
        mRect = transform.Find("rotation").GetComponent<RectTransform>();
        mCollider = mRect.GetComponent<BoxCollider>();
        mWallCollider = GetComponent<BoxCollider>();
        plus.onClick.AddListener(delegate () { SetTeorexResizer(1);});
        minus.onClick.AddListener(delegate ()
        {
            // Shrinking is allowed only while both sides exceed 2. At 2.5 one click gives 1.5, and
            // after that the button does nothing, so the size stays above 1.
            if (mRect.rect.width > 2 && mRect.rect.height > 2)
            {
                SetTeorexResizer(-1);
            }
        });
        reset.onClick.AddListener(delegate () { ResetWall(); });
        SetDragDrop(false);
    }
	
	// Update is called once per frame
	void Update () {

    }

    private void FixedUpdate()
    {
        // The child collider is inset by 0.5 on each axis and nearly flat, so a 5 by 5 rect gives
        // 4.5 by 4.5 by 0.01.
        mCollider.size = new Vector3(mRect.rect.width - 0.5f, mRect.rect.height - 0.5f, 0.01f);
        // The wall collider follows the child's local offset and uses the same width and height
        // with 0.2 depth.
        mWallCollider.center = mRect.localPosition;
        mWallCollider.size = new Vector3(mCollider.size.x, mCollider.size.y, 0.2f);
    }
    

    public void LoadPicture(string url)
    {
        wallPaht = url;
        StartCoroutine(Downloaded(url));
    }

    public void SetDragDrop(bool isShow)
    {
        // If the child is exactly at the world origin, this object is not moved; otherwise it
        // jumps to the child before the child is zeroed.
        if (!(mRect.position.x == 0 && mRect.position.y == 0 && mRect.position.z == 0))
        {
            transform.position = mRect.position;
        }
        mRect.localPosition = new Vector3(0,0,0);
        for (int i = 0; i < mGame.Length; i++)
        {
            mGame[i].gameObject.SetActive(isShow);
        }
        plus.gameObject.SetActive(isShow);
        minus.gameObject.SetActive(isShow);
        reset.gameObject.SetActive(isShow);
    }

    public void SetTeorexResizer(float value)
    {
        if (!(mRect.position.x == 0 && mRect.position.y == 0 && mRect.position.z == 0))
        {
            transform.position = mRect.position;
        }
        mRect.localPosition = new Vector3(0,0,0);
        // Adds the same amount to both sides, so a 5 by 5 wall becomes 6 by 6 after one plus
        // click.
        mRect.sizeDelta = new Vector2(mRect.rect.width + value, mRect.rect.height + value);
    }
    public void ResetWall()
    {
        if (!(mRect.position.x == 0 && mRect.position.y == 0 && mRect.position.z == 0))
        {
            transform.position = mRect.position;
        }
        mRect.localPosition = new Vector3(0, 0, 0);
        mRect.sizeDelta = new Vector2(5, 5);
    }

    public void SelfAdaption()
    {
        // Uses texture pixels directly as units, so a 1024 by 512 image gives 1024 by 512; before
        // any load it gives 0 by 0.
        mRect.sizeDelta = new Vector2(mV2x, mV2y);
    }

    IEnumerator Downloaded(string url)
    {
        if (!System.IO.File.Exists(url))
        {
            mImagePath = url;
        }
        else
        {
            mImagePath = "file:///" + url;
        }
        WWW www = new WWW(mImagePath);
        yield return www;
        // On an error the sprite and the stored size keep their earlier values.
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            mV2x = texture.width;
            mV2y = texture.height;
            mImage.sprite = Sprite.Create(texture, new Rect(0, 0, mV2x, mV2y), new Vector2(0.5f, 0.5f));
        }
    }

}

/*
 * Drives the background sprite object. It stores an image path, loads that file from the capture
 * cache through a FileUtils coroutine, and applies the sprite to its own SpriteRenderer and to the
 * child named ForwardBackGround. SetBGSprite then rebuilds the BoxCollider and moves the object to
 * the farthest background layer. After one yield, it rescales the object so the collider spans the
 * world rectangle between the LeftBottom and RightTop markers of the view's area transform. The
 * path is also copied into the static TwoDBGControl.spritePath, which the background panel logic
 * shares.
 */
using cakeslice;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGObject : MVCS.ItemStatesControl
{
    public float a = 1.0f;
    private string bgPath;
    /// <summary>
    /// Refilled from GetComponents on each EnabledOutline call, so it only covers Outlines on this
    /// GameObject at that moment, not on its children.
    /// </summary>
    private Outline[] mOutlineAeeay;
    static System.Action<Sprite> aox;

    // Use this for initialization
    void Awake()
    {
        // Fixes the base-class flags so the background starts unselected, unlocked and not
        // draggable, with rotate and scale steps of 15 and 0.15.
        IsSelect = false;
        IsLock = false;
        CanDrag = false;
        type = EnumController.ObjectType.BG;
        rotateStepValue = 15f;
        scaleStepValue = 0.15f;
    }

    // Use this for initialization
    void Start()
    {
        // LoadPictureForBGPanel and SetBGSprite dereference controller, so this must run before
        // either is called.
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
    }

    /// <summary>
    /// 设置缓存图片绝对路径
    /// </summary>
    /// <param name="path"></param>
    public void setAbsolutePath(string path)
    {
        bgPath = path;
    }

   
    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// 获取缓存图片
    /// </summary>
    /// <returns></returns>
    public string getAbsolutePath()
    {
        return bgPath;
    }

    /// <summary>
    /// 设置背景SPRITE
    /// </summary>
    /// <param name="bgSprite"></param>
    public void SetSprite(Sprite bgSprite)
    {
        // Any exception, such as a missing SpriteRenderer or no ForwardBackGround child, is
        // swallowed. If the first assignment throws, the child keeps its old sprite.
        try
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = bgSprite;
            transform.Find("ForwardBackGround").gameObject.GetComponent<SpriteRenderer>().sprite = bgSprite;
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// 是否启用描边
    /// </summary>
    /// <param name="isOutline"></param>
    public void EnabledOutline(bool isOutline)
    {
        mOutlineAeeay = gameObject.GetComponents<Outline>();
        Debug.Log("gao1"+mOutlineAeeay.Length);
        for (int i = 0; i < mOutlineAeeay.Length; i++)
        {
            Debug.Log("gao");
            mOutlineAeeay[i].enabled = isOutline;
        }
    }


    /// <summary>
    /// 载入图片
    /// </summary>
    public void LoadPicture()
    {
        Debug.Log( " 切换场景走这里 快照不走这里");
        if (string.IsNullOrEmpty(bgPath))
        {
            Debug.Log(string.Empty);
            return;
        }
        string absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bgPath;

        // Loading is asynchronous, so this method returns before the sprite arrives. The lambda
        // reads bgPath only when it runs, so a setAbsolutePath call in between changes which path
        // SetBGSprite stores.
        StartCoroutine(FileUtils.loadPicture(absolutePath, sprite =>
        {
            if (sprite == null)
            {
                return;
            }
            SetBGSprite(sprite, bgPath); //传递两个参数 一个是sprite 一个是Path
        }));
    }

    /// <summary>
    /// 载入背景缓存图片
    /// </summary>
    public void LoadPictureForBGPanel()
    {
       
        if (string.IsNullOrEmpty(bgPath))
        {
            Debug.Log(string.Empty);
            return;
        }
        string absolutePath = "file:///" + Constant.CATCHPATH_CAPTURE + bgPath;
        
        StartCoroutine(FileUtils.loadPicture(absolutePath, sprite =>
        {
            
            // Unlike LoadPicture, the sprite goes to the panel even when null, and this object's
            // own sprite, collider and scale are left unchanged.
            controller.view.twoDBackGroundSetPanel.SetSprite(sprite);
           
        }));


    }

    

    public void SetBGSprite( Sprite desSprite, string shotPath) {
        // Both arguments must be non-null; otherwise nothing changes, not even the stored path.
        if (desSprite == null || shotPath == null)
        {
            return;
        }
        //切换场景结束调用 更换快照作为bgImg时候会调用
        SetSprite(desSprite);
        setAbsolutePath(shotPath);
        // TwoDBGControl.IsBGInObjectPool later uses this shared static to reload the panel image
        // from Constant.BGPANELCACHE.
        MVCS.TwoDBGControl.spritePath = shotPath;

        // The collider is rebuilt after the sprite changes because GetBoxSize divides by the
        // collider's size.
        ReplaceCollider();
        // The area's screen position becomes a world point. Only its x and y matter, because
        // ResetData overwrites z.
        Vector3 pos1 = Camera.main.ScreenToWorldPoint(controller.view.areaTrans.transform.position);
        ResetData(pos1,controller.view.areaTrans.transform);

        controller.twoDUIControl.ResetSelectItem();
    }

    /// <summary>
    /// 载入背景缓存图片
    /// </summary>
    public void LoadPicture(string bgpath) {
        if (string.IsNullOrEmpty(bgpath))
        {
            return;
        }
        string absolutePath = "file:///" + Constant.BGPANELCACHE + bgpath;

        StartCoroutine(FileUtils.loadPicture(absolutePath, sprite =>
        {
            MVCS.TwoDBGControl.nowSprite = sprite;
        }));
    }

    /// <summary>
    /// 调整BG层次
    /// </summary>
    /// <param name="offset"></param>
    public override void Setfloor(int offset)
    {
        // Only offsets of -1 and 1 move the background, using FloorManager's background-specific
        // helpers. Any other value writes back the unchanged position.
        Vector3 pos = transform.position;
        if (offset == -1)
        {
            pos.z = MVCS.FloorManager.floorDecreaseBG(pos.z);
        }
        else if (offset == 1)
        {
            pos.z = MVCS.FloorManager.floorIncreaseBG(pos.z);
        }
        transform.position = pos;
    }

    public void ReplaceCollider() {
        if (transform.GetComponent<BoxCollider>())
        {
            // Destroy takes effect at the end of the frame, so the new collider briefly coexists
            // with the old one.
            Destroy(gameObject.GetComponent<BoxCollider>());
        }
        gameObject.AddComponent<BoxCollider>();
    }
    /// <summary>
    /// Any exception, such as a missing marker child of t1, aborts silently before the position or
    /// scale changes.
    /// </summary>
    public void ResetData(Vector3 pos,Transform t1) {
        try
        {
            Transform LeftBottomTrans = t1.Find("LeftBottom");
            Transform rightTopTrans = t1.Find("RightTop");

            Vector3 rightTopPoint = Camera.main.ScreenToWorldPoint(rightTopTrans.position);
            Vector3 leftBottomPoint = Camera.main.ScreenToWorldPoint(LeftBottomTrans.position);

            // Mathf.Abs makes the marker order irrelevant. For example, projected x of 10 and 0
            // with y of 5 and 0 give width 10 and height 5.
            float width = Mathf.Abs(rightTopPoint.x - leftBottomPoint.x);
            float height = Mathf.Abs(rightTopPoint.y - leftBottomPoint.y);

            //设置BG层次 到达最远端 调用最远端
            pos.z = MVCS.FloorManager.floorTopBG();
            transform.position = pos;


            StartCoroutine(GetBoxSize(width, height));

        }
        catch (System.Exception)
        {
            
        }
     

    }

    /// <summary>
    /// After one yield, sets the scale so the collider size times the scale equals the target. A
    /// collider of 2.5 x 1.25 with a target of 10 x 5 gives a scale of 4 x 4; z scale is always 1.
    /// </summary>
    public IEnumerator GetBoxSize(float  width,float height) {
        Debug.Log(GetComponent<BoxCollider>().size.x+"y:"+GetComponent<BoxCollider>().size.x);
        yield return new WaitForSeconds(0f);
        //背景保证铺满
        transform.localScale = new Vector3(width / (GetComponent<BoxCollider>().size.x),
                                                                   height / (GetComponent<BoxCollider>().size.y) , 1);
      
        Debug.Log("更新BoxColider x："+ GetComponent<BoxCollider>().size.x + "更新BoxColider y:" + GetComponent<BoxCollider>().size.y);

    }

    /// <summary>
    /// Gives the ForwardBackGround child a fresh BoxCollider whose local size copies this object's
    /// collider.
    /// </summary>
    private void SetForWardBG( float width,float height) {
        if (transform.Find("ForwardBackGround").gameObject.transform.GetComponent<BoxCollider>())
        {
            Destroy(transform.Find("ForwardBackGround").gameObject.GetComponent<BoxCollider>());
        }
        transform.Find("ForwardBackGround").gameObject.AddComponent<BoxCollider>();
        transform.Find("ForwardBackGround").gameObject.GetComponent<BoxCollider>().size = GetComponent<BoxCollider>().size;

    }

    public IEnumerator GetBoxSize()
    {

        yield return new WaitForSeconds(1f);
        Debug.Log(GetComponent<BoxCollider>().size.x);
    }
}

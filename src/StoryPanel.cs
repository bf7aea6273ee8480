/*
 * Caches references to this panel's buttons, snapshot image and two pattern transforms by looking
 * up fixed child paths. The lookups run once in Awake, so the fields are filled before any Start
 * runs. The view-image and story-board controls are found relative to a group transform that is
 * resolved first.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryPanel : MonoBehaviour
{
    //seeding
    private Button btnPattern1;
    private Button btnPattern2;
    private Button btnRecycle;
    private Transform pattern1;
    private Transform pattern2;
    
    //viewImage
    private Image snapshoot;
    private Button btnLeft;
    private Button btnRight;
    private Button btn3D;
    private Button btnExport;

    //storyBoard
    private Button btnPerson;
    private Button btnLens;
    private Button btnStand;


    /// <summary>
    /// Each path must match the hierarchy exactly. A missing child makes Find return null, and the
    /// chained GetComponent then throws, which skips every lookup after it.
    /// </summary>
    void InitGetUI()
    {
        //seeding
        btnPattern1 = transform.Find("patternImage/btnPattern1").GetComponent<Button>();
        btnPattern2 = transform.Find("patternImage/btnPattern2").GetComponent<Button>();
        
        btnRecycle = transform.Find("btnRecycle").GetComponent<Button>();
        pattern1 = transform.Find("pattern1");
        pattern2 = transform.Find("pattern2");

        //viewImage
        Transform viewImage = transform.Find("leftPanel/viewImage");
        snapshoot = viewImage.Find("snapshoot").GetComponent<Image>();
        btnLeft = viewImage.Find("btnLeft").GetComponent<Button>();
        btnRight = viewImage.Find("btnRight").GetComponent<Button>();
        btn3D = viewImage.Find("btn3D").GetComponent<Button>();
        btnExport = viewImage.Find("btnExport").GetComponent<Button>();

        //storyBoard
        Transform viewBoard = transform.Find("leftPanel/storyBoard");
        btnPerson = viewBoard.Find("btnPerson").GetComponent<Button>();
        btnLens = viewBoard.Find("btnLens").GetComponent<Button>();
        btnStand = viewBoard.Find("btnStand").GetComponent<Button>();
    }


    void Awake()
    {
        InitGetUI();
    }

    void Start()
    {
        
    }

    void Update()
    {

    }

}

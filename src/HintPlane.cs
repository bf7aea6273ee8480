using UnityEngine;

/// <summary>
/// Beginner guide panel: each child of this object is one guide page, and exactly one page is shown
/// at a time, indexed by number.
/// </summary>
public class HintPlane : MonoBehaviour
{
    private GameObject newPlane;
    private int number = 0;

    // Start is called before the first frame update
    void Start()
    {
        newPlane = gameObject;
        // 1 (finished, stored by FinshBut) keeps the guide closed, at its first page for the Help menu.
        int a = PlayerPrefs.GetInt("new");
        if (a == 1)
        {
            newPlaneStart();
            newPlane.SetActive(false);
        }
        if (a == 0)
        {
            newPlaneStart();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    //进入新手引导界面
    public void newPlaneStart()
    {
        number = 0;
        foreach (Transform child in newPlane.transform)  //隐藏子节点
        {
            child.gameObject.SetActive(false);
        }
        newPlane.SetActive(true);
        // Throws if the panel has no children, since page 0 is fetched by index.
        newPlane.transform.GetChild(number).gameObject.SetActive(true);

    }

    //新手引导进入下一个界面
    public void NextBut()
    {
        // No upper bound check: pressing next on the last page throws because child number + 1
        // does not exist.
        newPlane.transform.GetChild(number + 1).gameObject.SetActive(true);
        newPlane.transform.GetChild(number).gameObject.SetActive(false);
        number++;
    }

    //新手引导进入上一个界面
    public void LastBut()
    {
        if (number > 0)
        {
            newPlane.transform.GetChild(number - 1).gameObject.SetActive(true);
            newPlane.transform.GetChild(number).gameObject.SetActive(false);
            number--;
        }
    }

    //结束
    public void FinshBut()
    {
        PlayerPrefs.SetInt("new", 1);
        // Resets to page 0 before hiding, so the next time the panel is shown it starts from the
        // first page.
        newPlaneStart();
        newPlane.SetActive(false);
    }
}

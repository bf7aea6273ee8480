using UnityEngine;

public class QuitStoryBoard : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnApplicationQuit()
    {
        // Storyboard data is saved when the application quits.
        MVCS.Singleton<MVCS.ControllerManager>.Instance.storyBoardCommon.SaveStoryBoardData();
    }
}

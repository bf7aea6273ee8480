using UnityEngine;
using LitJson;

public class StoryEditorSave : MonoBehaviour
{
    public static string m_selectStoryName;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

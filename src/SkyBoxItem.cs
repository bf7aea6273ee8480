using UnityEngine;

public class SkyBoxItem : MonoBehaviour
{
    /// <summary>
    /// True marks a day decoration and false a night one, for SkyBoxManager's lists.
    /// </summary>
    public bool isSun;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

}

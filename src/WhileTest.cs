using UnityEngine;

public class WhileTest : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// Incremented once per Update, starting from 0.
    /// </summary>
    int i;
    // Update is called once per frame
    void Update()
    {
        if(i==30)
        {
            Debug.Log("循环");
        }
        i++;
    }
}

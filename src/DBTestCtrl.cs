using UnityEngine;

/// <summary>
/// 数据库测试类
/// </summary>
public class DBTestCtrl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
       
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}

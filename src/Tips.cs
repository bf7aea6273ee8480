/*
 * Deactivates its own GameObject 1.5 seconds after each activation; OnEnable resets the timer
 * before any Update, so the initial 2 goes unused.
 */
using UnityEngine;

public class Tips : MonoBehaviour {
    private float Timer = 2f;
	// Use this for initialization
	void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
        Timer -= Time.deltaTime;
        if (Timer<=0)
        {
            gameObject.SetActive(false);
        }
    }
    private void OnEnable()
    {
        Timer = 1.5f;
    }
}

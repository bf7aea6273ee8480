/*
 * Shows a caption string in this object's child named "Text", hiding the object before the text
 * changes and showing it again afterward.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedTittleGroup : MonoBehaviour {

    private UnityEngine.UI.Text privateTxt_Tittle;

	private UnityEngine.UI.Text txt_Tittle
	{
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so the child Text is
            // looked up again after it is destroyed; otherwise the first lookup is cached.
            if (!privateTxt_Tittle)
            {
                privateTxt_Tittle = this.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
            }
            return privateTxt_Tittle;
        }
	}
	public void ShowContent(string content)
	{
        this.gameObject.Hide();
		txt_Tittle.text = content;
        this.gameObject.Show();
    }
   
}

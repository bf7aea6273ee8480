using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the message list in the personal centre: the message it shows and the row's parts.
/// </summary>
public class ScrollNews : MonoBehaviour
{
    public NewsList NewsList;
    public Text txtHeadine;
    public Text txtNews;
    public Text txtTime;
    public string type;
    public bool isSetValue;
    public Button btnDetail;
    public Button btnRead;
    public GameObject newNews;
}

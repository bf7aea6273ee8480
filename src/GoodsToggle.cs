using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One goods row of the personal centre's price lists (a Toggle): its label and price texts (the
/// children "txtLabel" and "txtValue" unless set) and the goods it stands for.
/// </summary>
public class GoodsToggle : MonoBehaviour
{
    public Text txtLabel;
    public Text txtValue;
    public string description;
    public long id;
    public int categoryId;

    public void SetGoods(GoodsBean.GoodBean.GoodItem item)
    {
        if (!txtLabel && transform.Find("txtLabel"))
        {
            txtLabel = transform.Find("txtLabel").GetComponent<Text>();
        }
        if (!txtValue && transform.Find("txtValue"))
        {
            txtValue = transform.Find("txtValue").GetComponent<Text>();
        }
        if (txtLabel)
        {
            txtLabel.text = item.name;
        }
        if (txtValue)
        {
            txtValue.text = "￥" + item.price;
        }
        description = item.description;
        id = item.id;
        categoryId = item.categoryId;
        gameObject.name = item.id.ToString();
    }
}

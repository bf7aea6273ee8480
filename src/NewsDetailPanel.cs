/*
 * Detail popup for one news entry: Show copies its content, title and creation time into the text
 * fields and reveals the panel, and the close button hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewsDetailPanel : MonoBehaviour {
    [SerializeField]
    private Button btnClose;
    [SerializeField]
    private Text txtContent;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtTime;

    private void Start()
    {
        btnClose.onClick.AddListener(() => {
            Hide();
        });
    }

    public void Show(NewsList newsItem)
    {
        txtContent.text = newsItem.content;
        txtTitle.text = newsItem.title;
        txtTime.text = newsItem.createTime;
        gameObject.Show();
    }

    private void Hide()
    {
        // Only the content is cleared; the title and time keep their old text until the next Show
        // replaces them.
        txtContent.text = string.Empty;
        gameObject.Hide();
    }
}

/*
 * Keeps a button array and a static BtnType mode shared across all instances, starting at
 * EdittorCreate; Start only writes one rect field to the log.
 */
using UnityEngine;
using UnityEngine.UI;
public class BtnManager : MonoBehaviour
{
    public Button[] m_StoryAltasAndEditorSet;
    private RectTransform m_StoryAltasRect;
    private RectTransform m_StoryEditorRect;
    private Animator anim, animAltas;
    private float scale;
    public static BtnType btnTpye = BtnType.EdittorCreate;
    void Start()
    {
        Debug.Log(m_StoryAltasRect);
    }
    void Update()
    {
    }
}
public enum BtnType
{
    EdittorCreate,
    StoryAltas
}

/*
 * Runs a right-click context menu with New, Rename and Delete buttons. A caller assigns the three
 * actions through write-only properties and then calls Show, which moves the panel to the mouse
 * position and turns Rename and Delete on or off. Each button runs its action, if one is set, and
 * then hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CollectRightClickView : MonoBehaviour
{
    [SerializeField]
    private Button btnNew;
    [SerializeField]
    private Button btnRename;
    [SerializeField]
    private Button btnDelete;
    [SerializeField]
    private Text txtNew;
    [SerializeField]
    private Text txtRename;
    [SerializeField]
    private Text txtDelete;

    /// <summary>
    /// Any of these may be null; the matching button then only hides the panel.
    /// </summary>
    private Action newEvent;
    private Action renameEvent;
    private Action deleteEvent;

    private Color colorEnable = Color.white;
    private Color colorDisable = Color.gray;
    

    /// <summary>
    /// Assigning replaces the stored action rather than adding to it.
    /// </summary>
    public Action NewEvent { set { newEvent = value; } }

    public Action RenameEvent { set { renameEvent = value; } }

    public Action DeleteEvent { set { deleteEvent = value; } }

    private void Start()
    {
        InitView();
        // Adds a ClosePanel only when none exists, so one placed in the editor is kept.
        ClosePanel close = gameObject.GetComponent<ClosePanel>();
        if (null == close)
        {
            close = gameObject.AddComponent<ClosePanel>();
        }
    }

    private void InitView()
    {
        btnNew.onClick.AddListener(delegate
        {
            if (newEvent != null)
            {
                newEvent();
            }
            // Hide runs after the callback, so the menu closes whether or not an action was
            // assigned.
            Hide();
        });
        btnRename.onClick.AddListener(delegate
        {
            if (renameEvent != null)
            {
                renameEvent();
            }
            Hide();
        });
        btnDelete.onClick.AddListener(delegate
        {
            if (deleteEvent != null)
            {
                deleteEvent();
            }
            Hide();
        });
    }

    public void Hide()
    {
        GameObjectExpansion.Hide(gameObject);
    }

    public void Show(Boolean isRename,Boolean isDelete)
    {
        Vector2 localPoint;

        // The parent must be a RectTransform and the camera is null, as for an overlay canvas; if
        // the conversion fails, the panel keeps its previous position.
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, Input.mousePosition, null, out localPoint))
        {
            (transform as RectTransform).anchoredPosition = localPoint;
        }

        GameObjectExpansion.Show(gameObject);
        // Text colour follows interactability: white when enabled, gray when not. The New button
        // is never changed here.
        btnRename.interactable = isRename;
        btnDelete.interactable = isDelete;
        txtRename.color = isRename ? colorEnable : colorDisable;
        txtDelete.color = isDelete ? colorEnable : colorDisable;
    }
}

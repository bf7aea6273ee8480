/*
 * Context menu for a stored item. Show records the item's server id and moves the menu to the
 * mouse, and the move, rename and delete buttons pass that id to whichever callback the owner has
 * assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CollectItemRightClickPanel : MonoBehaviour
{
    [SerializeField]
    private Button btnMove;
    [SerializeField]
    private Button btnRename;
    [SerializeField]
    private Button btnDeleted;

    private Action<int> moveAction;
    public Action<int> MoveAction
    {
        get { return moveAction; }
        set { moveAction = value; }
    }
    private Action<int> renameAction;
    public Action<int> RenameAction
    {
        get { return renameAction; }
        set { renameAction = value; }
    }
    private Action<int> deletedAction;
    public Action<int> DeletedAction
    {
        get { return deletedAction; }
        set { deletedAction = value; }
    }

    /// <summary>
    /// 服务器存储唯一id
    /// </summary>
    private int optionId;
   
    /// <summary>
    /// Callbacks are read when clicked, not when wired, so they may be assigned or replaced after
    /// Start; an unset callback makes its button do nothing.
    /// </summary>
    void Start()
    {
        btnMove.onClick.AddListener(() =>
        {
            if (moveAction != null)
            {
                moveAction.Invoke(optionId);
            }
        });

        btnRename.onClick.AddListener(() =>
        {
            if (renameAction != null)
            {
                renameAction.Invoke(optionId);
            }
        });

        btnDeleted.onClick.AddListener(() =>
        {
            if (deletedAction != null)
            {
                deletedAction.Invoke(optionId);
            }
        });
    }

    /// <summary>
    /// Converts the mouse position into the parent's local space with a null camera, which suits a
    /// screen-space overlay canvas; if conversion fails, the menu keeps its previous position but
    /// is still shown.
    /// </summary>
    public void Show(int id)
    {
        optionId = id;
        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, Input.mousePosition, null, out pos))
        {
            (transform as RectTransform).anchoredPosition = pos;
        }
        gameObject.Show();
    }

    public void Hide()
    {
        gameObject.Hide();
    }
} 

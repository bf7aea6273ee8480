/*
 * Handles mouse selection of objects under the ObjectPool transform. Update clears every outline
 * when the mouse is clicked outside the UI and raycasts for an outlined object. While left Alt
 * holds BeginDeaw true, a drag from empty space draws a rectangle in OnPostRender, and on release
 * checkSelection gathers the objects inside it into Selectcharacters. The kuangxuanPanel buttons
 * then act on that list: binding reparents the items under an existing parent or a new BindPartent
 * at their average position, unbinding returns them to the pool, and lock or unlock toggles
 * BaseItem drag flags. Selectcharacters, RayGameObject and BeginDeaw carry state between frames
 * and button callbacks.
 */
using System.Collections.Generic;
using cakeslice;
using Outline = cakeslice.Outline;
using Manager;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectObjects : MonoSingleton<SelectObjects>

{
    SelectObjects() { }
    static SelectObjects instance = null;
    private bool isPress = false;

    public Color rectColor = Color.green;
    Vector3 start = Vector3.zero;
    /// <summary>
    /// Selectcharacters holds the current box selection; Update enables outlines for CtrlSelect
    /// only when it has more than one entry.
    /// </summary>
    public List<GameObject> Selectcharacters, CtrlSelect;
    public static Transform m_PartentPool;
    public Material rectMat;
    private bool drawRectangle = false;
    private bool selectObject = false;
    /// <summary>
    /// True only while left Alt is held (see Setive). It makes a click keep the previous selection
    /// and enables rectangle dragging.
    /// </summary>
    public bool BeginDeaw = false;

    public Image kuangxuanPanel;
    private GameObject SelectItemPartent, BindSelectItemsPartent;
    private GameObject RayGameObject;
    private Button m_BindingBtn, m_UnBindingBtn, m_LockBtn, m_UnLockBtn;
    /// <summary>
    /// Looks up the pool and the selection panel by path, wires the four panel buttons to their
    /// handlers, then hides the panel until a box selection shows it.
    /// </summary>
    void Start()
    {
        m_PartentPool = GameObject.Find("ObjectPool").transform;

        kuangxuanPanel = GameObject.Find("UIRoot/kuangxuanPanel").GetComponent<Image>();
        m_BindingBtn = kuangxuanPanel.transform.Find("m_BindingBtn").GetComponent<Button>();
        m_UnBindingBtn = kuangxuanPanel.transform.Find("m_UnBindingBtn").GetComponent<Button>();
        m_LockBtn = kuangxuanPanel.transform.Find("m_LockBtn").GetComponent<Button>();
        m_UnLockBtn = kuangxuanPanel.transform.Find("m_UnLockBtn").GetComponent<Button>();
        Debug.Log(m_BindingBtn);
        m_BindingBtn.GetComponent<Button>().onClick.AddListener(BindObject);
        m_UnBindingBtn.GetComponent<Button>().onClick.AddListener(UnBindObject);
        m_LockBtn.GetComponent<Button>().onClick.AddListener(LockGameObject);
        m_UnLockBtn.GetComponent<Button>().onClick.AddListener(UnLockGameObject);
        kuangxuanPanel.gameObject.SetActive(false);
   
    }

   /// <summary>
   /// Running sums of item positions, used by BindingSelectItems to average them.
   /// </summary>
   private float v_x, v_y, v_z;
    void Update()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Clicks over a UI element are skipped here, so pressing a panel button does not clear the
        // selection that the button acts on.
        if (Input.GetMouseButtonDown(0)&&!EventSystem.current.IsPointerOverGameObject())
        {
            if (!BeginDeaw)
            {
                // Turns off outlines up to three levels deep: on each pool child, or, when the
                // child has none, on its children and grandchildren.
                foreach (Transform child in m_PartentPool.transform)
                {
                    if (child.gameObject.GetComponent<Outline>())
                    {
                        child.gameObject.GetComponent<Outline>().enabled = false;
                    }
                    else
                    {
                        foreach (Transform child1 in child)
                        {
                            if (child1.gameObject.GetComponent<Outline>())
                            {
                                child1.gameObject.GetComponent<Outline>().enabled = false;
                            }
                            foreach (Transform child2 in child1)
                            {
                                if (child2.gameObject.GetComponent<Outline>())
                                {
                                    child2.gameObject.GetComponent<Outline>().enabled = false;
                                }
                            }
                        }
                    }

                }
                Selectcharacters.Clear();
            }

            selectObject = false;
            // Because && binds tighter than ||, this test passes when the hit object has an
            // Outline or when any object under it has one.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.collider.gameObject != null && hit.collider.gameObject.GetComponent<Outline>() || hit.collider.gameObject.GetComponentInChildren<Outline>())
                {
                    selectObject = true;
                    RayGameObject = hit.collider.gameObject;
                }
                else
                {
                    selectObject = false;
                }
            }
           
            kuangxuanPanel.gameObject.SetActive(false);
          
            // A rectangle starts only in Alt mode and only when the press missed an outlined
            // object, so pressing on an object does not start a drag.
            if (BeginDeaw)
            {
                if (!selectObject)
                {
                    drawRectangle = true;
                    start = Input.mousePosition;
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (!selectObject)
            {
                drawRectangle = false;
                // A release at the press point, with no drag, never runs checkSelection.
                if (start != Input.mousePosition)
                {
                    checkSelection(start, Input.mousePosition);
                }
            }

        }
        // Runs after the mouse handling, so a BeginDeaw change from Alt only affects clicks from
        // the next frame on.
        Setive();
    
        // With more than one entry, these outlines are switched back on every frame, which undoes
        // the clearing done on click.
        if (CtrlSelect.Count > 1)
        {
            foreach (GameObject go in CtrlSelect)
            {
                if (go != null && go.gameObject.GetComponentInChildren<Outline>())
                {
                    go.GetComponentInChildren<Outline>().enabled = true;
                }
            }
        }
 

    }

    /// <summary>
    /// Draws the drag rectangle after the camera renders, from the press point to the current mouse
    /// position.
    /// </summary>
    void OnPostRender()
    {

        if (drawRectangle)
        {
            Vector3 end = Input.mousePosition;
            GL.PushMatrix();
            if (!rectMat)
            {
                return;
            }
            rectMat.SetPass(0);
            // LoadPixelMatrix makes vertex coordinates screen pixels, the same space as
            // Input.mousePosition.
            GL.LoadPixelMatrix();

            GL.Begin(GL.QUADS);
            // Fill with the rectangle colour at alpha 0.1, then (below) four border edges, each
            // given as a pair of vertices.
            GL.Color(new Color(rectColor.r, rectColor.g, rectColor.b, 0.1f));
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, end.y, 0);
            GL.End();

            GL.Begin(GL.LINES);
            GL.Color(rectColor);
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, end.y, 0);
            GL.Vertex3(start.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);
            GL.End();
            GL.PopMatrix();
        }
    }

    /// <summary>
    /// Turns the drag corners into a screen box. For example, a start of (300,100) and an end of
    /// (120,400) give min (120,100) and max (300,400).
    /// </summary>
    void checkSelection(Vector3 start, Vector3 end)
    {
        Vector3 min = Vector3.zero, max = Vector3.zero;
        if (start.x > end.x)
        {
            min.x = end.x;
            max.x = start.x;
        }
        else
        {
            min.x = start.x;
            max.x = end.x;
        }
        if (start.y > end.y)
        {
            min.y = end.y;
            max.y = start.y;
        }
        else
        {
            min.y = start.y;
            max.y = end.y;
        }

        // Only direct children of the pool are tested, using the screen position of each child's
        // transform.
        foreach (Transform child in m_PartentPool.transform)
        {
            Vector3 pos = Camera.main.WorldToScreenPoint(child.transform.position);

            if (!child.gameObject.activeSelf)
            {
                continue;
            }

            // Children outside the box are skipped. So is any child whose screen depth lies
            // outside the camera's near to far clip range, which includes anything behind the
            // camera.
            if (pos.x < min.x || pos.x > max.x || pos.y < min.y || pos.y > max.y || pos.z < Camera.main.nearClipPlane || pos.z > Camera.main.farClipPlane)
            {
                continue;
            }

            // Outside Alt mode nothing is added. When a child matches, the panel is moved and
            // shown again.
            if (BeginDeaw)
            {
                // A BindPartent group adds its BaseItem children instead of itself, so the items
                // in a group are selected one by one.
                if (child.GetComponent<BaseItem>() && child.name == "BindPartent")
                {
                    foreach (Transform child1 in child.transform)
                    {
                        if (child1.gameObject.GetComponent<BaseItem>())
                        {
                            Selectcharacters.Add(child1.gameObject);
                        }
                    }
                }
                else if (child.GetComponent<BaseItem>())
                {
                    Selectcharacters.Add(child.gameObject);
                }
                float posX = Input.mousePosition.x;
                float posY = Input.mousePosition.y;
                // Keeps the anchor point inside x 150–1400 and y 200–700. For example, a mouse at
                // (1500,150) becomes (1400,200).
                if (posX > 1400)
                {
                    posX = 1400;
                }
                if (posX < 150)
                {
                    posX = 150;
                }
                if (posY < 200)
                {
                    posY = 200;
                }
                if (posY > 700)
                {
                    posY = 700;
                }
                // The panel is moved right by half its width and down by half its height from that
                // point, so with a centred pivot its top-left corner sits at the clamped point.
                kuangxuanPanel.GetComponent<RectTransform>().position = new Vector3(posX + kuangxuanPanel.GetComponent<RectTransform>().sizeDelta.x / 2, posY - kuangxuanPanel.GetComponent<RectTransform>().sizeDelta.y / 2, 0);

                kuangxuanPanel.gameObject.SetActive(true);
            }
        }
        // Outlines each selected object, or, when it has no Outline, its direct children that do.
        foreach (GameObject i in Selectcharacters)
        {
            if (i.gameObject.GetComponent<Outline>())
            {
                i.gameObject.GetComponent<Outline>().enabled = true;
            }
            else
            {
                foreach (Transform child in i.transform)
                {
                    if (child.gameObject.GetComponent<Outline>())
                    {
                        child.gameObject.GetComponent<Outline>().enabled = true;
                    }
                }
            }
        }
    }




    /// <summary>
    /// Holding left Alt keeps BeginDeaw true and releasing it clears it. Left Ctrl sets isPress in
    /// the same way.
    /// </summary>
    public void Setive()
    {
        if (Input.GetKey(KeyCode.LeftAlt))
        {
            BeginDeaw = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftAlt))
        {
            BeginDeaw = false;
        }

        if (Input.GetKey(KeyCode.LeftControl))
        {
            isPress = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftControl))
        {
            isPress = false;
        }


    }

    /// <summary>
    /// Locks each selected item by making it non-draggable, locked and flagged selected. For a
    /// BindPartent entry this goes to each of its children, which must carry BaseItem and ItemFlag.
    /// </summary>
    public void LockGameObject()
    {
        if (Selectcharacters.Count==0)
        {
            return;
        }
        for (int j = 0; j < Selectcharacters.Count; j++)
        {
            if (Selectcharacters[j].GetComponent<BaseItem>() && Selectcharacters[j].transform.gameObject.name == "BindPartent")
            {
                foreach (Transform child1 in Selectcharacters[j].transform)
                {
                    child1.GetComponent<BaseItem>().CanDrag = false;
                    child1.GetComponent<BaseItem>().IsLock = true;
                    child1.GetComponent<BaseItem>().GetComponent<ItemFlag>().isSelect = true;
                }
            }
            else if (Selectcharacters[j].GetComponent<BaseItem>())
            {
                Selectcharacters[j].GetComponent<BaseItem>().CanDrag = false;
                Selectcharacters[j].GetComponent<BaseItem>().IsLock = true;
                Selectcharacters[j].GetComponent<BaseItem>().GetComponent<ItemFlag>().isSelect = true;
            }
        }
    }

    /// <summary>
    /// Clears the lock and restores dragging. A BindPartent is recognised by name alone, and its
    /// children's BaseItem is used.
    /// </summary>
    public void UnLockGameObject()
    {
        if (Selectcharacters.Count == 0)
        {
            return;
        }
        for (int j = 0; j < Selectcharacters.Count; j++)
        {
            if (Selectcharacters[j].transform.gameObject.name == "BindPartent")
            {
                foreach (Transform child1 in Selectcharacters[j].transform)
                {
                    child1.GetComponent<BaseItem>().CanDrag = true;
                    child1.GetComponent<BaseItem>().IsLock = false;
                }
            }

            else if (Selectcharacters[j].GetComponent<BaseItem>())
            {
                Selectcharacters[j].GetComponent<BaseItem>().IsLock = false;
                Selectcharacters[j].GetComponent<BaseItem>().CanDrag = true;
            }

        }
    }

    public void BindObject()
    {
        BindingSelectItems(Selectcharacters);
    }

    public void UnBindObject()
    {
        UnBindingSelectItem();
    }

    /// <summary>
    /// Binding needs at least two items; with fewer nothing changes.
    /// </summary>
    void BindingSelectItems(List<GameObject> list)
    {
        if (list.Count > 1)
        {
            SelectItemPartent = null;
            for (int i = 0; i < list.Count; i++)
            {
                // Looks for an outlined item that already has a parent other than the pool. The
                // last such parent becomes the group the others join.
                if (list[i].GetComponent<Outline>() && list[i].transform.parent.gameObject!= m_PartentPool.gameObject)
                {
                    SelectItemPartent = list[i].transform.parent.gameObject;
                }
            }
            // With no existing group, a new BindPartent is built with BaseItem, MouseDragItem and
            // a disabled BoxCollider.
            if (!SelectItemPartent)
            {
                BindSelectItemsPartent = null;
                BindSelectItemsPartent = new GameObject("BindPartent");
                BindSelectItemsPartent.AddComponent<BaseItem>();
                BindSelectItemsPartent.AddComponent<MouseDragItem>();
                BindSelectItemsPartent.AddComponent<BoxCollider>();
                BindSelectItemsPartent.GetComponent<BoxCollider>().enabled = false;

                v_x = 0f;
                v_y = 0f;
                v_z = 0f;

                // Items at x 0, 2 and 4 sum to 6, so the new parent's x is 6/3 = 2. y and z are
                // averaged the same way.
                for (int j = 0; j < list.Count; j++)
                {
                    v_x += list[j].transform.position.x;
                    v_y += list[j].transform.position.y;
                    v_z += list[j].transform.position.z;
                }
                if (BindSelectItemsPartent)
                {
                    BindSelectItemsPartent.transform.position = new Vector3(v_x / list.Count, v_y / list.Count, v_z / list.Count);      
                }
                // The new group goes under the pool, so later box selections find it as a pool
                // child.
                BindSelectItemsPartent.transform.SetParent(m_PartentPool);
            }
            // Only entries with a BaseItem are reparented, and their outlines stay enabled.
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].GetComponent<BaseItem>())
                {
                    if (SelectItemPartent)
                    {
                        list[j].transform.SetParent(SelectItemPartent.transform);
                    }
                    else
                    {
                        list[j].transform.SetParent(BindSelectItemsPartent.transform);
                    }
                    if (list[j] != null && list[j].gameObject.GetComponentInChildren<Outline>())
                    {
                        list[j].GetComponentInChildren<Outline>().enabled = true;
                    }
                }
            }
            // Reset so the next bind call starts its search for an existing group from nothing.
            SelectItemPartent = null;
        }

    }

    /// <summary>
    /// Ungroups by moving the selected BaseItem objects back to the pool.
    /// </summary>
    void UnBindingSelectItem()
    {
    
        // When the last raycast hit sits inside a BindPartent, all of that group's children are
        // added to the selection, even ones already in it.
        if (RayGameObject !=null && RayGameObject.transform.parent.name == "BindPartent")
        {
            foreach (Transform child in RayGameObject.transform.parent)
            {
                Selectcharacters.Add(child.gameObject);
            }
        }

        // As with binding, nothing happens unless more than one object is selected.
        if (Selectcharacters.Count > 1)
        {
            
            for (int i = 0; i < Selectcharacters.Count; i++)
            {
                // Objects already parented directly to the pool are left as they are.
                if (Selectcharacters[i].GetComponent<BaseItem>() && Selectcharacters[i].transform.parent.gameObject!= m_PartentPool.gameObject)
                {
                    Selectcharacters[i].transform.SetParent(m_PartentPool);
                }
            }
        }
    }
   
}

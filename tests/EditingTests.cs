/*
 * Drives the item-editing code through simulated input and checks the result and its undo. Library
 * drags place items on a floor; clicks and Ctrl-clicks select them; the keyboard, right-click
 * menu, toolbar and popup handles delete, copy, paste, lock, bind, move, scale and turn them;
 * Ctrl+Z undoes. Build adds the prefabs, floor and UI parts once, guarded by a static flag.
 * OpenScene calls Build and then resets the project, camera, selection, pooled items and undo
 * stack, so each test calls it before anything else. The helpers step the engine between presses
 * so per-frame code sees each change, and every test shares the ControllerManager instance, its
 * object pool and its command stack.
 */
using System;
using System.Linq;
using Manager;
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

/// <summary>
/// Tests in the "program" collection are not run in parallel with one another, so these tests and
/// others in that collection can share the singleton controller, the pool and the static
/// PublicAttribute settings.
/// </summary>
[Collection("program")]
public class EditingTests
{
    /// <summary>
    /// Static, so it outlives a single test instance: xUnit makes a new EditingTests object for
    /// each test, but the objects and registrations Build makes stay in place.
    /// </summary>
    static bool built;
    static ControllerManager C { get { return ControllerManager.Instance; } }

    // Prefabs and scenes are not written: the item prefab (an ItemStatesControl with a box collider and a
    // mesh to outline), the floor (a box on the ItemModule layer) and the library entry (an ItemDragEvent with
    // its "UILock" child) get here just what the drag, selection and undo code look up.
    internal static void Build()
    {
        // A second Build would register the prefabs again and add a second RightClickPanelCtrl and
        // a second set of handles, so later calls return here.
        if (built)
            return;
        built = true;
        // The templates hang under an inactive parent, so they are inactive in the hierarchy and
        // their scripts do not run until a copy is made.
        GameObject prefabs = new GameObject("editPrefabs");
        prefabs.SetActive(false);
        GameObject chair = new GameObject("Chair", typeof(ItemStatesControl), typeof(BoxCollider), typeof(MeshRenderer), typeof(MeshFilter));
        chair.transform.SetParent(prefabs.transform, false);
        // Two vertices give the chair a one-unit mesh from y 0 to 1 and from -0.5 to 0.5 in x and
        // z, which the outline has to draw.
        chair.GetComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 1, 0.5f) } };
        // Resources lookups of this path now return the chair template.
        Resources.Register("Prefabs/Item/Chair", chair);
        // The lamp also carries NormalObjStep; the step-recording test uses the lamp, while the
        // other tests use the chair.
        GameObject lamp = new GameObject("Lamp", typeof(ItemStatesControl), typeof(BoxCollider), typeof(NormalObjStep));
        lamp.transform.SetParent(prefabs.transform, false);
        Resources.Register("Prefabs/Item/Lamp", lamp);
        // The floor is not under the inactive parent, so it stays live in the scene.
        GameObject floor = new GameObject("Floor", typeof(BoxCollider));
        floor.tag = "Floor";
        floor.layer = LayerMask.NameToLayer("ItemModule");
        // A 200 by 1 by 200 box centred at y -0.5 puts its top face at y 0. The drag tests expect
        // items to land at y 0, for example the chair dropped at (2, 0, 3).
        floor.GetComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        floor.GetComponent<BoxCollider>().center = new Vector3(0, -0.5f, 0);
        Transform v = C.view.transform;
        // the main canvas's right-click controller and its menu's buttons (child 14 is one it hides)
        v.Find("mainCanvas").gameObject.AddComponent<RightClickPanelCtrl>();
        // the popup window's handles: lift and size (WindorOnDrag, with their hover "Image") and a turn handle
        Transform popup = C.view.popupWindow.TransCtrl.transform.Find("TransCtrl");
        // For each handle, the hover "Image" child is attached before WindorOnDrag is added, so it
        // is already there if the component looks for it as soon as it is added.
        foreach (WindorOnDrag.Type t in new[] { WindorOnDrag.Type.Position, WindorOnDrag.Type.Scale })
        {
            GameObject h = new GameObject("Handle" + t, typeof(RectTransform));
            h.transform.SetParent(popup, false);
            new GameObject("Image", typeof(RectTransform)).transform.SetParent(h.transform, false);
            h.AddComponent<WindorOnDrag>().type = t;
        }
        // The turn handle has no WindorOnDrag, so HandleDrag falls back to BaseFloatRect to reach
        // its drag handlers.
        new GameObject("HandleRotationY", typeof(RectTransform), typeof(HorizontalRotateFloat)).transform.SetParent(popup, false);
        Transform menu = v.Find("mainCanvas/RightClickActionPanel");
        new GameObject("ActionType", typeof(RectTransform)).transform.SetParent(menu, false);
        // Fifteen children in all, in this order. Copy is child 0 and Delete is child 6; the
        // number names 7 to 14 match their own child indexes, so child 14 exists for the menu code
        // to hide. Menu finds buttons by name under "ActionType/".
        foreach (string b in new[] { "Copy", "Paste", "Lock", "UnLock", "Binding", "UnBinding", "Delete", "7", "8", "9", "10", "11", "12", "13", "14" })
            new GameObject(b, typeof(RectTransform), typeof(Button)).transform.SetParent(menu.Find("ActionType"), false);
        // the selection (AllItemControl) reads the hover tip, the right panel's action and face parts and its
        // action tree each frame; undo reads the 2D brush panel's eraser toggle, which that panel takes from its children
        if (!v.Find("hintCanvas/PeopleHouseTip"))
            new GameObject("PeopleHouseTip", typeof(RectTransform)).transform.SetParent(v.Find("hintCanvas"), false);
        // Each button gets an Image only if it has none, so a second Build-like pass would not
        // stack components.
        foreach (Selectable b in new Selectable[] { C.view.faceBtn, C.view.actionBtn })
            if (!b.image)
                b.image = b.gameObject.AddComponent<Image>();
        C.view.rightPanelCanvas.actionItem = C.view.actionItem;
        C.view.rightPanelCanvas.faceItem = C.view.faceItem;
        // The tree view is made only if the view has none. Its private actionTreeItem field is
        // filled by reflection with a TreeViewItem that sits on the inactive template parent.
        if (!C.view.actionTreeView)
        {
            C.view.actionTreeView = new GameObject("DemoSceneScript").AddComponent<SuperTreeView.ActionTreeView>();
            C.view.actionTreeView.gameObject.SetActive(false);
            typeof(SuperTreeView.ActionTreeView).GetField("actionTreeItem", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(C.view.actionTreeView, prefabs.AddComponent<SuperTreeView.TreeViewItem>());
        }
        // Undo reads this toggle, so a bare "IsErasure" toggle is made when the 2D brush panel
        // holds none.
        if (!C.view.twoDBrushPanel.StartbrushToggle)
            C.view.twoDBrushPanel.StartbrushToggle = new GameObject("IsErasure", typeof(Toggle)).GetComponent<Toggle>();
    }

    static void OpenScene()
    {
        Build();
        // Each OpenScene saves under a project id one above the highest stored, so a test never
        // reopens an earlier test's project.
        Constant.CURRENT_PROJECTID = C.mode.GetMaxProjectId() + 1;
        Constant.CURRENT_SCENEID = 1;
        C.mode.SaveDataToProject("edit" + Constant.CURRENT_PROJECTID);
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        PublicAttribute.mDimension = EnumController.Dimension.THREE;
        PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
        C.view.twoDBrushPanel.StartbrushToggle.isOn = false;   // the 2D eraser is off in a 3D scene
        Camera.main.orthographic = false;
        // The camera at (0, 5, -10) looks along (0, -5, 10), which aims it at the origin. Items
        // placed near z 2 to 6 are in view, and WorldToScreenPoint gives usable pointer spots.
        Camera.main.transform.position = new Vector3(0, 5, -10);
        Camera.main.transform.rotation = Quaternion.LookRotation(new Vector3(0, -5, 10));
        // A light object with Main, Vice and Fill child lights is made only if no current light
        // exists, so it is reused across tests.
        if (!C.lights.currentLight)   // the light an opened scene holds
        {
            C.lights.currentLight = new GameObject("default_cj_DirectionalLight", typeof(ItemLight));
            foreach (string n in new[] { "Main", "Vice", "Fill" })
                new GameObject(n, typeof(Light)).transform.SetParent(C.lights.currentLight.transform, false);
        }
        C.allItemControl.ResetSelectItems();
        // Both active and pooled chairs and lamps go back to the pool. The children are copied to
        // an array first, so the loop does not walk them while Recycle acts on them.
        foreach (Transform t in C.objectPool.mParent.Cast<Transform>().Where(t => t.name == "Chair" || t.name == "Lamp").ToArray())
            C.objectPool.Recycle(t.gameObject);
        // The undo stack is emptied so step counts start at zero; the first drag test expects
        // CommandStep to be 1 after one placement.
        while (C.commandManager.CommandStep > 0)
            C.commandManager.GoPopStack();
        Point(new Vector3(0, 50, 100));   // a click on the sky closes menus left open
        Tap(KeyCode.Mouse0);
    }

    /// <summary>
    /// Moves the simulated mouse to the screen point of a world position; the z of the result is
    /// the depth and does not matter to Input.
    /// </summary>
    static void Point(Vector3 world)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
    }

    static void Click(GameObject item)
    {
        // The centre of the collider's bounds is on the item, so the click hits it whatever the
        // item's size.
        Point(item.GetComponent<Collider>().bounds.center);
        Tap(KeyCode.Mouse0);
    }

    // The items clicked one after another with Ctrl held down.
    static void CtrlClick(params GameObject[] items)
    {
        // The engine is stepped with Ctrl already down before any click, so the selection code
        // sees the key as held on the first click.
        Input.PressKey(KeyCode.LeftControl);
        EngineLoop.Step();
        foreach (GameObject item in items)
            Click(item);
        Input.ReleaseKey(KeyCode.LeftControl);
        EngineLoop.Step();
    }

    static void RightClick(Vector3 at)
    {
        Point(at);
        Tap(KeyCode.Mouse1);
    }

    static void Menu(string button)
    {
        // The menu has to be open already; this fails the test at once rather than invoking a
        // button on a hidden panel.
        Assert.True(RightClickPanelCtrl.mRightClickPanel.activeSelf);
        RightClickPanelCtrl.mRightClickPanel.transform.Find("ActionType/" + button).GetComponent<Button>().onClick.Invoke();
    }

    static void Toolbar(string button)
    {
        C.view.transform.Find("mainCanvas/ToolBar/Btn_Editor/Img_EditorBG/" + button).GetComponent<Button>().onClick.Invoke();
    }

    // A left-button drag of an item by the pointer, upward on the screen; the engine sends the item its mouse messages.
    static void MouseDrag(GameObject item)
    {
        Component c = item.GetComponent<ItemStatesControl>();
        // The mouse handlers are looked up on the component's runtime type with non-public
        // instance binding. If one is missing, GetMethod gives null and the call throws.
        Func<string, object> send = m => c.GetType().GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(c, null);
        Point(item.GetComponent<Collider>().bounds.center);
        Input.PressKey(KeyCode.Mouse0);
        // Button down and one frame pass before OnMouseDown, the order the engine uses, so
        // per-frame code sees the press first.
        EngineLoop.Step();
        send("OnMouseDown");
        // Five moves of 20 pixels lift the pointer 100 pixels in all, each followed by OnMouseDrag
        // and a frame.
        for (int i = 1; i <= 5; i++)
        {
            Input.mousePosition += new Vector3(0, 20, 0);
            send("OnMouseDrag");
            EngineLoop.Step();
        }
        Input.ReleaseKey(KeyCode.Mouse0);
        EngineLoop.Step();
        send("OnMouseUp");
    }

    // The active pool item standing at the point (undo of a delete takes any idle one of its name from the pool).
    static GameObject At(Vector3 p)
    {
        // SingleOrDefault gives null when no active item is within 0.01 of the point and throws if
        // two are. This is why the paste test picks a second item at the same spot with Single and
        // an exclusion.
        return C.objectPool.mParent.Cast<Transform>().Where(t => t.gameObject.activeSelf && (t.position - p).magnitude < 0.01f).Select(t => t.gameObject).SingleOrDefault();
    }

    static PointerEventData Pointer()
    {
        // A new event each call, so no state from one drag phase carries into the next.
        return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
    }

    // Drags the library entry of the prefab (with its picture, for a wall) onto the floor at the given point, as the
    // engine delivers it.
    internal static GameObject Drag(string item, Vector3 at, string loadPath = null)
    {
        // ItemDragEvent expects a "UILock" child. It is made inactive so the entry counts as not
        // locked.
        GameObject entry = new GameObject(item, typeof(RectTransform), typeof(Image), typeof(ItemDragEvent));
        new GameObject("UILock", typeof(RectTransform)).transform.SetParent(entry.transform, false);
        entry.transform.Find("UILock").gameObject.SetActive(false);
        ItemDragEvent drag = entry.GetComponent<ItemDragEvent>();
        drag.mItemAssetName = item;
        drag.loadPath = loadPath;
        // One frame before the drag begins lets the new entry's Start run.
        EngineLoop.Step();
        drag.OnBeginDrag(Pointer());
        EngineLoop.Step();
        // The pointer moves to the drop point only after the drag has begun, so OnDrag and
        // OnEndDrag see the target spot.
        Point(at);
        drag.OnDrag(Pointer());
        drag.OnEndDrag(Pointer());
        // The placed item is read back as the current selection after the drop.
        return C.allItemControl.SelectItemGo;
    }

    [Fact]
    public void DragFromLibraryPlacesItemOnFloorSelectedWithUndoThatRemovesIt()
    {
        OpenScene();
        GameObject chair = Drag("Chair", new Vector3(2, 0, 3));
        Assert.Equal("Chair", chair.name);
        Assert.Equal(C.objectPool.mParent, chair.transform.parent);
        Assert.True((chair.transform.position - new Vector3(2, 0, 3)).magnitude < 0.01f);
        Assert.True(chair.GetComponent<ItemStatesControl>().IsSelect);
        // One drag is one undo step, because OpenScene emptied the stack.
        Assert.Equal(1, C.commandManager.CommandStep);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.False(chair.activeSelf);
        // Undo puts the chair back idle in the pool's cache under its name, not destroyed.
        Assert.Contains(chair, C.objectPool.mPoolCatchDict["Chair"]);
    }

    [Fact]
    public void ClickSelectsAndDeleteKeyRecyclesWithUndoBringingItBack()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(-2, 0, 2)), b = Drag("Chair", new Vector3(2, 0, 2));
        Click(a);
        Assert.Equal(a, C.allItemControl.SelectItemGo);
        Assert.True(a.GetComponent<ItemStatesControl>().IsSelect);
        Assert.False(b.GetComponent<ItemStatesControl>().IsSelect);
        Assert.True(a.GetComponent<cakeslice.Outline>().enabled);
        Assert.False(b.GetComponent<cakeslice.Outline>().enabled);
        int steps = C.commandManager.CommandStep;
        Tap(KeyCode.Delete);
        Assert.False(a.activeSelf);
        Assert.True(b.activeSelf);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        // Undo may take any idle chair from the pool, so the check is for an active item at the
        // spot rather than for a itself.
        Assert.NotNull(At(new Vector3(-2, 0, 2)));
        Assert.Equal(steps, C.commandManager.CommandStep);
        Click(b);
        Toolbar("Btn_Delete");
        Assert.False(b.activeSelf);
        Toolbar("btn_ctrl_z");
        Assert.NotNull(At(new Vector3(2, 0, 2)));
    }

    [Fact]
    public void CtrlClickSelectsSeveralAndTheirDeleteUndoesAsOneStep()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(-2, 0, 2)), b = Drag("Chair", new Vector3(2, 0, 2)), c = Drag("Chair", new Vector3(0, 0, 5));
        Click(c);
        CtrlClick(a, b);
        // The plainly clicked c comes first, then the Ctrl-clicked items in click order.
        Assert.Equal(new[] { c, a, b }, C.allItemControl.CtrlSelectItems);
        int steps = C.commandManager.CommandStep;
        Tap(KeyCode.Delete);
        Assert.False(a.activeSelf || b.activeSelf || c.activeSelf);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        // One undo brings back all three, so a multi-delete is a single step.
        Assert.All(new[] { new Vector3(-2, 0, 2), new Vector3(2, 0, 2), new Vector3(0, 0, 5) }, p => Assert.NotNull(At(p)));
        Assert.Equal(steps, C.commandManager.CommandStep);   // the step below the delete stays
    }

    [Fact]
    public void CopyFromMenuPastesBesideSourceFromToolbarAndAtPointerFromMenuEachUndone()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(0, 0, 3));
        RightClick(new Vector3(0, 0.5f, 3));
        Menu("Copy");
        Toolbar("Btn_Paste");
        // A toolbar paste of a chair copied at x 0 is expected 1.1 further along x, at (1.1, 0,
        // 3).
        Vector3 beside = new Vector3(1.1f, 0, 3);
        GameObject first = At(beside);
        Assert.NotNull(first);
        RightClick(new Vector3(3, 0, 6));
        Menu("Paste");
        GameObject pasted = At(new Vector3(3, 0, 6));
        Assert.NotNull(pasted);
        Assert.NotEqual(a, pasted);
        Toolbar("Btn_Paste");   // beside the source again, not at the right-click's point
        // Two items now stand at the beside spot; Single with the first one excluded finds the new
        // one and fails if there is not exactly one.
        GameObject again = C.objectPool.mParent.Cast<Transform>().Single(t => t.gameObject.activeSelf && (t.position - beside).magnitude < 0.01f && t.gameObject != first).gameObject;
        // Three undos remove the pastes in reverse order, newest first, and leave the source
        // active.
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.False(again.activeSelf);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.False(pasted.activeSelf);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.Null(At(beside));
        Assert.True(a.activeSelf);
    }

    [Fact]
    public void LockedItemDoesNotMoveUnlockedOneDoesAndUndoPutsItBack()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(0, 0, 3));
        Vector3 placed = a.transform.position;
        RightClick(new Vector3(0, 0.5f, 3));
        Menu("Lock");
        MouseDrag(a);
        // While locked, the full drag leaves the position unchanged.
        Assert.Equal(placed, a.transform.position);
        RightClick(new Vector3(0, 0.5f, 3));
        Menu("UnLock");
        MouseDrag(a);
        Assert.True((placed - a.transform.position).magnitude > 0.01f);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        // After unlocking, the drag moves the chair, and one undo returns it to within 0.001 of
        // where it was.
        Assert.True((placed - a.transform.position).magnitude < 0.001f);
    }

    // The user presses the mouse on a handle of the popup, drags it and lets go.
    static void HandleDrag(string handle, Vector2 delta)
    {
        Transform t = C.view.popupWindow.TransCtrl.transform.Find("TransCtrl/Handle" + handle);
        Component h = (Component)t.GetComponent<WindorOnDrag>() ?? t.GetComponent<BaseFloatRect>();
        PointerEventData e = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, delta = delta };
        // While this flag is on, scene code sees the pointer as over UI during the handle drag, so
        // the drag is not taken as a click on the scene. It is turned off at the end.
        EventSystem.pointerOverGameObject = true;
        Input.PressKey(KeyCode.Mouse0);
        EngineLoop.Step();
        ((IBeginDragHandler)h).OnBeginDrag(e);
        // Three drag events, each moving the mouse by delta, so the total move is three times
        // delta. The same event object is passed each time.
        for (int i = 0; i < 3; i++)
        {
            Input.mousePosition += (Vector3)delta;
            ((IDragHandler)h).OnDrag(e);
            EngineLoop.Step();
        }
        ((IEndDragHandler)h).OnEndDrag(e);
        Input.ReleaseKey(KeyCode.Mouse0);
        EngineLoop.Step();
        EventSystem.pointerOverGameObject = false;
    }

    [Fact]
    public void PopupHandlesLiftScaleAndTurnTheSelectedItemAndUndoReturnsItsPlace()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(0, 0, 3));
        Click(a);
        Assert.True(C.view.popupWindow.TransCtrl.gameObject.activeSelf);
        HandleDrag("Position", new Vector2(0, 10));
        // Three 10-pixel upward moves are expected to lift the chair above y 0.1.
        Assert.True(a.transform.position.y > 0.1f);
        HandleDrag("Scale", new Vector2(10, 10));
        Assert.True(a.transform.localScale.x > 1.4f);
        Vector3 facing = a.transform.forward;
        // The expected facing after three 10-pixel moves to the right is the current rotation
        // turned 3 degrees against the up axis.
        Quaternion turned = Quaternion.AngleAxis(-3, a.transform.up) * a.transform.rotation;
        HandleDrag("RotationY", new Vector2(10, 0));
        Assert.True((turned * Vector3.forward - a.transform.forward).magnitude < 0.01f);
        Tap(KeyCode.LeftControl, KeyCode.Z);   // the turn alone is undone
        Assert.True((facing - a.transform.forward).magnitude < 0.001f);
        Assert.True(a.transform.localScale.x > 1.4f);
        // Undo goes back through the scale and then the lift: position (0, 0, 3) and scale 1.
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Tap(KeyCode.LeftControl, KeyCode.Z);
        Assert.True((a.transform.position - new Vector3(0, 0, 3)).magnitude < 0.001f);
        Assert.True(Mathf.Abs(a.transform.localScale.x - 1) < 0.001f);
    }

    [Fact]
    public void BoundItemsAreSelectedTogetherUntilUnbound()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(-2, 0, 2)), b = Drag("Chair", new Vector3(2, 0, 2)), c = Drag("Chair", new Vector3(0, 0, 6));
        Click(a);
        CtrlClick(b);
        RightClick(b.GetComponent<Collider>().bounds.center);
        Menu("Binding");
        // Clicking c clears the Ctrl selection, so the next click on a shows whether binding alone
        // selects b.
        Click(c);
        Assert.Empty(C.allItemControl.CtrlSelectItems);
        Click(a);
        // The pair is sorted by x so the check does not depend on the order the binding code lists
        // them in.
        Assert.Equal(new[] { a, b }, C.allItemControl.CtrlSelectItems.OrderBy(g => g.transform.position.x));
        Assert.True(b.GetComponent<ItemStatesControl>().IsSelect);
        RightClick(a.GetComponent<Collider>().bounds.center);
        Menu("UnBinding");
        Click(c);
        // After unbinding, a click on a selects it alone.
        Click(a);
        Assert.False(b.GetComponent<ItemStatesControl>().IsSelect);
        Assert.DoesNotContain(b, C.allItemControl.CtrlSelectItems);
    }

    [Fact]
    public void MovingAnItemRecordsAStepAndAClickWithoutChangeDoesNot()
    {
        OpenScene();
        GameObject lamp = Drag("Lamp", new Vector3(0, 0, 3));
        Click(lamp);   // the placement's release: a step from where the pool gave it out
        // The recorded steps are cleared after the placement's release, so only what follows is
        // checked.
        RecordStepManager.ClearCatch();
        Click(lamp);
        // A click that moves nothing records no step; the drag that follows does.
        Assert.True(RecordStepManager.IsEmpty());
        MouseDrag(lamp);
        Assert.False(RecordStepManager.IsEmpty());
    }

    [Fact]
    public void TwoDDragPlacesItemAtPointerOnItsDepthSelectedAndUndoRemovesIt()
    {
        OpenScene();
        PublicAttribute.mDimension = EnumController.Dimension.TWO;
        bool ortho = Camera.main.orthographic;
        // An orthographic camera at the origin with no rotation maps a screen point straight onto
        // an x, y place, so the drop can be checked in pixels.
        Camera.main.orthographic = true;   // the 2D view looks along z
        Camera.main.transform.position = Vector3.zero;
        Camera.main.transform.rotation = Quaternion.identity;
        try
        {
            GameObject entry = new GameObject("Chair2D", typeof(RectTransform), typeof(ItemTwoDimensionDrag));
            new GameObject("UILock", typeof(RectTransform)).transform.SetParent(entry.transform, false);
            entry.transform.Find("UILock").gameObject.SetActive(false);
            ItemTwoDimensionDrag drag = entry.GetComponent<ItemTwoDimensionDrag>();
            drag.assetName = "Chair";
            EngineLoop.Step();
            Input.mousePosition = new Vector3(300, 200, 0);
            drag.OnBeginDrag(Pointer());
            // The drag starts at (300, 200) and ends at (400, 250). The chair is expected within
            // half a pixel of (400, 250), at the depth FloorManager.FirstPositionZ gives.
            Input.mousePosition = new Vector3(400, 250, 0);
            drag.OnDrag(Pointer());
            drag.OnEndDrag(Pointer());
            GameObject chair = C.allItemControl.SelectItemGo;
            Assert.Equal("Chair", chair.name);
            Assert.Equal(FloorManager.FirstPositionZ(), chair.transform.position.z, 3);
            Vector3 screen = Camera.main.WorldToScreenPoint(chair.transform.position);
            Assert.True(Mathf.Abs(screen.x - 400) < 0.5f && Mathf.Abs(screen.y - 250) < 0.5f);
            Assert.True(chair.GetComponent<ItemStatesControl>().IsSelect);
            Tap(KeyCode.LeftControl, KeyCode.Z);
            Assert.False(chair.activeSelf);
        }
        finally
        {
            // The dimension and the projection are put back even if an assert fails. The camera's
            // position is left for the next OpenScene to set.
            PublicAttribute.mDimension = EnumController.Dimension.THREE;
            Camera.main.orthographic = ortho;
        }
    }

    // The marquee (SelectObjects) with its panel under "UIRoot" and its serialized lists, as the scene holds them;
    // it picks the pool's legacy items (Manager.BaseItem, with an ItemFlag and an outline).
    [Fact]
    public void AltMarqueeOutlinesTheItemsInsideAndItsPanelLocksThem()
    {
        OpenScene();
        // The marquee panel, its four buttons and its two empty lists are set up by hand before
        // SelectObjects works on them.
        Transform panel = new GameObject("kuangxuanPanel", typeof(RectTransform), typeof(Image)).transform;
        panel.SetParent(new GameObject("UIRoot").transform, false);
        foreach (string b in new[] { "m_BindingBtn", "m_UnBindingBtn", "m_LockBtn", "m_UnLockBtn" })
            new GameObject(b, typeof(RectTransform), typeof(Button)).transform.SetParent(panel, false);
        SelectObjects marquee = new GameObject("Marquee").AddComponent<SelectObjects>();
        marquee.Selectcharacters = new System.Collections.Generic.List<GameObject>();
        marquee.CtrlSelect = new System.Collections.Generic.List<GameObject>();
        // Two boxes at z 3 sit side by side in view. The third, at z 60, is expected to fall
        // outside the marquee drawn between the first two.
        GameObject[] items = new[] { new Vector3(-1, 0, 3), new Vector3(1, 0, 3), new Vector3(0, 0, 60) }.Select(p =>
        {
            GameObject g = new GameObject("Box", typeof(cakeslice.Outline), typeof(ItemFlag), typeof(BaseItem));
            g.transform.SetParent(C.objectPool.mParent, false);
            g.transform.position = p;
            return g;
        }).ToArray();
        try
        {
            EngineLoop.Step();
            Vector3 near = Camera.main.WorldToScreenPoint(items[0].transform.position), far = Camera.main.WorldToScreenPoint(items[1].transform.position);
            Input.PressKey(KeyCode.LeftAlt);
            Input.mousePosition = near - new Vector3(10, 10, 0);
            // A tap with Alt held but no drag outlines nothing yet.
            Tap(KeyCode.Mouse0);
            Assert.False(items[0].GetComponent<cakeslice.Outline>().enabled);
            Input.PressKey(KeyCode.Mouse0);
            EngineLoop.Step();
            // The marquee runs from 10 pixels below and left of the first box's screen point to 10
            // pixels above and right of the second's.
            Input.mousePosition = far + new Vector3(10, 10, 0);
            Input.ReleaseKey(KeyCode.Mouse0);
            EngineLoop.Step();
            Input.ReleaseKey(KeyCode.LeftAlt);
            EngineLoop.Step();
            Assert.Equal(items.Take(2), marquee.Selectcharacters);
            Assert.Equal(new[] { true, true, false }, items.Select(i => i.GetComponent<cakeslice.Outline>().enabled));
            Assert.True(panel.gameObject.activeSelf);
            panel.Find("m_LockBtn").GetComponent<Button>().onClick.Invoke();
            Assert.True(items[1].GetComponent<BaseItem>().IsLock);
            Assert.False(items[2].GetComponent<BaseItem>().IsLock);
        }
        finally
        {
            // Destroy takes effect only at the end of a frame, so one step follows. Otherwise the
            // boxes would still be under the pool parent when the next test runs.
            UnityEngine.Object.Destroy(marquee.gameObject);
            UnityEngine.Object.Destroy(panel.parent.gameObject);
            foreach (GameObject g in items)
                UnityEngine.Object.Destroy(g);
            EngineLoop.Step();
        }
    }

    [Fact]
    public void SeveralCopiedItemsPasteBesideEachSourceWithoutAGroundHit()
    {
        OpenScene();
        GameObject a = Drag("Chair", new Vector3(-2, 0, 2)), b = Drag("Chair", new Vector3(2, 0, 2));
        Click(a);
        CtrlClick(b);
        RightClick(b.GetComponent<Collider>().bounds.center);
        Menu("Copy");
        // A click on the sky clears the selection, so the paste below relies on the copy alone.
        Point(new Vector3(0, 50, 100));
        Tap(KeyCode.Mouse0);
        RightClick(b.GetComponent<Collider>().bounds.center);
        Menu("Paste");
        // Each copy lands 1.1 along x from its own source: -2 goes to -0.9 and 2 goes to 3.1.
        Assert.NotNull(At(new Vector3(-0.9f, 0, 2)));
        Assert.NotNull(At(new Vector3(3.1f, 0, 2)));
        Toolbar("Btn_Paste");   // the toolbar's paste too
        // The toolbar paste adds a second item at 3.1, so two active items stand there.
        Assert.Equal(2, C.objectPool.mParent.Cast<Transform>().Count(t => t.gameObject.activeSelf && (t.position - new Vector3(3.1f, 0, 2)).magnitude < 0.01f));
    }
}

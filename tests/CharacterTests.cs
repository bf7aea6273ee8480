/*
 * Drives the character wardrobe, the action and face presets and the pose panel through the
 * running program by invoking the same buttons a user clicks. Build and Poser give the shared view
 * the named children and prefabs those controls look up. Character assembles a complete woman or
 * man and waits until its clothes component has put the default outfit on. OpenWardrobe,
 * ActionTiles and Poser select that character and open the matching panel; the tests then click
 * tiles and buttons and check clothes values, hidden body meshes, status and face numbers, and
 * joint rotations. The tests share one program instance through the "program" collection, so they
 * run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static ProgramBoot;

[Collection("program")]
public class CharacterTests
{
    /// <summary>
    /// Shorthand for the program's single ControllerManager, read again on every use.
    /// </summary>
    static ControllerManager C { get { return ControllerManager.Instance; } }
    /// <summary>
    /// The wardrobe panel's transform. Click and the tests resolve their "backdrop/..." paths from
    /// here.
    /// </summary>
    static Transform Panel { get { return C.view.clothingPanel.transform; } }
    /// <summary>
    /// Set by the first Build call, so the panel children and the tile prefab are added only once
    /// for every test in the process.
    /// </summary>
    static bool built;

    // Scenes and prefabs are not written: the wardrobe panel gets the named children its Awake/InitViews look up,
    // the tile prefab "Prefabs/Btn_Clothing" (Text, highlight Image, UILock), the popup window its shade Image.
    static void Build()
    {
        if (built)
            return;
        built = true;
        C.view.popupWindow.gameObject.AddComponent<Image>();
        Ui(Panel, "UICamera", typeof(Camera));
        Transform b = Ui(Panel, "backdrop");
        Ui(b, "btnPanel/Scroll View/Viewport/Content");
        Ui(b, "btnPanel/SearchScroll View/Viewport/Content");
        Ui(b, "btnPanel/SearchScroll View/TipsText", typeof(Text));
        Ui(b, "btnPanel/Scroll View/Scrollbar Vertical", typeof(Scrollbar));
        Ui(b, "Search/SearchInputField", typeof(InputField));
        Ui(b, "Search/SearchButton", typeof(Button));
        // The six left-menu categories. The Button goes on the category node, the parent of the
        // Image, because Click("leftMent/clothes") looks for the Button at that path.
        foreach (string n in new[] { "suit", "head", "clothes", "hand", "pants", "foot" })
            Ui(b, "leftMent/" + n + "/Image", typeof(Image)).parent.gameObject.AddComponent<Button>();
        foreach (string n in new[] { "btnOn", "btnCancel", "btnCollect" })
            Ui(b, "downMent/" + n, typeof(Button));
        // The twenty sub-category buttons under upMent, grouped by the category they belong to;
        // their Buttons also sit on the node above the Image.
        foreach (string n in new[] { "head/btnHairStyle", "head/btnCap", "head/btnMakeup", "head/btnGlasses", "clothes/btnShortSleeve",
            "clothes/btnLongSleeve", "clothes/btnCoat", "clothes/btnElseClothes", "pants/btnShorts", "pants/btnPants", "pants/btnLongDress",
            "pants/btnElsePants", "hand/btnGlove", "hand/btnOrnament", "hand/btnStageProperty", "hand/btnheadOther", "foot/btnFlats",
            "foot/btnHighShoes", "foot/btnSocks", "foot/btnfootOther" })
            Ui(b, "upMent/" + n + "/Image", typeof(Image)).parent.gameObject.AddComponent<Button>();
        // The clothing tile stays inactive while its Text, highlight Image and UILock children are
        // attached, and is activated again before it is registered, so the stored prefab is
        // active.
        GameObject tile = new GameObject("Btn_Clothing", typeof(RectTransform), typeof(Image), typeof(Button));
        tile.SetActive(false);
        Ui(tile.transform, "Text", typeof(Text));
        Ui(tile.transform, "Image", typeof(Image));
        Ui(tile.transform, "UILock", typeof(Button));
        tile.SetActive(true);
        // Makes the tile loadable under the path the wardrobe control loads its tile prefab from.
        Resources.Register("Prefabs/Btn_Clothing", tile);
        // (the control may have been made, and loaded its prefab, before this test registered it)
        typeof(PeopleDressControl).GetField("btnClothing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(C.peopleDessControl, tile);
    }

    // Character prefabs are not written: the test builds one with what the code looks up: its clothes component
    // (WonmanClothes or MenClothes), CharacterItem, Animator, MouseDragItem, IKSolverFullBodyControl, the garment slots
    // with their BaseClothesNode holding one garment per clothing_table row, and the body meshes under
    // "<name>/model:<name>" that the nodes hide.
    static CharacterItem Character(MenType men, EnumController.CharacterType type)
    {
        // "nv" for women and "nan" otherwise. The same choice picks the body-mesh prefix, and
        // Shown rebuilds that path from c.name, so the two must stay in step.
        string name = men == MenType.Women ? "nv" : "nan";
        string body = men == MenType.Women ? "SM_nv_famale_" : "SM_nan_male_";
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = "Charactor";
        // Eight body meshes at "<name>/model:<name>/model:<prefix><part>". For the woman's legs
        // this is "nv/model:nv/model:SM_nv_famale_tuibu", which Shown reads.
        foreach (string part in new[] { "qugan01", "qugan02", "qugan03", "qugan004", "tuibu", "jiao01", "jiao02", "shoubi" })
            Ui(go.transform, name + "/model:" + name + "/model:" + body + part);
        // Each garment slot node paired with the BaseClothesNode subtype that handles it.
        var slots = new Dictionary<string, Type> { { "hairStyle", typeof(HairNode) }, { "sleeve", typeof(SleeveNode) }, { "longSleeve", typeof(LongSleeveNode) },
            { "pants", typeof(PantsNode) }, { "longpants", typeof(LongPantNode) }, { "shoe", typeof(ShoesNode) }, { "longshoe", typeof(LongShoesNode) },
            { "trousers", typeof(Trousers) }, { "waistcoat", typeof(WaistCoat) }, { "xizhuang", typeof(xizhuang) }, { "underclothes", typeof(UnderClotherNode) },
            { "underpants", typeof(UnderPantsNode) } };
        foreach (var slot in slots)
            Ui(go.transform, slot.Key, slot.Value);
        // Reads the clothing rows for this sex ((int)men) and adds one garment per row. Suit rows
        // (isSuit other than 0) are skipped.
        C.mode.SelectOrderClothingTableData((int)men, rows =>
        {
            foreach (DB_ClothingTable row in rows.Where(r => r.isSuit == 0))
            {
                // The row's clothingName is used as the child path; the tests later find garments
                // as slot/garment, for example "sleeve/shirt3".
                Transform g = Ui(go.transform, row.clothingName, typeof(ClothesMessage));
                // suitBingType counts from 1 and the enum from 0, so a row with 1 becomes
                // ClothesType value 0.
                g.GetComponent<ClothesMessage>().mClothesType = (ClothesType)(row.suitBingType - 1);
                g.GetComponent<ClothesMessage>().mClothesName = row.ClothName;
                // Every garment starts hidden; the clothes component decides which one is shown.
                g.gameObject.SetActive(false);
            }
        });
        // Added before Rig, because Rig reads this Animator as the skeleton.
        go.AddComponent<Animator>();
        (men == MenType.Women ? (BaseClothes)go.AddComponent<WonmanClothes>() : go.AddComponent<MenClothes>()).menType = men;
        // The character type chooses the action set (see EachCharacterTypeTakesItsOwnActionSet).
        go.AddComponent<CharacterItem>().mCharacterType = type;
        Rig(go.transform, go.AddComponent<IKSolverFullBodyControl>());
        // MouseDragItem gets a fresh, empty UnityEvent as its Listener.
        go.AddComponent<MouseDragItem>().Listener = new UnityEvent();
        // Activation wakes all the added components together, on the complete hierarchy.
        go.SetActive(true);
        // Steps engine frames until the clothes component has a current garment, so callers can
        // read GetClothesJson at once.
        ProgramBoot.RunUntil(() => go.GetComponent<BaseClothes>().currentCloth != null);
        return go.GetComponent<CharacterItem>();
    }

    // The IK rig: the fifteen joints the pose panel's buttons pick, the eyes, two hands of five three-joint fingers
    // (thumb last, finger i bent i*10 degrees about x at rest), the Animator as the skeleton, the FinalIK component.
    static void Rig(Transform go, IKSolverFullBodyControl ik)
    {
        // Fifteen joints in list order. The elbowL button picks index 4 (see the pose test).
        for (int i = 0; i < 15; i++)
            ik.ikNodeList.Add(Ui(go, "rig/joint" + i));
        ik.lEye = Ui(go, "rig/lEye");
        ik.rEye = Ui(go, "rig/rEye");
        ik.leftHand = Ui(go, "rig/handL");
        ik.rightHand = Ui(go, "rig/handR");
        for (int i = 0; i < 10; i++)
        {
            // i from 0 to 4 builds the left hand and 5 to 9 the right, named finger0 to finger4 by
            // i % 5. The finger is the tip's grandparent.
            Transform finger = Ui(i < 5 ? ik.leftHand : ik.rightHand, "finger" + i % 5 + "/mid/tip").parent.parent;
            // Rest bend about x is i % 5 * 10: finger 0 gets 0°, finger 2 gets 20° and finger 4
            // gets 40°. The pose test checks that fingerL[2] keeps its 20 after a slider move and
            // after a reset.
            finger.localEulerAngles = new Vector3(i % 5 * 10, 0, 0);
            (i < 5 ? ik.fingerL : ik.fingerR).Add(finger);
        }
        ik.Skeleton = go.GetComponent<Animator>();
        // FullBodyBipedIK is added last, after the control's joint and finger lists are filled.
        go.gameObject.AddComponent<RootMotion.FinalIK.FullBodyBipedIK>();
    }

    static void OpenWardrobe(CharacterItem character)
    {
        // Build runs first so the panel has its children before it opens.
        Build();
        // Tells the wardrobe which character it dresses.
        C.allItemControl.SelectItemGo = character.gameObject;
        C.view.toolBarPanel.transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome").GetComponent<Button>().onClick.Invoke();
        // Waits until the panel is shown, its btnPanel is assigned and the tiles are filled in.
        ProgramBoot.RunUntil(() => Panel.gameObject.activeInHierarchy && C.view.clothingPanel.btnPanel != null && C.view.clothingPanel.btnPanel.childCount > 0);
        // One more frame after the tiles appear, before the tests read their lock state.
        EngineLoop.Step();
    }

    static void Click(string path)
    {
        // Paths are relative to "backdrop", for example "leftMent/clothes" or "downMent/btnOn".
        Panel.Find("backdrop/" + path).GetComponent<Button>().onClick.Invoke();
    }

    static GameObject Tile(string name)
    {
        // Finds a tile by its row name among the btnPanel's children. A missing name throws
        // instead of returning null.
        return C.view.clothingPanel.btnPanel.Find(name).gameObject;
    }

    static bool Shown(CharacterItem c, string part)
    {
        // Uses activeSelf, so only the mesh's own flag counts and its parents' state is ignored.
        return c.transform.Find(c.name + "/model:" + c.name + "/model:" + (c.name == "nv" ? "SM_nv_famale_" : "SM_nan_male_") + part).gameObject.activeSelf;
    }

    [Fact]
    public void AWomanAndAManAreDressedFromTheWardrobeAndConfirmed()
    {
        ProgramBoot.SignInMember();   // outfits beyond the free ones are for members (the A version)
        // The finally block signs back in as an ordinary user, so later tests in the collection do
        // not run as a member.
        try
        {
            Dress();
        }
        finally
        {
            ProgramBoot.SignIn();
        }
    }

    static void Dress()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        // Default woman: hair 6, cloth 17, pant 17, shoes 1, no jewelry (-1).
        Assert.Equal("{\"Hair\":6,\"Cloth\":17,\"Pant\":17,\"Shoes\":1,\"Jewelry\":-1}", woman.GetClothesJson());
        OpenWardrobe(woman);
        // The clothes category shows its own sub-menu and hides the head sub-menu.
        Click("leftMent/clothes");
        Assert.True(Panel.Find("backdrop/upMent/clothes").gameObject.activeSelf);
        Assert.False(Panel.Find("backdrop/upMent/head").gameObject.activeSelf);
        Assert.False(Tile("nv_shirt3").transform.Find("UILock").gameObject.activeSelf);
        // As a member, shirt3 is open; choosing it and confirming closes the panel, sets Cloth to
        // 2 and shows sleeve/shirt3.
        Tile("nv_shirt3").GetComponent<Button>().onClick.Invoke();
        Click("downMent/btnOn");
        Assert.False(Panel.gameObject.activeSelf);
        Assert.Equal(2, woman.GetComponent<BaseClothes>().GetValue(ClothesType.Cloth));
        Assert.True(woman.transform.Find("sleeve/shirt3").gameObject.activeSelf);

        CharacterItem man = Character(MenType.Men, EnumController.CharacterType.Man);
        // Default man. Choosing nan_pants4 and confirming changes only Pant, from 15 to 3.
        Assert.Equal("{\"Hair\":7,\"Cloth\":5,\"Pant\":15,\"Shoes\":0,\"Jewelry\":-1}", man.GetClothesJson());
        OpenWardrobe(man);
        Click("leftMent/pants");
        Tile("nan_pants4").GetComponent<Button>().onClick.Invoke();
        Click("downMent/btnOn");
        Assert.Equal("{\"Hair\":7,\"Cloth\":5,\"Pant\":3,\"Shoes\":0,\"Jewelry\":-1}", man.GetClothesJson());
    }

    [Fact]
    public void ACancelledOutfitGoesBackToTheOneTheWardrobeOpenedWith()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        OpenWardrobe(woman);
        // A tile click changes the outfit at once (hair becomes 1) before any confirm; cancel
        // restores the opening 6 and hides hair2.
        Tile("nv_hair2").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, woman.GetComponent<BaseClothes>().GetValue(ClothesType.Hair));
        Click("downMent/btnCancel");
        Assert.Equal(6, woman.GetComponent<BaseClothes>().GetValue(ClothesType.Hair));
        Assert.False(woman.transform.Find("hairStyle/hair2").gameObject.activeSelf);
    }

    [Fact]
    public void ALockedOutfitIsLockedAndANonVipConfirmPutsTheOpeningOutfitBack()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        OpenWardrobe(woman);
        Click("leftMent/clothes");
        GameObject tile = Tile("nv_shirt5");
        // Under the default, non-member sign-in, shirt5 is shown locked.
        Assert.True(tile.transform.Find("UILock").gameObject.activeSelf);
        // the default outfits' tops are free: open, and first
        Transform[] tops = C.view.clothingPanel.btnPanel.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { "nv_shirt11", "nv_shirt18" }, tops.Where(t => !t.Find("UILock").gameObject.activeSelf).Select(t => t.name));
        Assert.Equal(new[] { "nv_shirt11", "nv_shirt18" }, tops.Take(2).Select(t => t.name));
        // the step behind the lock is the tile's click: a non-VIP's confirm of a non-default outfit goes to the VIP offer
        tile.GetComponent<Button>().onClick.Invoke();
        // Confirming the locked choice leaves Cloth at the opening 17.
        Click("downMent/btnOn");
        Assert.Equal(17, woman.GetComponent<BaseClothes>().GetValue(ClothesType.Cloth));
    }

    [Fact]
    public void ClothesHideTheBodyTheyCoverAndShowItAgainWhenTakenOff()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        // default: long trousers (longpants/pants18) cover the legs and feet, the top covers the body
        Assert.False(Shown(woman, "tuibu"));
        Assert.False(Shown(woman, "qugan01"));
        OpenWardrobe(woman);
        // The skirt nv_pants1 replaces the long trousers: the legs show while qugan004 stays
        // covered.
        Tile("nv_pants1").GetComponent<Button>().onClick.Invoke();
        Assert.True(woman.transform.Find("pants/skirt1").gameObject.activeSelf);
        Assert.False(woman.transform.Find("longpants/pants18").gameObject.activeSelf);
        Assert.True(Shown(woman, "tuibu"));
        Assert.False(Shown(woman, "qugan004"));
        // Cancel puts the trousers back, which hides the legs again.
        Click("downMent/btnCancel");
        Assert.False(Shown(woman, "tuibu"));
    }

    // The right panel's parts come from AssetTests' builder (its action and face lists); the action tile prefab
    // "Prefabs/Img_Content" gets the Text and UILock its fill code looks up. The character is selected as its drop
    // into the scene (ItemDragEvent) would select it.
    static Transform ActionTiles(CharacterItem character, string toolButton, bool face = false)
    {
        AssetTests.Build();
        // The action tile prefab is registered only once; later calls find it already loadable.
        if (Resources.Load<GameObject>("Prefabs/Img_Content") == null)
        {
            Transform tile = Prefab("Prefabs/Img_Content", typeof(RectTransform), typeof(Image), typeof(Button));
            Ui(tile, "Text", typeof(Text));
            Ui(tile, "UILock", typeof(Image), typeof(Button));
        }
        // Selects the character the same way its drop into the scene would.
        C.allItemControl.CharacterType = character;
        // The face button sits directly under Img_CharacterBG and the action buttons under
        // Btn_Action/Content, for example ".../Btn_Action/Content/Btn_Walk".
        C.view.toolBarPanel.transform.Find("Btn_Character/Img_CharacterBG/" + (face ? "" : "Btn_Action/Content/") + toolButton).GetComponent<Button>().onClick.Invoke();
        Transform content = (face ? C.view.rightPanelCanvas.faceItem : C.view.rightPanelCanvas.actionItem).transform.Find("Background/Scroll View_Action/Viewport/Content");
        // Tiles are filled after the click, so this waits until at least one tile is active.
        ProgramBoot.RunUntil(() => content.Cast<Transform>().Any(t => t.gameObject.activeSelf));
        return content;
    }

    [Fact]
    public void AnActionPresetFromTheToolbarIsAppliedToTheSelectedCharacter()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        Transform content = ActionTiles(woman, "Btn_Walk");
        // The woman's walk preset lists a single tile.
        Assert.Equal(new[] { "散步" }, AssetTests.Shown(content));
        // a non-VIP's preset is locked (the trial check refuses): the step behind the lock is the tile's click
        content.Find("101").GetComponent<Button>().onClick.Invoke();
        // Tile 101 gives the woman status 201, not the tile's own number; tile 102 below gives the
        // man 102.
        Assert.Equal(201, woman.status);
    }

    [Fact]
    public void EachCharacterTypeTakesItsOwnActionSet()
    {
        CharacterItem man = Character(MenType.Men, EnumController.CharacterType.Man);
        Transform content = ActionTiles(man, "Btn_Run");
        Assert.Equal(new[] { "慢跑" }, AssetTests.Shown(content));
        content.Find("102").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(102, man.status);
        CharacterItem boy = Character(MenType.Men, EnumController.CharacterType.Boy);
        // A boy gets his own walk tile, titled differently from the woman's.
        Assert.Equal(new[] { "少年散步" }, AssetTests.Shown(ActionTiles(boy, "Btn_Walk")));
    }

    [Fact]
    public void AFacePresetFromTheToolbarGivesAWomanTheFemaleFace()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        Transform content = ActionTiles(woman, "Btn_Face", true);
        Assert.Equal(new[] { "微笑" }, AssetTests.Shown(content));
        content.Find("11").GetComponent<Button>().onClick.Invoke();
        // Face tile 11 gives the woman face 21.
        Assert.Equal(21, woman.face);
    }

    // The pose panel (a scene part) gets the joint buttons with their highlight, the hand frames' reset buttons and
    // sliders, TouchImage and the switch holder's Dropdown that its Awake looks up; the right panel holds it.
    // Paste takes the character's prefab from "Prefabs/Item/nv" (an unposed woman); the copy hides the right-click
    // menu, which the main canvas's RightClickPanelCtrl names.
    static Transform Poser(CharacterItem character)
    {
        Transform p = C.view.customActionsPanel.transform;
        // Sixteen joint buttons, reset included. Each has a highlight Image child, and its Button
        // sits on the parent.
        foreach (string b in new[] { "head", "waist", "waist1", "shoulderL", "shoulderR", "elbowL", "elbowR", "handL", "handR", "legL", "legR", "kneeL", "kneeR", "footL", "footR", "reset" })
            Ui(p, "IK/personImage/" + b + "Button/Image", typeof(Image)).parent.gameObject.AddComponent<Button>();
        Ui(p, "IK/TouchCtrl/Image");
        Ui(p, "TouchImage", typeof(Button));
        Ui(p, "UILock", typeof(Button));
        Ui(p, "SwitchHodler/Dropdown", typeof(Button));
        // Each hand frame gets a reset button and seven sliders.
        foreach (string hand in new[] { "IK/handL/", "IK/handR/" })
        {
            Ui(p, hand + "resetButton", typeof(Button));
            foreach (string s in new[] { "SliderR", "SliderZ", "SliderL1", "SliderL2", "SliderL3", "SliderL4", "SliderL5" })
                Ui(p, hand + s, typeof(Slider));
        }
        AssetTests.Build();
        // A null TouchButton means the panel has not been wired yet. Awake and then Start are
        // invoked by reflection, in the order the engine uses.
        if (C.view.customActionsPanel.TouchButton == null)
            foreach (string m in new[] { "Awake", "Start" })
                typeof(CustomActionsPanel).GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(C.view.customActionsPanel, null);
        // Set only when no menu has been assigned yet.
        if (RightClickPanelCtrl.mRightClickPanel == null)
            RightClickPanelCtrl.mRightClickPanel = C.view.transform.Find("mainCanvas/RightClickActionPanel").gameObject;
        // The character gets the ItemStatesControl that a placed item carries.
        character.gameObject.AddComponent<MVCS.ItemStatesControl>();
        C.allItemControl.SelectItemGo = character.gameObject;
        C.view.toolBarPanel.transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterCustom").GetComponent<Button>().onClick.Invoke();
        // One frame so the custom-action mode opened by the toolbar click takes effect.
        EngineLoop.Step();
        return p;
    }

    static bool Alike(Transform a, Transform b)
    {
        // q and -q are the same rotation, so the dot product is taken as an absolute value. Since
        // the dot is cos(θ/2), a value above 0.9999 means the two rotations differ by less than
        // about 1.6°.
        return Mathf.Abs(Quaternion.Dot(a.rotation, b.rotation)) > 0.9999f;
    }

    [Fact]
    public void APoseIsCopiedWithItsCharacterToAnotherAndAHandResetPutsTheFingersBack()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        // A second, unposed woman is made and registered; building it also waits for her default
        // outfit.
        Resources.Register("Prefabs/Item/nv", Character(MenType.Women, EnumController.CharacterType.Woman).gameObject);
        Transform p = Poser(woman);
        IKSolverFullBodyControl ik = woman.GetComponent<IKSolverFullBodyControl>();
        Assert.Equal(EnumController.OperatingType.CustomAction, PublicAttribute.mOperatingType);
        p.Find("IK/personImage/elbowLButton").GetComponent<Button>().onClick.Invoke();
        // The elbowL button picks ikNodeList[4] as the selected joint.
        Assert.Same(ik.ikNodeList[4], ik.selectObj);
        ik.selectObj.localEulerAngles = new Vector3(0, 0, 60);   // the gizmo's drag turns the picked joint
        p.Find("IK/handL/SliderL2").GetComponent<Slider>().value = 0.5f;
        // SliderL2 at 0.5 turns fingerL[0] to z 315, which is -45°.
        Assert.Equal(315, ik.fingerL[0].localEulerAngles.z, 1);
        p.Find("IK/handL/SliderR").GetComponent<Slider>().value = 1;
        // SliderR at 1 turns fingerL[2] to y 352, which is -8°.
        Assert.Equal(352, ik.fingerL[2].localEulerAngles.y, 1);
        Assert.Equal(20, ik.fingerL[2].localEulerAngles.x, 1);   // its own bend kept, not the finger before it

        Transform tools = C.view.toolBarPanel.transform.Find("Btn_Editor/Img_EditorBG");
        tools.Find("Btn_Copy").GetComponent<Button>().onClick.Invoke();
        tools.Find("Btn_Paste").GetComponent<Button>().onClick.Invoke();
        // The pasted copy is the last IK control found in the pool.
        IKSolverFullBodyControl copy = C.mode.m_ObjectPool.GetComponentsInChildren<IKSolverFullBodyControl>().Last();
        Assert.NotSame(ik, copy);
        // The copy takes the pose over engine frames, so this waits until its elbow matches.
        ProgramBoot.RunUntil(() => Alike(copy.ikNodeList[4], ik.ikNodeList[4]));
        // The copy's finger matches the original's bent finger and is not merely lined up with its
        // own hand.
        Assert.True(Alike(copy.fingerL[0], ik.fingerL[0]) && !Alike(copy.fingerL[0], copy.leftHand));

        p.Find("IK/handL/resetButton").GetComponent<Button>().onClick.Invoke();
        // Reset zeroes the slider-driven turn, keeps each finger's rest bend and puts the spread
        // slider back to 0.
        Assert.Equal(0, ik.fingerL[0].localEulerAngles.z, 1);
        Assert.Equal(20, ik.fingerL[2].localEulerAngles.x, 1);
        Assert.Equal(0f, p.Find("IK/handL/SliderR").GetComponent<Slider>().value);
    }
}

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
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static Transform Panel { get { return C.view.clothingPanel.transform; } }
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
        foreach (string n in new[] { "suit", "head", "clothes", "hand", "pants", "foot" })
            Ui(b, "leftMent/" + n + "/Image", typeof(Image)).parent.gameObject.AddComponent<Button>();
        foreach (string n in new[] { "btnOn", "btnCancel", "btnCollect" })
            Ui(b, "downMent/" + n, typeof(Button));
        foreach (string n in new[] { "head/btnHairStyle", "head/btnCap", "head/btnMakeup", "head/btnGlasses", "clothes/btnShortSleeve",
            "clothes/btnLongSleeve", "clothes/btnCoat", "clothes/btnElseClothes", "pants/btnShorts", "pants/btnPants", "pants/btnLongDress",
            "pants/btnElsePants", "hand/btnGlove", "hand/btnOrnament", "hand/btnStageProperty", "hand/btnheadOther", "foot/btnFlats",
            "foot/btnHighShoes", "foot/btnSocks", "foot/btnfootOther" })
            Ui(b, "upMent/" + n + "/Image", typeof(Image)).parent.gameObject.AddComponent<Button>();
        GameObject tile = new GameObject("Btn_Clothing", typeof(RectTransform), typeof(Image), typeof(Button));
        tile.SetActive(false);
        Ui(tile.transform, "Text", typeof(Text));
        Ui(tile.transform, "Image", typeof(Image));
        Ui(tile.transform, "UILock", typeof(Button));
        tile.SetActive(true);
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
        string name = men == MenType.Women ? "nv" : "nan";
        string body = men == MenType.Women ? "SM_nv_famale_" : "SM_nan_male_";
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.tag = "Charactor";
        foreach (string part in new[] { "qugan01", "qugan02", "qugan03", "qugan004", "tuibu", "jiao01", "jiao02", "shoubi" })
            Ui(go.transform, name + "/model:" + name + "/model:" + body + part);
        var slots = new Dictionary<string, Type> { { "hairStyle", typeof(HairNode) }, { "sleeve", typeof(SleeveNode) }, { "longSleeve", typeof(LongSleeveNode) },
            { "pants", typeof(PantsNode) }, { "longpants", typeof(LongPantNode) }, { "shoe", typeof(ShoesNode) }, { "longshoe", typeof(LongShoesNode) },
            { "trousers", typeof(Trousers) }, { "waistcoat", typeof(WaistCoat) }, { "xizhuang", typeof(xizhuang) }, { "underclothes", typeof(UnderClotherNode) },
            { "underpants", typeof(UnderPantsNode) } };
        foreach (var slot in slots)
            Ui(go.transform, slot.Key, slot.Value);
        C.mode.SelectOrderClothingTableData((int)men, rows =>
        {
            foreach (DB_ClothingTable row in rows.Where(r => r.isSuit == 0))
            {
                Transform g = Ui(go.transform, row.clothingName, typeof(ClothesMessage));
                g.GetComponent<ClothesMessage>().mClothesType = (ClothesType)(row.suitBingType - 1);
                g.GetComponent<ClothesMessage>().mClothesName = row.ClothName;
                g.gameObject.SetActive(false);
            }
        });
        go.AddComponent<Animator>();
        (men == MenType.Women ? (BaseClothes)go.AddComponent<WonmanClothes>() : go.AddComponent<MenClothes>()).menType = men;
        go.AddComponent<CharacterItem>().mCharacterType = type;
        go.AddComponent<IKSolverFullBodyControl>();
        go.AddComponent<MouseDragItem>().Listener = new UnityEvent();
        go.SetActive(true);
        ProgramBoot.RunUntil(() => go.GetComponent<BaseClothes>().currentCloth != null);
        return go.GetComponent<CharacterItem>();
    }

    static void OpenWardrobe(CharacterItem character)
    {
        Build();
        C.allItemControl.SelectItemGo = character.gameObject;
        C.view.toolBarPanel.transform.Find("Btn_Character/Img_CharacterBG/Btn_CharacterHome").GetComponent<Button>().onClick.Invoke();
        ProgramBoot.RunUntil(() => Panel.gameObject.activeInHierarchy && C.view.clothingPanel.btnPanel != null && C.view.clothingPanel.btnPanel.childCount > 0);
        EngineLoop.Step();
    }

    static void Click(string path)
    {
        Panel.Find("backdrop/" + path).GetComponent<Button>().onClick.Invoke();
    }

    static GameObject Tile(string name)
    {
        return C.view.clothingPanel.btnPanel.Find(name).gameObject;
    }

    static bool Shown(CharacterItem c, string part)
    {
        return c.transform.Find(c.name + "/model:" + c.name + "/model:" + (c.name == "nv" ? "SM_nv_famale_" : "SM_nan_male_") + part).gameObject.activeSelf;
    }

    [Fact]
    public void AWomanAndAManAreDressedFromTheWardrobeAndConfirmed()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        Assert.Equal("{\"Hair\":6,\"Cloth\":17,\"Pant\":17,\"Shoes\":1,\"Jewelry\":-1}", woman.GetClothesJson());
        OpenWardrobe(woman);
        Click("leftMent/clothes");
        Assert.True(Panel.Find("backdrop/upMent/clothes").gameObject.activeSelf);
        Assert.False(Panel.Find("backdrop/upMent/head").gameObject.activeSelf);
        // a non-VIP's tiles are locked (the trial check refuses): the step behind the lock is the tile's click
        Tile("nv_shirt3").GetComponent<Button>().onClick.Invoke();
        Click("downMent/btnOn");
        Assert.False(Panel.gameObject.activeSelf);
        Assert.Equal(2, woman.GetComponent<BaseClothes>().GetValue(ClothesType.Cloth));
        Assert.True(woman.transform.Find("sleeve/shirt3").gameObject.activeSelf);

        CharacterItem man = Character(MenType.Men, EnumController.CharacterType.Man);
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
        GameObject tile = Tile("nv_shirt5");
        Assert.True(tile.transform.Find("UILock").gameObject.activeSelf);
        Assert.False(tile.GetComponent<Button>().interactable);
        // the release build (isABVersions): a non-VIP confirm of a non-default outfit goes to the VIP offer
        PublicAttribute.isABVersions = true;
        try
        {
            tile.GetComponent<Button>().onClick.Invoke();
            Click("downMent/btnOn");
        }
        finally
        {
            PublicAttribute.isABVersions = false;
        }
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
        Tile("nv_pants1").GetComponent<Button>().onClick.Invoke();
        Assert.True(woman.transform.Find("pants/skirt1").gameObject.activeSelf);
        Assert.False(woman.transform.Find("longpants/pants18").gameObject.activeSelf);
        Assert.True(Shown(woman, "tuibu"));
        Assert.False(Shown(woman, "qugan004"));
        Click("downMent/btnCancel");
        Assert.False(Shown(woman, "tuibu"));
    }

    // The right panel's parts come from AssetTests' builder (its action and face lists); the action tile prefab
    // "Prefabs/Img_Content" gets the Text and UILock its fill code looks up. The character is selected as its drop
    // into the scene (ItemDragEvent) would select it.
    static Transform ActionTiles(CharacterItem character, string toolButton)
    {
        AssetTests.Build();
        if (Resources.Load<GameObject>("Prefabs/Img_Content") == null)
        {
            GameObject tile = new GameObject("Img_Content", typeof(RectTransform), typeof(Image), typeof(Button));
            Ui(tile.transform, "Text", typeof(Text));
            Ui(tile.transform, "UILock", typeof(Image), typeof(Button));
            Resources.Register("Prefabs/Img_Content", tile);
        }
        C.allItemControl.CharacterType = character;
        C.view.toolBarPanel.transform.Find("Btn_Character/Img_CharacterBG/Btn_Action/Content/" + toolButton).GetComponent<Button>().onClick.Invoke();
        Transform content = C.view.rightPanelCanvas.actionItem.transform.Find("Background/Scroll View_Action/Viewport/Content");
        ProgramBoot.RunUntil(() => content.Cast<Transform>().Any(t => t.gameObject.activeSelf));
        return content;
    }

    static string[] Shown(Transform content)
    {
        return content.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.Find("Text").GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void AnActionPresetFromTheToolbarIsAppliedToTheSelectedCharacter()
    {
        CharacterItem woman = Character(MenType.Women, EnumController.CharacterType.Woman);
        Transform content = ActionTiles(woman, "Btn_Walk");
        Assert.Equal(new[] { "散步" }, Shown(content));
        // a non-VIP's preset is locked (the trial check refuses): the step behind the lock is the tile's click
        content.Find("101").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(201, woman.status);
    }

    [Fact]
    public void EachCharacterTypeTakesItsOwnActionSet()
    {
        CharacterItem man = Character(MenType.Men, EnumController.CharacterType.Man);
        Transform content = ActionTiles(man, "Btn_Run");
        Assert.Equal(new[] { "慢跑" }, Shown(content));
        content.Find("102").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(102, man.status);
        CharacterItem boy = Character(MenType.Men, EnumController.CharacterType.Boy);
        Assert.Equal(new[] { "少年散步" }, Shown(ActionTiles(boy, "Btn_Walk")));
    }

}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("program")]
public class TwoDTests
{
    static bool built;
    static ControllerManager C { get { return ControllerManager.Instance; } }
    static TwoDPicturePanel Panel { get { return C.view.twoDPicturePanel; } }

    // Scenes and prefabs are not written: the picture panel gets the named children and components its
    // Awake/InitViews/OnEnable look up, the left panel its mask, the pool its "Background" item prefab.
    static void Build()
    {
        if (built)
            return;
        built = true;
        Transform v = C.view.transform;
        typeof(LeftPanel).GetField("panel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(C.view.leftPanel, Ui(v, "mainCanvas/LeftPanel/Panel").gameObject);
        Transform p = Panel.transform;
        Ui(p, "BG/Scroll View_Asset/FuncPanel/Btn_Delete", typeof(Button));
        Ui(p, "BG/Scroll View_Asset/FuncPanel", typeof(PictureListFuncPanel));
        Ui(p, "BG/Scroll View_Asset/Viewport/Content/Btn_PictureItem", typeof(Image), typeof(Button), typeof(PictureItem));
        foreach (string b in new[] { "BG/Btn_Up", "BG/Btn_Down", "BG/Btn_Refresh", "BG/Btn_Sure", "BG/Btn_Cancel", "Btn_Import", "Btn_EditPic" })
            Ui(p, b, typeof(Button));
        Ui(p, "BG/Slider", typeof(Slider));
        Ui(p, "Dropdown", typeof(Dropdown));
        foreach (string h in new[] { "BG/Holder/BoxHolder", "BG/Holder/VerticalBoxHolder" })
        {
            Ui(p, h + "/LimitHolder/LeftTopPoint");
            Ui(p, h + "/LimitHolder/RightBottomPoint");
            Ui(p, h, typeof(Image));
            Ui(p, h + "/Img_Background_0", typeof(Image), typeof(PictureDrag2Size)).GetComponent<PictureDrag2Size>().limitHolderTrans = p.Find(h + "/LimitHolder") as RectTransform;
            Ui(p, h + "/Img_Background_1", typeof(Image));
            Ui(p, h + "/Img_Picture", typeof(Image));
        }
        Ui(p, "BG/Holder/BoxHolder/Img_Picture/RightTop").localPosition = new Vector3(160, 90, 0);
        Ui(p, "BG/Holder/BoxHolder/Img_Picture/LeftBottom");
        Panel.Img1 = Panel.Img2 = Panel.Img3 = Panel.Img4 = Ui(p, "Corner", typeof(Image)).GetComponent<Image>();
        Panel.line1 = Panel.line2 = Panel.line3 = Panel.line4 = Ui(p, "Line", typeof(Image)).gameObject;
        // the brush panel sits in the left panel, which this test does not start: its toggle (off) only
        C.view.twoDBrushPanel.StartbrushToggle = Ui(v, "mainCanvas/LeftPanel/LeftToolTwoPanel/Controller/OpenBrush/IsErasure", typeof(Toggle)).GetComponent<Toggle>();
        C.objectPool.mParent.ToString();   // the pool root that a project's scene holds

        GameObject prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        Transform bg = new GameObject("Background", typeof(SpriteRenderer), typeof(BGObject)).transform;
        bg.SetParent(prefabs.transform, false);
        new GameObject("ForwardBackGround", typeof(SpriteRenderer)).transform.SetParent(bg, false);
        Resources.Register("Prefabs/Item/Background", bg.gameObject);
    }

    static Transform Ui(Transform root, string path, params Type[] components)
    {
        Transform node = root;
        foreach (string name in path.Split('/'))
        {
            Transform child = node.Find(name);
            if (child == null)
            {
                child = new GameObject(name, typeof(RectTransform)).transform;
                child.SetParent(node, false);
            }
            node = child;
        }
        foreach (Type t in components)
            node.gameObject.AddComponent(t);
        return node;
    }

    static string Png(Color color)
    {
        Texture2D t = new Texture2D(32, 18);
        t.SetPixels(Enumerable.Repeat(color, 32 * 18).ToArray());
        string path = Path.Combine(ProgramBoot.DataRoot, "pic-" + Guid.NewGuid().ToString("N") + ".png");
        File.WriteAllBytes(path, t.EncodeToPNG());
        return path;
    }

    static Button PanelButton(string path)
    {
        return Panel.transform.Find(path).GetComponent<Button>();
    }

    static PictureItem[] Items()
    {
        return Panel.transform.Find("BG/Scroll View_Asset/Viewport/Content").Cast<Transform>()
            .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<PictureItem>()).ToArray();
    }

    static System.Collections.Generic.List<DB_UserDataPicture> Rows()
    {
        var rows = new System.Collections.Generic.List<DB_UserDataPicture>();
        C.sqliteHelper.SelectFullPictureData(rows);
        return rows;
    }

    static PictureItem Import(string path)
    {
        int count = Items().Length;
        SFB.StandaloneFileBrowser.NextAnswer = new[] { path };
        PanelButton("Btn_Import").onClick.Invoke();
        ProgramBoot.RunUntil(() => Items().Length == count + 1);
        PictureItem item = Items().First(i => i.GetSourcePath() == path);
        // the item then loads its own sprite from the stored record (named after the file)
        ProgramBoot.RunUntil(() => item.GetComponent<Image>().sprite.name == Path.GetFileNameWithoutExtension(path));
        return item;
    }

    // The main canvas is shown as a login shows it.
    static void OpenPicturePanel()
    {
        Build();
        C.view.transform.Find("mainCanvas").gameObject.SetActive(true);
        PublicAttribute.changeScope = false;
        C.twoDUIControl.ShowImportPanel();   // TwoDUIPanel's Btn_Import
        EngineLoop.Run(2);
    }

    [Fact]
    public void ImportedPictureIsListedStoredAndBecomesTheBackground()
    {
        OpenPicturePanel();
        string path = Png(Color.red);
        PictureItem item = Import(path);
        DB_UserDataPicture row = Rows().Single(r => r.source_path == path);
        Assert.NotNull(Panel.img_Background_0.sprite);

        PanelButton("BG/Btn_Sure").onClick.Invoke();
        ProgramBoot.RunUntil(() => !Panel.gameObject.activeSelf);
        row = Rows().Single(r => r.source_path == path);
        Assert.StartsWith("source_2d_path_", row.shot_path);
        Assert.True(File.Exists(Constant.CATCHPATH_CAPTURE + row.shot_path));
        Transform bg = C.objectPool.mParent.Cast<Transform>().Single(t => t.name == "Background" && t.gameObject.activeSelf);
        Assert.Equal(row.shot_path, bg.GetComponent<BGObject>().getAbsolutePath());
        Assert.NotNull(bg.GetComponent<SpriteRenderer>().sprite);
    }

    static void Reopen()
    {
        PanelButton("BG/Btn_Cancel").onClick.Invoke();
        EngineLoop.Run(2);
        OpenPicturePanel();
        ProgramBoot.RunUntil(() => Items().All(i => i.GetComponent<Image>().sprite != null));
    }

    static int Place(string path)
    {
        return Array.FindIndex(Items(), i => i.GetSourcePath() == path);
    }

    [Fact]
    public void PickedPictureComesFirstDeleteClearsItAndSureWithoutPictureKeepsTheBackground()
    {
        OpenPicturePanel();
        string a = Png(Color.green), b = Png(Color.black);
        Import(a);
        Import(b);
        Reopen();
        Assert.True(Place(b) < Place(a));
        Items()[Place(a)].GetComponent<Button>().onClick.Invoke();
        Assert.Same(Items()[Place(a)].GetComponent<Image>().sprite, Panel.img_Background_0.sprite);
        Reopen();
        Assert.True(Place(a) < Place(b));

        PictureItem item = Items()[Place(a)];
        item.publicOnClick();
        item.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null) { button = UnityEngine.EventSystems.PointerEventData.InputButton.Right });
        EngineLoop.Step();
        Panel.transform.Find("BG/Scroll View_Asset/FuncPanel/Btn_Delete").GetComponent<Button>().onClick.Invoke();
        EngineLoop.Run(2);
        Assert.DoesNotContain(Rows(), r => r.source_path == a);
        Assert.Equal(-1, Place(a));
        Assert.Null(Panel.img_Background_0.sprite);

        int backgrounds = C.objectPool.mParent.Cast<Transform>().Count(t => t.name == "Background" && t.gameObject.activeSelf);
        PanelButton("BG/Btn_Sure").onClick.Invoke();
        EngineLoop.Run(3);
        Assert.True(Panel.gameObject.activeSelf);
        Assert.Equal(backgrounds, C.objectPool.mParent.Cast<Transform>().Count(t => t.name == "Background" && t.gameObject.activeSelf));
        PanelButton("BG/Btn_Cancel").onClick.Invoke();
    }
}

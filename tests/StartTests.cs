/*
 * Checks the state the shared boot leaves the program in: online use with the boot's user signed
 * in, the start flags, version and server host, the user database file, and that ControllerManager
 * hands out every controller the same way through each singleton path. A second check boots a new
 * program in its own AppDomain and data folder, signs in there and reports which windows are
 * showing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using MVCS;
using Xunit;

[Collection("program")]
public class StartTests
{
    [Fact]
    public void StartSetsFlagsVersionServerDatabaseAndEveryController()
    {
        // The online start: the boot's user registered and signed in through the login window.
        Assert.Equal(EnumController.UseType.Online, PublicAttribute.useType);
        Assert.Equal(ProgramBoot.Phone, Constant.USER_BEAN.userData.Phone);
        Assert.True(PublicAttribute.isABVersions);
        Assert.Equal(EnumController.IntranetOutsideScreen.Outside, PublicAttribute.screen);
        Assert.True(PublicAttribute.isLog);
        Assert.False(PublicAttribute.isShotAES);
        Assert.Equal("1.0.0", PublicAttribute.userVersion);
        Assert.Equal(ProgramBoot.Server.BaseUrl, InterfaceConstant.HOST);
        Assert.True(File.Exists(Constant.CATCHPATH_DB + Constant.UserDatabaseName));

        ControllerManager controller = ControllerManager.Instance;
        Assert.NotNull(controller);
        Assert.Same(controller, Singleton<ControllerManager>.Instance);
        Assert.Same(controller, MVCS.Singleton<ControllerManager>.Instance);
        // DeclaredOnly limits the walk to ControllerManager's own public instance properties.
        foreach (PropertyInfo property in typeof(ControllerManager).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Indexers would need arguments for GetValue, and the NowSelect properties are left
            // out of the null check.
            if (property.GetIndexParameters().Length > 0 || property.Name.StartsWith("NowSelect"))
            {
                continue;
            }
            object value = property.GetValue(controller);
            Assert.True(value != null, property.Name + " is not handed out");
            // Reading each property through the generic singleton must give the very same object.
            Assert.Same(value, property.GetValue(Singleton<ControllerManager>.Instance));
        }
    }

    // The first screen after a new start and sign-in shows the main window and no window that the code shows on demand.
    [Fact]
    public void FirstScreenShowsNoWindowBeforeItIsAskedFor()
    {
        // FirstScreen runs in a new AppDomain on its own data root, so its database and sign-in
        // stay apart from the shared ones. Only mainCanvas may be reported as active.
        AppDomain start = ProgramBoot.Start(ProgramBoot.DataRoot + "-first", FirstScreen);
        Assert.Equal("mainCanvas", start.GetData("shown"));
    }

    static void FirstScreen()
    {
        Program.Boot();
        UnityEngine.EngineLoop.Run(3);
        // Signs in with the phone stored under "phone" in this domain's data.
        ProgramBoot.LogIn((string)AppDomain.CurrentDomain.GetData("phone"), ProgramBoot.Password);
        UnityEngine.EngineLoop.Run(3);
        UnityEngine.Transform view = ControllerManager.Instance.view.transform;
        string[] windows = { "mainCanvas", "exceptionCanvas/exceptionWindo", "hintCanvas/ErrorWindo", "hintCanvas/LoadPanel", "hintCanvas/LoadLinePanel",
            "hintCanvas/downloadPanel", "hintCanvas/filterTipPanel", "hintCanvas/filterChargeTipPanel", "hintCanvas/CollectPanel", "hintCanvas/NoticePanel",
            "hintCanvas/NoticePanelTwo", "hintCanvas/ToastPanel", "hintCanvas/service", "hintCanvas/suggestPanel", "mainCanvas/LogShowPanel",
            "mainCanvas/ToolBar/CustomMaskPanel", "mainCanvas/ToolBar/Img_BG_Camera", "mainCanvas/imgMarquee" };
        // Joins, with spaces, the names of the listed windows and every hintPanel child that are
        // active. The result goes back to the caller through the domain data.
        AppDomain.CurrentDomain.SetData("shown", string.Join(" ", windows.Concat(view.Find("hintCanvas/hintPanel").Cast<UnityEngine.Transform>().Select(w => "hintCanvas/hintPanel/" + w.name))
            .Where(w => view.Find(w).gameObject.activeSelf)));
    }
}

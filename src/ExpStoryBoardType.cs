/*
 * Export-style picker: each child toggle selects a storyboard, multi-shot or single-shot export,
 * stores it in PublicAttribute.mExportStyle and shows the matching preview image. The base class
 * calls Init, which fills mPreImgList in the order start, storyboard, multi, single so that
 * ShowPicture can address them by index, and then wires every toggle to OnToggleClick. Enabling
 * the panel selects the first toggle, and disabling it clears all toggles and resets the style to
 * StoryBoard. When isABVersions is set and IsDredgeVip is not, the two shot styles are refused and
 * fall back to StoryBoard.
 */
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class ExpStoryBoardType : ToggleGroups
{
    private Image mPreImg;
    private Image mPicture;
    private Text mRangeText;
    private Button mExportBtn;

    private GameObject mPreStartImg;
    private GameObject mPreStoryImg;
    private GameObject mPreMuchStoryImg;
    private GameObject mPreSingleStoryImg;
    private List<GameObject> mPreImgList = new List<GameObject>();


    private Transform mStoryExportPanel;
    private ControllerManager controller;
    void Update()
    {
    }

    void OnEnable()
    {
        // Turning on the first toggle fires OnToggleClick only if its value actually changes; the
        // explicit ShowPicture call below covers the case where it was already on.
        toggles[0].isOn = true;
        ShowPicture("StoryBoardBtn");
    }
    void OnDisable()
    {
        // Every toggle is cleared, which the base listener ignores because it only reacts to true,
        // so the next OnEnable starts from an unselected state.
        for (int i = 0; i < toggles.Length; i++)
        {
            toggles[i].isOn = false;
        }
        PublicAttribute.mExportStyle = EnumController.ExportStyle.StoryBoard;
    }

    protected override void Init()
    {
        controller = ControllerManager.Instance;
        // The export panel is the grandparent of this toggle group; the export button and all four
        // preview images are looked up relative to it.
        mStoryExportPanel = transform.parent.parent;
        mExportBtn = transform.parent.parent.Find("PreAndExport/ExportBtn").GetComponent<Button>();

        mPreStartImg = mStoryExportPanel.Find("PreAndExport/ShowPrePicturePanel/PreStartImg").gameObject;
        mPreStoryImg = mStoryExportPanel.Find("PreAndExport/ShowPrePicturePanel/PreStoryBoard").gameObject;
        mPreMuchStoryImg = mStoryExportPanel.Find("PreAndExport/ShowPrePicturePanel/PreMuchBoard").gameObject;
        mPreSingleStoryImg = mStoryExportPanel.Find("PreAndExport/ShowPrePicturePanel/PreSingleBoard").gameObject;

        // Insertion order fixes the indexes ShowPicture uses: 0 start, 1 storyboard, 2 multi-shot,
        // 3 single-shot.
        mPreImgList.Add(mPreStartImg);
        mPreImgList.Add(mPreStoryImg);
        mPreImgList.Add(mPreMuchStoryImg);
        mPreImgList.Add(mPreSingleStoryImg);
    }

    //保存单镜头、多镜头图标按钮开关方法
    protected override void OnToggleClick(Toggle toggle)
    {
        switch (toggle.name)
        {
            case "StoryBoardBtn":
                PublicAttribute.mExportStyle = EnumController.ExportStyle.StoryBoard;
                ShowPicture("StoryBoardBtn");
                break;
            case "MuchShotBtn":
                if (PublicAttribute.isABVersions)
                {
                    if (PublicAttribute.IsDredgeVip)
                    {
                        PublicAttribute.mExportStyle = EnumController.ExportStyle.MuchShot;
                        ShowPicture("MuchShotBtn");
                    }
                    else
                    {
                        // A refused choice resets the style, re-selects the first toggle (whose
                        // own handler may then run) and passes a label for the feature to
                        // DredgeUpdateVip.
                        PublicAttribute.mExportStyle = EnumController.ExportStyle.StoryBoard;
                        toggles[0].isOn = true;
                        controller.personalCenter.DredgeUpdateVip("导出镜头序列");
                    }
                }
                else
                {
                    PublicAttribute.mExportStyle = EnumController.ExportStyle.MuchShot;
                    ShowPicture("MuchShotBtn");
                }
                break;
            case "SingleShotBtn":
                if (PublicAttribute.isABVersions)
                {
                    if (PublicAttribute.IsDredgeVip)
                    {
                        PublicAttribute.mExportStyle = EnumController.ExportStyle.SingleShot;

                        ShowPicture("SingleShotBtn");
                    }
                    else
                    {
                        PublicAttribute.mExportStyle = EnumController.ExportStyle.StoryBoard;
                        toggles[0].isOn = true;
                        controller.personalCenter.DredgeUpdateVip("导出独立分镜");
                    }
                }
                else
                {
                    PublicAttribute.mExportStyle = EnumController.ExportStyle.SingleShot;

                    ShowPicture("SingleShotBtn");
                }
                break;
        }
    }

    /// <summary>
    /// Hides all four previews, then shows the one whose index matches ShotType; an unknown name
    /// leaves all of them hidden.
    /// </summary>
    private void ShowPicture(string ShotType)
    {
        for (int i = 0; i < mPreImgList.Count; i++)
        {
            mPreImgList[i].SetActive(false);
        }

        switch(ShotType)
        {
            case "PreStartImg":
                mPreImgList[0].SetActive(true);
                break;
            case "StoryBoardBtn":
                mPreImgList[1].SetActive(true);
                break;
            case "MuchShotBtn":
                mPreImgList[2].SetActive(true);
                break;
            case "SingleShotBtn":
                mPreImgList[3].SetActive(true);
                break;
            default:
                break;
        }
    }

    public static bool isSeleceExpStoryBoardType = false;
}

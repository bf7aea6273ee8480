/*
 * Maps an image-format toggle group onto the shared PublicAttribute.mExportPicturetype, choosing
 * JPG or PNG by the clicked toggle's name. Disabling clears all toggles and resets the format to
 * JPG, and enabling turns the first toggle on again.
 */
#define USE_DOTWEEN_PRO
#define GENERATE_CODE_MODE
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;



public class ExpPictureType : ToggleGroups {

    public static bool isSelectPictureType=false;
    void Update () {

    }

    void OnEnable()
    {
        toggles[0].isOn = true;
    }

    void OnDisable()
    {
        for (int t = 0; t < toggles.Length; t++)
        {
            toggles[t].isOn = false;
        }

        PublicAttribute.mExportPicturetype = EnumController.ExportPictureStyle.JPG;
    }
  

    protected override void OnToggleClick(Toggle toggle)
    {
        switch (toggle.name)
        {
            case "JPG":
                PublicAttribute.mExportPicturetype = EnumController.ExportPictureStyle.JPG;
                break;
            case "PNG":
                PublicAttribute.mExportPicturetype = EnumController.ExportPictureStyle.PNG;
                break;
            // A toggle with any other name leaves the format unchanged.
            default:
                break;
        }
    }

}

/*
 * Turns camera post effects on one at a time. Start maps BluePrint to the Outline component and
 * Aberration to NprEffects, both on the same object. SwitchFilter first disables every mapped
 * effect, then enables the one for the requested type. None, or a type with no entry, leaves all
 * effects off.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class CameraFilterController : MonoSingleton<CameraFilterController> {

        private CameraFilterPack_Antialiasing_FXAA mAntialias;
        private Dictionary<CameraFilterType, MonoBehaviour> mCameraFilterDict = new Dictionary<CameraFilterType, MonoBehaviour>();
        void Start () {
            InitDict();
        }

        private void InitDict() {

            NprEffects npr = GetComponent<NprEffects>();
            RENMEREN.Outline outline = GetComponent<RENMEREN.Outline>();

            // Dictionary.Add throws on a repeated key, so InitDict must run only once per
            // instance.
            mCameraFilterDict.Add(CameraFilterType.BluePrint, outline);
            mCameraFilterDict.Add(CameraFilterType.Aberration, npr);


        }

        public void SwitchFilter(CameraFilterType type)
        {
            SwitchFilter(type, false);
        }

        public void SwitchFilter(CameraFilterType type, bool needAntialias)
        {
            CloseFilter();
            if (type == CameraFilterType.None) {
                return;
            }
            if (mCameraFilterDict.ContainsKey(type)) {

                mCameraFilterDict[type].enabled = true;
            }

        }


        public void CloseFilter()
        {
            foreach (var item in mCameraFilterDict)
            {
                if (item.Value.enabled) {
                    item.Value.enabled = false;
                }
            }
        }



    }
}

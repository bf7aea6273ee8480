/*
 * Zooms a UI element around the mouse with the scroll wheel while the hovered object is tagged
 * "Respawn". Pointer enter and exit write the hovered object's tag into a static field, and Update
 * reads it every frame. While the tag matches, each frame applies any scroll step to the scale,
 * then moves the pivot under the cursor and shifts the position by the same offset.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace MVCS
{
    public class Test : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        ControllerManager controller;
        private float _mapWidth;                                //地图宽度

        private float _mapHight;                                //地图高度

        /// <summary>
        /// Static, so every Test instance shares one value: the last enter or exit on any of them
        /// decides whether all of them react in Update.
        /// </summary>
        static string tags;


        private void Start()
        {
            // The size is read once here at scale 1 and later used only by IsTouchInUi.
            controller = Singleton<ControllerManager>.Instance;
            _mapWidth = GetComponent<RectTransform>().rect.width;
            _mapHight = GetComponent<RectTransform>().rect.height;
            Debug.Log("宽度" + _mapWidth);
            Debug.Log("高度" + _mapHight);
        }
        public void OnPointerEnter(PointerEventData eventData)
        {
            tags = eventData.pointerEnter.tag;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            tags = null;
        }

        void Update()
        {
            //判断字迹图层是否在鼠标位置内
            if (tags == "Respawn")
            {
                //鼠标距离物体的距离
                float maxX = Input.mousePosition.x - transform.position.x;
                float maxY = Input.mousePosition.y - transform.position.y;

                // m and n turn the cursor offset into pivot units. Example: width 200, scale 1,
                // cursor 50 px right gives m = 0.25, so the pivot moves a quarter of the width and
                // the position moves 50 px, leaving the image in place with its pivot under the
                // cursor.
                float m = maxX / transform.GetComponent<RectTransform>().rect.width / transform.localScale.x;
                float n = maxY / transform.GetComponent<RectTransform>().rect.height / transform.localScale.y;



                // Shrinking is allowed only while scale.x exceeds 0.15, so stepping down from 1.0
                // stops at about 0.1.
                if (Input.GetAxis("Mouse ScrollWheel") > 0)
                {
                    transform.localScale += Vector3.one * 0.1f;

                }
                else if (Input.GetAxis("Mouse ScrollWheel") < 0 && transform.localScale.x - 0.1f > 0.05f)
                {
                    transform.localScale += Vector3.one * -0.1f;

                }
                transform.GetComponent<RectTransform>().pivot += new Vector2(m, n);
                transform.position += new Vector3(maxX, maxY, 0f);
            }
            else
            {
                return;
            }
        }

        Vector3 GetUiToScreenPos(Transform trans)
        {
            return trans.GetComponent<RectTransform>().position;
        }

        bool IsTouchInUi()
        {
            bool inUi = false;
            Vector3 imagePos = GetUiToScreenPos(transform);

            // The stored size is treated as a box centred on the RectTransform position; the
            // comparisons are strict, so the exact edge counts as outside.
            if (Input.mousePosition.x < imagePos.x + _mapWidth / 2 && Input.mousePosition.x > imagePos.x - _mapWidth / 2 && Input.mousePosition.y < imagePos.y + _mapHight / 2 && Input.mousePosition.y > imagePos.y - _mapHight / 2)
                inUi = true;
            return inUi;
        }
    }

}

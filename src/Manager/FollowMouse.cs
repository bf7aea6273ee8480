/*
 * Moves this object with the mouse in two ways. OnMouseDown starts moveHorizontal, which keeps the
 * object under the cursor at its original screen depth, preserving the grab offset, until the left
 * button is released. onMove, when called each frame, drags the object while the left button is
 * held. Vertical drags push it toward or away from the camera, then it is snapped to the cursor's
 * world point at its view depth, keeping its own height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Manager
{

    public  class FollowMouse : MonoBehaviour
    {
        /// <summary>
        /// 鼠标上一帧位置
        /// </summary>
        private Vector3 _mousePos;

        /// <summary>
        /// 前后左右移动
        /// </summary>
        public void onMove()
        {
            if (Input.GetMouseButton(0))
            {
                if (Input.GetMouseButtonDown(0))
                    _mousePos = Input.mousePosition;
                Vector3 offsetMouse = (Input.mousePosition - _mousePos);
                // Offsets of one pixel or less are ignored, so small jitter does not move the
                // object.
                if (offsetMouse.magnitude > 1)
                {
                    //鼠标移动方向与摄像机坐标系的Y方向的夹角
                    var angle1 = Mathf.Acos(Vector3.Dot(offsetMouse.normalized, Vector2.up)) * Mathf.Rad2Deg;
                    //鼠标移动方向与摄像机坐标系的X方向的夹角
                    var angle2 = Mathf.Acos(Vector3.Dot(offsetMouse.normalized, Vector2.right)) * Mathf.Rad2Deg;
                    var viewDistance = Vector3.Distance(Camera.main.transform.position, transform.position);
                    //限制最大移动速度
                    viewDistance = Mathf.Clamp(viewDistance, 0, 20);
                    // Speed grows with drag length and camera distance. For example, a 10-pixel
                    // drag at a clamped distance of 20 over a 0.02 s frame gives 0.02*10*20*0.05 =
                    // 0.2 units.
                    var speed = Time.deltaTime * offsetMouse.magnitude * viewDistance * 0.05f;
                    // An angle1 of at most 45 degrees means the drag points mostly up, and at
                    // least 135 degrees means mostly down. Drags between those angles skip the
                    // forward and back step.
                    if (angle1 <= 45) //鼠标向上拖
                    {
                        //物体在摄像机坐标系下的前方向
                        var forwardPos = (transform.position - Camera.main.transform.position).normalized;
                        // Zeroing y after normalizing leaves a vector shorter than one when the
                        // camera looks down at the object, so the step shrinks as the view gets
                        // steeper.
                        forwardPos.y = 0; //锁定高度，在地面上
                        transform.Translate(forwardPos * speed, Space.World); //地图往前移，视野往后移
                    }
                    else if (angle1 >= 135) //鼠标向下拖
                    {
                        var backPos = (transform.position - Camera.main.transform.position).normalized;
                        backPos.y = 0; //锁定高度，在地面上
                        transform.Translate(-backPos * speed, Space.World);
                    }
                }

                var viewforward = transform.position - Camera.main.transform.position;
                //两向量的点积等于两个向量的模之积乘以两向量夹角的余弦值..并且向量a在向量b上的投影向量长度为a*cosθ
                var viewDistance1 = Vector3.Dot(viewforward, Camera.main.transform.forward);
                //鼠标的屏幕坐标转化为世界坐标,注意这种方法不能使触碰点对应的世界坐标一定在车身上。
                var vectorPoin = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                        Input.mousePosition.y
                        //deepth个单位之后对应的面上的坐标点
                        , viewDistance1));
                // Keeping the object's own y means the snap to the cursor never changes its
                // height.
                vectorPoin.y = transform.position.y;
                transform.position = vectorPoin;
                // _mousePos starts at zero and only updates while the button is held. It is reset on
                // the press frame, so a new press starts with no offset.
                _mousePos = Input.mousePosition;
            }
        }
        //1拖动
        void OnMouseDown()
        {
            //使用IEnumerator 协程
            StartCoroutine(moveHorizontal());
        }

        //使用IEnumerator 协程
        IEnumerator moveHorizontal()
        {

            //把3d空间的点测子啊屏幕坐标系上
            Vector3 _vec3TargetScreenSpace = Camera.main.WorldToScreenPoint(transform.position);
            //把鼠标的位置放在这个3d空间点的位置）
            Vector3 _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
            //保持鼠标和目标点的相对位置
            Vector3 _vec3Offset = transform.position - Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace);
            // The loop ends at the first check after the left button is released, and each pass
            // moves the object once per physics step.
            while (Input.GetMouseButton(0))
            {

                _vec3MouseScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, _vec3TargetScreenSpace.z);
                ///鼠标截至点在屏幕空间的位置转换为在世界空间的位置
                Vector3 _vec3TargetWorldSpace = Camera.main.ScreenToWorldPoint(_vec3MouseScreenSpace) + _vec3Offset;

                //设置物体的位置
                transform.position = _vec3TargetWorldSpace;
                yield return new WaitForFixedUpdate();
            }
        }
    }
}

/*
 * Concrete scene item whose Awake replaces the base one. It tags the type as Object and sets a
 * 15-degree rotation step and a 0.15 scale step, which the base rotation and scale methods then
 * use.
 */
using UnityEngine;

/// <summary>
/// 场景中实例化物体应该继承该类
/// </summary>
public class ItemObject : BaseItemObject
{
    protected override void Awake()
    {
        type = EnumController.ObjectType.Object;
        rotateStepValue = 15;
        scaleStepValue = 0.15f;
        
    }

    public override void setfloor(int offset)
    {
        Vector3 tempPos = transform.position;
        if (offset == -1)
        {
        }
        else if (offset == 1)
        {
        }
        transform.position = tempPos;
    }

    /// <summary>
    /// 显示物体
    /// </summary>
    /// <param name="visible"></param>
    public void isVisible(bool visible)
    {
        if (visible)
        {
           
        }
        else
        {
           
        }
    }
}

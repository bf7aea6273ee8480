/*
 * Keeps an undo history of BaseCommand objects on a stack and reverts the newest one when the undo
 * button or Ctrl+Z fires. Each command holds a snapshot taken after an edit, so undo pops the
 * newest entry and re-applies the previous snapshot for the same object, or resets the object to
 * its initial transform when none is left. Tagged commands (deletes, multi-select, bindings,
 * placed objects) branch on CommandDescribe instead, and most branches push a command from another
 * scene back untouched. Other methods trim the history or rebuild it after objects are deleted or
 * hidden, keeping the oldest-to-newest order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 功能    撤回栈，撤销栈的添加，删除
/// </summary>
namespace MVCS
{
    /// <summary>
    /// A plain class, not a MonoBehaviour, so its Update must be called by the owner every frame
    /// for Ctrl+Z to be seen.
    /// </summary>
    public class CommandManager 
    {
        /// <summary>
        /// Resolved once in the constructor; every undo path reaches the view, object pool,
        /// selection and binding data through it.
        /// </summary>
        ControllerManager controller;

        public int CommandStep
        {
            get { return commandStack.Count; }
        }

        public CommandManager()
        {
            controller = Singleton<ControllerManager>.Instance;
        }
        //撤回可执行栈
        Stack<BaseCommand> commandStack = new Stack<BaseCommand>();
        //撤销不可执行栈
        Stack<BaseCommand> manageStack = new Stack<BaseCommand>();

        //添加命令到撤回栈里面
        public void AddCommand(BaseCommand baseCommand)
        {
            commandStack.Push(baseCommand);
        }

        /// <summary>
        /// Stack.Pop throws InvalidOperationException on an empty stack, so this may only be called
        /// while CommandStep is above zero.
        /// </summary>
        public void GoPopStack()
        {
            Debug.Log("栈内元素数" + commandStack.Count);
            commandStack.Pop();

        }
        public int theBackNum = 5;
        bool isout;
        int defaultBackNum = 5;
        /// <summary>
        /// 撤销
        /// </summary>
        public void RemoveCommand()
        {
            // Every branch below needs at least one entry; on an empty history only the log line
            // in the else branch runs.
            if (commandStack.Count > 0)
            {
                controller.view.popupWindow.IsTransWindow(false);
                // The newest command is removed first; a branch that cannot apply it in the
                // current scene pushes it back so it stays the next undo.
                BaseCommand baseCommandaAfter = commandStack.Pop();
                Debug.Log(baseCommandaAfter.CommandDescribe);
                BaseCommand baseCommand = null;

                if (baseCommandaAfter.CommandDescribe == "删除物体")
                {
                    // A command recorded in another scene is put back unchanged, so it can still
                    // be undone once that scene is current again.
                    if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                    {
                        Debug.Log("撤回命令不在当前场景");
                        commandStack.Push(baseCommandaAfter);
                        return;
                    }
                    else
                    {
                        Debug.Log("开始撤回删除物体" + baseCommandaAfter.GameObjectthis.name);
                        Debug.Log("开始申请对象");
                        // The deleted object is re-created from the pool by name, and the command
                        // re-applies its stored transform and character state to the new instance.
                        GameObject temp = controller.objectPool.Allocate(baseCommandaAfter.GameObjectthis.name);//生成新的物体后执行恢复

                        baseCommandaAfter.ExecuteDelAllItemCommand(temp);
                    }
                    return;
                }
                if (baseCommandaAfter.CommandDescribe == "多选删除")
                {
                    if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                    {
                        Debug.Log("撤回命令不在当前场景");
                        commandStack.Push(baseCommandaAfter);
                        return;
                    }
                    else
                    {
                        Debug.Log("开始撤回删除多选的被删除的物体" + baseCommandaAfter.DelAllGameObject.Count);
                        List<GameObject> tempList = new List<GameObject>();

                        // One instance is allocated per deleted object in recorded order, because
                        // ExecuteDelAllItemCommand pairs list index i with the i-th stored pose.
                        for (int i = 0; i < baseCommandaAfter.DelAllGameObject.Count; i++)
                        {
                            GameObject tempt = controller.objectPool.Allocate(baseCommandaAfter.DelAllGameObject[i].name);//生成新的物体后执行恢复
                            tempList.Add(tempt);
                        }

                        baseCommandaAfter.ExecuteDelAllItemCommand(tempList);
                    }
                    return;
                }
                //从我加载物体到场景，按撤销则把垫子回收
                if (baseCommandaAfter.CommandDescribe == "垫子")
                {
                    if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                    {
                        Debug.Log("撤回命令不在当前场景");
                        commandStack.Push(baseCommandaAfter);
                        return;
                    }
                    else
                    {
                        // Recycles the object (deselected first, while it is still active), then drops
                        // any binding that lists it, so no bindDic entry keeps pointing at the pooled object.
                        if (controller.allItemControl.SelectItemGo == baseCommandaAfter.GameObjectthis)
                            controller.allItemControl.ResetSelectItems();
                        controller.objectPool.Recycle(baseCommandaAfter.GameObjectthis.gameObject);
                        IsBangDing(baseCommandaAfter.GameObjectthis.gameObject);//如果出栈的绑定的在栈里面
                        Debug.Log("垫子出栈，回收物体");
                    }
                    return;
                }
                //把刚刚临时多选的物体都取消
                if (baseCommandaAfter.CommandDescribe == "临时多选")
                {
                    Debug.Log("临时多选");
                    // The scene check does not depend on i, so it runs once when the command lists
                    // at least one object and is skipped for an empty list.
                    for (int i = 0; i < baseCommandaAfter.GameObjects.Count; i++)
                    {
                        if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                        {
                            Debug.Log("撤回命令不在当前场景");
                            commandStack.Push(baseCommandaAfter);
                            return;
                        }
                    }
                    baseCommandaAfter.RemoveAllGameObjects();

                    return;
                }

                if (baseCommandaAfter.CommandDescribe == "绑定")
                {
                    Debug.Log("绑定的物体个数" + baseCommandaAfter.AllGameObjects.Count);
                    if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                    {
                        Debug.Log("撤回命令不在当前场景");
                        commandStack.Push(baseCommandaAfter);
                        return;
                    }
                    // If the bind was the only entry, undo just discards it without moving
                    // anything.
                    if (commandStack.Count == 0)
                        return;
                    // Only when the next entry is also a bind: that earlier command writes the
                    // poses it recorded onto the objects of the bind being undone, and only if
                    // both lists have the same length.
                    baseCommand = commandStack.Peek();
                    if (baseCommand.CommandDescribe == "绑定")
                    {
                        baseCommand.RemoveAllGameObjectsBing(baseCommandaAfter.AllGameObjects);
                    }
                    return;
                }       

                // Peek on an empty stack throws InvalidOperationException; the catch uses that to
                // treat a lone untagged command as the object's first edit and reset the object to
                // its initial transform.
                try
                {
                    baseCommand = commandStack.Peek();

                }
                catch (System.Exception)
                {
                    Debug.Log("撤回场景原有的物体时发生异常，利用异常 回到物体初始位置");
                    baseCommandaAfter.GameObjectthis.GetComponent<ItemData>().GetInitTransForm();
                    return;
                }

                // The entry now on top belongs to another object, so the popped object's previous
                // state has to be found deeper in the history.
                if (baseCommandaAfter.GameObjectthis != baseCommand.GameObjectthis)
                {
                    // Stack.ToArray returns items in pop order, so index 0 is the newest remaining
                    // entry and the search finds the most recent earlier state of the object.
                    BaseCommand[] array = commandStack.ToArray();
                    
                    
                    for (int i = 0; i < array.Length; i++)
                    {
                        //如果栈中有这样的物体，有顺序的撤回到这个状态
                        if (array[i].GameObjectthis == baseCommandaAfter.GameObjectthis)
                        {
                            // The match is re-applied but stays on the stack, e.g. history [X1,
                            // Y1, X2]: undo pops X2, finds X1 beneath Y1 and restores X1, while Y1
                            // remains on top.
                            array[i].RevocationCommand();
                            return;
                        }
                        //遍历到最后一个元素都没找到
                        else if (array[i].GameObjectthis != baseCommandaAfter.GameObjectthis && i == array.Length - 1)
                        {
                            Debug.Log("栈中确实没有这玩意:" + baseCommand.CommandDescribe + "   物体：" + baseCommandaAfter.GameObjectthis);
                            if (baseCommandaAfter.CommandDescribe == "临时多选")
                            {
                               
                                for(int c = 0;c< baseCommand.GameObjects.Count;c++)
                                {

                                    if (!(baseCommand.GameObjects[c].activeInHierarchy))
                                    {
                                        Debug.Log("撤回物体不在当前场景for");
                                        commandStack.Push(baseCommand);
                                        return;
                                    }
                                }
                                Debug.Log("临时多选zzzzzzz");
                                baseCommandaAfter.RemoveAllGameObjects();
                            }
                            else if (baseCommandaAfter.CommandDescribe == null)
                            {
                                if (baseCommandaAfter.scenceNow != Constant.CURRENT_SCENEID)
                                {
                                    Debug.Log("撤回命令不在当前场景");
                                    commandStack.Push(baseCommandaAfter);
                                    return;
                                }
                                Debug.Log("场景物体回到原位置");
                                baseCommandaAfter.GameObjectthis.GetComponent<ItemData>().GetInitTransForm();
                            }
                            return;
                        }
                    }
                   
                }
                //执行对应新物体的撤销
                else
                {

                    // Same object on top: e.g. [X1, X2] pops X2 and re-applies X1, which remains
                    // the next undo target for that object.
                    baseCommand.RevocationCommand();
                }
            }
            else
            {
                Debug.Log("栈中无元素");
                return;
            }
        }
        
        //看出栈的物体是不是绑定物体
        private void IsBangDing(GameObject recycledObject)
        {
            // Keys are gathered first and removed in a second pass because removing from a
            // Dictionary while enumerating it throws InvalidOperationException; every binding
            // whose list holds the recycled object is dropped whole, key included.
            List<GameObject> keys = new List<GameObject>();
            foreach (KeyValuePair<GameObject, List<GameObject>> item in controller.rightClickCommon.bindDic)
            {
                List<GameObject> list = item.Value;

                if (list.Contains(recycledObject))
                {
                    GameObject now = item.Key;

                    if (!keys.Contains(now))
                    {
                        keys.Add(now);
                    }
                }
            }
            if (keys.Count != 0)
            {
                foreach (GameObject item in keys)
                {
                    if (controller.rightClickCommon.bindDic.ContainsKey(item))
                    {
                        controller.rightClickCommon.bindDic.Remove(item);
                    }
                }
            }
            Debug.Log("绑定关系解除");
        }

        //默认使用20步
        public void RemoveFirstCommandStack()
        {
            // Once the history exceeds 20 it keeps the 21 newest: with 25 entries ToArray gives
            // indices 0 (newest) to 24, and only 0 to 20 are pushed back.
            if (commandStack.Count>20)
            {
                BaseCommand[] tempStack = commandStack.ToArray();

                commandStack.Clear();
                // Pushing from the highest index down rebuilds the stack oldest first, so the kept
                // entries keep their order.
                for(int i= tempStack.Length - 1; i >= 0; i--)
                {

                    if (i <= 20)
                    {
                        commandStack.Push(tempStack[i]);
                    }
                }

            }
        }
        public void Update()
        {
            controller.allItemControl.AddCommands();
            RevocationCommand();
        }

        //撤回按钮
        public void Revocation()
        {
            if (Singleton<MVCS.ControllerManager>.Instance.view.twoDBrushPanel.StartbrushToggle.isOn)
            {
                return;
            }
            controller.commandManager.RemoveFirstCommandStack();
            RemoveCommand();
        }
        private void RevocationCommand()
        {
            // Ctrl+Z is ignored entirely while the storyboard panel is active.
            if (PublicAttribute.isStoryBoardPanel)
            {
                return;
            }
            //撤销
            if (Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.Z) && PublicAttribute.mOperatingType != EnumController.OperatingType.CustomAction && PublicAttribute.mOperatingType != EnumController.OperatingType.Camera)
            {
                // Left Control must be held (GetKey) while Z goes down this frame (GetKeyDown), so
                // one press undoes one step; CustomAction and Camera operating modes block it.
                Revocation();
            }
        }

        public void TwoDClearCommandStack()
        {
            // Rebuilds the history keeping only commands whose object is inactive in the
            // hierarchy, oldest first so order is unchanged; an empty history returns before
            // Clear.
            BaseCommand[] tempStack = commandStack.ToArray();
            if (tempStack.Length == 0)
            {
                return;
            }
            commandStack.Clear();
            for (int i = tempStack.Length - 1; i >= 0; i--)
            {
                if (!tempStack[i].GameObjectthis.gameObject.activeInHierarchy)//如果物体隐藏了，就不加入栈
                {
                    commandStack.Push(tempStack[i]);
                }
            }
        }
        /// <summary>
        /// 将删除物体之后的命令从栈中除去,防止段错误的出现
        /// </summary>
        public void SetUpDelGameObjectAfterStack(GameObject deletedObject)
        {
            // Drops every command on the deleted object, walking oldest to newest so the rest keep
            // their order; temporary multi-select commands are always kept but lose the object
            // from their GameObjects list.
            BaseCommand[] tempStack = commandStack.ToArray();
            commandStack.Clear();
            for (int i = tempStack.Length - 1; i >= 0; i--)
            {
                if (tempStack[i].GameObjectthis != deletedObject && tempStack[i].CommandDescribe != "临时多选")
                {
                    commandStack.Push(tempStack[i]);
                }
                if (tempStack[i].CommandDescribe == "临时多选")
                {
                    tempStack[i].GameObjects.Remove(deletedObject);
                    commandStack.Push(tempStack[i]);
                }
            }
        }
        //将删除多个物体之后的命令清除
        public void SetUpDelAllGameobjectAfterStack(List<GameObject> deletedObjects)
        {
            // Copies the history oldest first into a list, removes each command whose object is in
            // deletedObjects, then pushes the rest back in that order.
            BaseCommand[] tempStack = commandStack.ToArray();
            List<BaseCommand> list = new List<BaseCommand>();
            commandStack.Clear();
            for (int i = tempStack.Length - 1; i >= 0; i--)
            {
                list.Add(tempStack[i]);

            }
            for (int i = 0; i < deletedObjects.Count; i++)
            {
                for (int a = 0; a < list.Count; a++)
                {
                    if (list[a].GameObjectthis == deletedObjects[i])
                    {
                        Debug.Log("命令描述：" + list[a].CommandDescribe);
                        list.Remove(list[a]);
                        // Stepping back after Remove re-checks the index the next entry shifted
                        // into, so consecutive matches are not skipped.
                        a--;
                    }
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                commandStack.Push(list[i]);
            }
        }

        public void UnBing()
        {
            Debug.Log(controller.allItemControl.CtrlSelectItems.Count);
            // With more than one Ctrl-selected item, each one not already under the object pool is
            // re-parented there; the selection is cleared in every case.
            if (controller.allItemControl.CtrlSelectItems.Count > 1)
            {
                for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
                {
                    if (controller.allItemControl.CtrlSelectItems[i].transform.parent.gameObject != controller.mode.m_ObjectPool)
                    {
                        Debug.Log("设置父物体为对象池");
                        controller.allItemControl.CtrlSelectItems[i].transform.SetParent(controller.mode.m_ObjectPool.transform);
                    }
                }
            }
            controller.allItemControl.CtrlSelectItems.Clear();
        }

    }
}

/*
 * Creates a 垫子-tagged command whose GameObjectthis is a new, inactive placeholder; the passed
 * object is kept in a private field, execution only logs, and revoking does nothing.
 */
using UnityEngine;
namespace MVCS
{
    public class DestoryCommand : BaseCommand
    {

        GameObject gameObject;
        ControllerManager controller;
        public DestoryCommand(GameObject objects)
        {

            GameObjectthis = new GameObject();

            GameObjectthis.name = "DestorytopGameObjectis";

            GameObjectthis.SetActive(false);

            CommandDescribe = "垫子";

            gameObject = objects;
        }
        public DestoryCommand()
        {
            controller = Singleton<ControllerManager>.Instance;
        }
        public override void RevocationCommand()
        {


        }

        public override void ExecuteCommand()
        {
            Debug.Log("垫子入栈");
        }

    }
}

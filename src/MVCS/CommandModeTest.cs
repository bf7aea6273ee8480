/*
 * Drives a standalone CommandManager from mouse clicks: g1's starting transform is pushed as the
 * first command, then each left click on a collider named Root moves g1 to the hit point and
 * pushes that state.
 */
using UnityEngine;

namespace MVCS
{
    public class CommandModeTest : MonoBehaviour
    {
        public GameObject g1;

        private CommandManager _commandManager;
        public Player player;

        private void Awake()
        {
            Init();
        }
        private void Start()
        {
            TransformCommand s1 = new TransformCommand(g1.transform, g1.transform.position, g1.transform.localRotation, g1.transform.localScale, null);
            s1.ExecuteCommand();

            _commandManager.AddCommand(s1);
        }

        private void Init()
        {
            _commandManager = new CommandManager();

            // Player must be assigned before Awake, since Init subscribes a handler to its
            // MoveEvent.
            player.MoveEvent += (pos =>
            {
            });
        }

        private void Update()
        {
            RevocationCommand();
            PlayerMove();
        }

        private void RevocationCommand()
        {
        }

        private void PlayerMove()
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out RaycastHit raycastHit))
                {
                    if (raycastHit.transform.name == "Root")
                    {
                        // The world hit point is applied as g1's local position, so it lands
                        // exactly there only when g1's parent has an identity transform.
                        TransformCommand s1 = new TransformCommand(g1.transform, raycastHit.point, g1.transform.localRotation, g1.transform.localScale, null);
                        s1.ExecuteCommand();

                        _commandManager.AddCommand(s1);
                    }

                }
            }
        }
    }
}

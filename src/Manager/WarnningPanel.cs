/*
 * Confirmation dialog that holds an optional action. Show(callback) stores it, the confirm button
 * runs it once and hides the dialog, and close, cancel and Escape hide the dialog and drop it.
 * When the "don't remind" toggle is on, Show skips the dialog and runs the stored action at once.
 * While visible, the dialog sets ChildToolBar.IsSendBUG and switches the GameManager's operating
 * type to UGUI; Hide clears the flag and switches back to Item.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using UniRx;

namespace Manager
{
    public class WarnningPanel : UIPanel
    {
        private Button btn_Close;
        private Button btn_Sure;
        private Button btn_Cancel;
        private Toggle tog_Remain;//不再提醒
        private Action callback;
        /// <summary>
        /// Mirrors the toggle and lives only in memory, so the choice lasts only as long as this
        /// panel instance.
        /// </summary>
        private bool isHide;

        protected override void InitViews()
        {
            btn_Close = transform.Find("Btn_Close").GetComponent<Button>();
            btn_Sure = transform.Find("Btn_Sure").GetComponent<Button>();
            btn_Cancel = transform.Find("Btn_Cancel").GetComponent<Button>();
            tog_Remain = transform.Find("Toggle_Remain").GetComponent<Toggle>();
        }

        protected override void InitListener()
        {
            btn_Close.onClick.AddListener(delegate ()
            {
                Hide();
            });


            btn_Cancel.onClick.AddListener(delegate ()
            {
                Hide();
            });
            btn_Sure.onClick.AddListener(delegate ()
            {
                // The action is cleared after it runs so a second click cannot repeat it; Hide
                // would clear it anyway.
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
                Hide();
            });

            tog_Remain.onValueChanged.AddListener(delegate (bool value)
            {//监听不再提醒
                isHide = value;
            });
            //监听ESC
            Observable.EveryUpdate().Where(_ => gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)).Subscribe(_ =>
            {
                Hide();
            }).AddTo(this);
        }

        public void Show()
        {
            // When suppressed and no action is stored, Show does nothing at all.
            if (!isHide)
            {
                ChildToolBar.IsSendBUG = true;
                GameObjectExpansion.Show(gameObject);
                MonoSingleton<GameManager>.Instance.mOperatingType = OperatingType.UGUI;
            }
            else if (callback != null)
            {
                callback();
                callback = null;
            }
        }

        public void Show(Action callback)
        {
            this.callback = callback;
            Show();
        }

        public void Hide()
        {
            if (callback != null)
            {
                callback = null;
            }
            GameObjectExpansion.Hide(gameObject);
            ChildToolBar.IsSendBUG = false;
            MonoSingleton<GameManager>.Instance.mOperatingType = OperatingType.Item;
        }
    }
}

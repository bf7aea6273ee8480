/*
 * Confirmation dialog holding two callbacks given to Show: Sure runs both, Cancel runs only the
 * second, and Close or Escape run neither. While the object is enabled, GameManager's page type is
 * TwoD, and it switches back to ThreeD on disable.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
    /// <summary>
    /// 保存面板
    /// </summary>
    public class IsSavePanel : UIPanel
    {
        private Button btn_Close;
        private Button btn_Sure;
        private Button btn_Cancel;
        private Action callback1;
        private Action callback2;

        protected override void InitViews()
        {
            Transform tansform = transform.Find("Holder");
            btn_Close = tansform.Find("Btn_Close").GetComponent<Button>();
            btn_Sure = tansform.Find("Btn_Sure").GetComponent<Button>();
            btn_Cancel = tansform.Find("Btn_Cancel").GetComponent<Button>();
        }

        protected override void InitListener()
        {
            btn_Close.onClick.AddListener(Hide);
            btn_Cancel.onClick.AddListener(OnCancelClick);
            btn_Sure.onClick.AddListener(OnSureClick);

            OpenStream();
        }

        void OnEnable()
        {
            MonoSingleton<GameManager>.Instance.mPageType = PageType.TwoD;
        }

        void OnDisable()
        {
            MonoSingleton<GameManager>.Instance.mPageType = PageType.ThreeD;
        }

        private void OpenStream()
        {
            //ESC关闭页面
            Observable.EveryUpdate().Where(_ => Input.GetKeyDown(KeyCode.Escape)).Subscribe(_ =>
            {
                Hide();
            }).AddTo(this);
        }

        private void OnCancelClick()
        {
            // callback1 is dropped without running; callback2 runs once and is cleared before the
            // dialog hides.
            if (callback1 != null)
            {
                callback1 = null;
            }
            if (callback2 != null)
            {
                callback2();
                callback2 = null;
            }
            Hide();
        }

        private void OnSureClick()
        {
            Hide();
            // Hide comes first. The coroutine is driven by UniRx rather than this component's
            // StartCoroutine, and it waits an end of frame before callback1 and another before
            // callback2. Neither callback is cleared here.
            Observable.FromCoroutine(_ => CallbackCoroutine()).Subscribe();
        }

        private void Show()
        {
            gameObject.Show();
        }

        public void Show(Action callback1, Action callback2)
        {
            this.callback1 = callback1;
            this.callback2 = callback2;
            Show();
        }

        private void Hide()
        {
            gameObject.Hide();
        }

        private IEnumerator CallbackCoroutine()
        {
            yield return new WaitForEndOfFrame();
            if (callback1 != null)
            {
                callback1();
            }
            yield return new WaitForEndOfFrame();
            if (callback2 != null)
            {
                callback2();
            }
        }
    }
}

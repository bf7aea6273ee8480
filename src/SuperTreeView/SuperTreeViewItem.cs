/*
 * Wraps the visuals of one tree row and forwards its clicks. Button listeners wired in Start call
 * the TreeViewItem on the same GameObject, either through DoExpandOrCollapse or by raising
 * ItemClicked and ItemDoubleClicked through RaiseCustomEvent. SetItemInfo, SetExpandBtnVisible,
 * SetExpandStatus and IsSelected let the row's owner redraw it.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace SuperTreeView
{
    /// <summary>
    /// 超级树形菜单项
    /// </summary>
    public class SuperTreeViewItem : MonoBehaviour
    {
        public Button mExpandBtn; //树目录
        public Image mIcon;       //文件夹资源
        public Image mSelectImg;
        public Text mLabelText;   //文字
        public ButtonEx mBtnEx;
        public Image mLineHorizontal; //横线
        public Image mLineVertical;  //父元素纵线
        public Image mLineVertical_2; //兄弟节点横向对应的纵线（如果是最后一个子目录，会被mLineVertical隐藏）
        public Image mExpandImg; //折叠项

        /// <summary>
        /// TreeViewItem is looked up on each click, so it must sit on the same GameObject as this
        /// component.
        /// </summary>
        private void Start()
        {
            mExpandBtn.onClick.AddListener(OnExpandBtnClicked);
            mBtnEx.onClick.AddListener(OnItemClicked);
            mBtnEx.OnDoubleClick.AddListener(OnDoubleClicked);
        }

        /// <summary>
        /// Resets a reused row: the expand button is hidden, the expanded-folder sprite is shown
        /// and the selection is cleared.
        /// </summary>
        public void Init()
        {
            SetExpandBtnVisible(false);
            SetExpandStatus(true);
            IsSelected = false;
        }

        #region 响应函数

        private void OnExpandBtnClicked()
        {
            TreeViewItem treeViewItem = this.GetComponent<TreeViewItem>();
            treeViewItem.DoExpandOrCollapse();
        }
        #endregion

        public void SetItemInfo(string iconSpriteName, string labelTxt)
        {
            // Init runs first so a recycled row does not keep the previous node's expand or
            // selection state.
            Init();
            mIcon.sprite = ResManager.Instance.GetSpriteByName(iconSpriteName);
            mLabelText.text = labelTxt;

        }

        private void OnItemClicked()
        {
            TreeViewItem treeViewItem = this.GetComponent<TreeViewItem>();
            treeViewItem.RaiseCustomEvent(CustomEvent.ItemClicked, null);
        }

        private void OnDoubleClicked()
        {
            TreeViewItem treeViewItem = this.GetComponent<TreeViewItem>();
            treeViewItem.RaiseCustomEvent(CustomEvent.ItemDoubleClicked, null);
        }

        public void SetExpandBtnVisible(bool visible)
        {
            if (visible)
            {
                mExpandBtn.gameObject.SetActive(true);
            }
            else
            {
                mExpandBtn.gameObject.SetActive(false);
            }
        }

        public bool IsSelected
        {
            // Selection has no separate field; it is simply the active state of mSelectImg.
            get { return mSelectImg.gameObject.activeSelf; }
            set { mSelectImg.gameObject.SetActive(value); }
        }

        public void SetExpandStatus(bool expand)
        {
            if (expand)
            {
                // true shows the Folder sprite and false shows Folder2, both fetched by name from
                // ResManager.
                mExpandImg.sprite = ResManager.Instance.GetSpriteByName("Folder");
            }
            else
            {
                mExpandImg.sprite = ResManager.Instance.GetSpriteByName("Folder2");
            }
        }
    }
}

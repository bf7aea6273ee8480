// Stand-in for SuperTreeView.ItemScript2 and ResManager (SuperTreeView uGUI asset's row script and sprite
// lookup, in the project's modified copy): row label, icon, selection and expand state; a pointer click
// raises the tree's custom events.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace SuperTreeView
{
    public class ItemScript2 : MonoBehaviour, IPointerClickHandler
    {
        public Button mExpandBtn;
        public Image mExpandImg;
        public Image mIcon;
        public Image mSelectImg;
        public Text mLabelText;

        private void Start()
        {
            if (mExpandBtn != null)
            {
                mExpandBtn.onClick.AddListener(() => GetComponent<TreeViewItem>().DoExpandOrCollapse());
            }
        }

        public void SetItemInfo(string iconSpriteName, string labelTxt)
        {
            mIcon.sprite = ResManager.Instance.GetSpriteByName(iconSpriteName);
            mLabelText.text = labelTxt;
        }

        public bool IsSelected
        {
            get { return mSelectImg.gameObject.activeSelf; }
            set { mSelectImg.gameObject.SetActive(value); }
        }

        public void SetExpandBtnVisible(bool visible)
        {
            mExpandBtn.gameObject.SetActive(visible);
        }

        public void SetExpandStatus(bool expand)
        {
            mExpandImg.sprite = ResManager.Instance.GetSpriteByName(expand ? "Folder" : "Folder2");
        }

        // Right click: ItemRightClicked. Double click: ItemDoubleClicked. A left click raises every
        // selection event the project's views listen for, in this order.
        public void OnPointerClick(PointerEventData eventData)
        {
            TreeViewItem item = GetComponent<TreeViewItem>();
            if (eventData.button == PointerEventData.InputButton.Right)
            {
                item.RaiseCustomEvent(CustomEvent.ItemRightClicked, null);
            }
            else if (eventData.button == PointerEventData.InputButton.Left)
            {
                if (eventData.clickCount == 2)
                {
                    item.RaiseCustomEvent(CustomEvent.ItemDoubleClicked, null);
                    return;
                }
                item.RaiseCustomEvent(CustomEvent.ItemClicked, null);
                item.RaiseCustomEvent(CustomEvent.ItemTextClicked, null);
                item.RaiseCustomEvent(CustomEvent.NodeSelected, null);
                item.RaiseCustomEvent(CustomEvent.SelectedItem, null);
                item.RaiseCustomEvent(CustomEvent.EventClickAnyWhere, null);
            }
        }
    }

    public class ResManager
    {
        private static ResManager instance;
        private readonly Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();

        public static ResManager Instance
        {
            get { return instance ?? (instance = new ResManager()); }
        }

        public Sprite GetSpriteByName(string spriteName)
        {
            Sprite sprite;
            if (!mSprites.TryGetValue(spriteName, out sprite))
            {
                sprite = Resources.Load<Sprite>(spriteName);
                mSprites[spriteName] = sprite;
            }
            return sprite;
        }
    }
}

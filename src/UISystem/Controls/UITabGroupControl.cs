/*
 * Runs a two-level tab menu made of UITabGroupItem children, each holding its own UITabControl of
 * sub-tabs. Awake collects the group items (inactive ones too), wires their title-click and
 * sub-tab callbacks, numbers them in child order, closes them all and then applies the defaults
 * through selectIndex. A title click toggles that group, closes the others, clears its
 * sub-selection, asks the UITable to reposition and raises onSelectTitle. Choosing a sub-tab
 * raises onSelect. selectIndex packs the group index into x and the sub-tab index into y.
 */
using UnityEngine;
using System;

namespace UISystem.Controls
{
	public class UITabGroupControl : MonoBehaviour
	{
        [HideInInspector]
        public Action<int, UITabGroupItem, int, UITabItem> onSelect = null;
        [HideInInspector]
        public Action<int, UITabGroupItem> onSelectTitle = null;
        public int defaultIndex = -1;
        public int defaultSubIndex = -1;
        Vector2 selectIndex_ = Vector2.zero;
        UITabGroupItem selectItem_ = null;
        UITabGroupItem[] tabItems = null;
        UITable table = null;
        protected void Awake()
        {
            tabItems = GetComponentsInChildren<UITabGroupItem>(true);
            table = GetComponent<UITable>();
            for (int i = 0; i < tabItems.Length; i++)
            {
                tabItems[i].OnClickEvent = OnClickTitle;
                tabItems[i].tabControl.onSelect = OnTabSelect;
                tabItems[i].index = i;
                tabItems[i].isOpen = false;
            }
            // With the serialized defaults of -1, the setter closes every group, leaves
            // selectIndex_ at zero and leaves selectItem null.
            selectIndex = new Vector2(defaultIndex, defaultSubIndex);
        }
        private void OnTabSelect(UITabItem item, int index)
        {
            // onSelect fires only once a group has been chosen, because selectItem is null until
            // then; the item passed is UITabControl.current.
            if (onSelect != null && selectItem != null)
                onSelect((int)selectIndex_.x, selectItem, selectItem.tabControl.selectIndex, UITabControl.current);
        }
        private void OnClickTitle(int index, UITabGroupItem item)
        {
            selectItem_ = item;
            selectIndex_ = new Vector2(index, item.tabControl.selectIndex);
            for (int i = 0; i < tabItems.Length; i++)
            {
                if (i == index)
                {
                    // Clicking the open group closes it and clicking a closed one opens it, while
                    // every other group is closed, so at most one group is open at a time.
                    tabItems[i].isOpen = !tabItems[i].isOpen;
                    tabItems[i].tabControl.selectIndex = -1;
                }
                else tabItems[i].isOpen = false;
            }
            // Opening or closing a group shows or hides its sub-tab root, so the table has to lay
            // its rows out again.
            table.repositionNow = true;
            if (onSelectTitle != null && item != null) onSelectTitle(index, item);
        }
        public Vector2 selectIndex
        {
            get { return selectIndex_; }
            set
            {
                if ((int)value.x == -1)
                {
                    for (int i = 0; i < tabItems.Length; i++)
                    {
                        tabItems[i].isOpen = false;
                    }
                }
                else
                {
                    // x must be a valid index into tabItems; for example (2,1) opens group 2,
                    // selects its sub-tab 1 and closes the rest.
                    selectItem = tabItems[(int)value.x];
                    for (int i = 0; i < tabItems.Length; i++)
                    {
                        if (i == (int)value.x)
                        {
                            // The guard skips re-assigning isOpen on a group that is already open,
                            // so its open tweens are not replayed.
                            if (!tabItems[i].isOpen)
                                tabItems[i].isOpen = true;
                            tabItems[i].tabControl.selectIndex = (int)value.y;
                        }
                        else tabItems[i].isOpen = false;
                    }
                    selectIndex_ = value;
                }
            }
        }

        public UITabGroupItem selectItem
        {
            get { return selectItem_; }
            set { selectItem_ = value; }
        }
	}
}

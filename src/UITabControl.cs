/*
 * Runs a row of tabs. Each child contributes one UITabItem, and its click is routed back here as
 * an index. A click or a write to selectIndex goes through Set. Set asks both guard callbacks,
 * checks the chosen item, unchecks the rest, plays the tweens, and then fires both select
 * callbacks. The static current field is shared by every instance and holds the last item selected
 * by any of them. Set indexes straight into the item list, so RefreshItems must fill that list
 * before any selection is made.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor too, so the item list is rebuilt and the default
/// tab applied while editing.
/// </summary>
[RequireComponent( typeof( UIGrid ) )]
[ExecuteInEditMode]
public class UITabControl : MonoBehaviour {
        /// <summary>
        /// 标签控制类
        /// </summary>
        #region 参数

        /// <summary>
        /// 当前激活的标签
        /// </summary>
        [HideInInspector]
        public static UITabItem current = null;

        /// <summary>
        /// 最后选择标签
        /// </summary>
        int selectIndex_ = -1;

        #endregion


        #region 选项

        /// <summary>
        /// 是否使用缓动动画
        /// </summary>
        [SerializeField]
        public bool useTween = false;

        /// <summary>
        /// 缓动动画组件
        /// </summary>
        [SerializeField]
        UIPlayTween[] playTweens = null;

        /// <summary>
        /// 标签数据组
        /// </summary>
        [SerializeField]
        List<UITabItem> tabItems = new List<UITabItem>();

        /// <summary>
        /// 自动将其下的子物体添加组件
        /// </summary>
        [SerializeField]
        public bool autoAddTabItem = true;

        /// <summary>
        /// 默认选项
        /// </summary>
        [SerializeField]
        int defaultSelect = 0;

        #endregion


        #region 初始化

        /// <summary>
        /// The order matters: items must be collected before selectIndex is set, because Set reads
        /// tabItems[defaultSelect]. A defaultSelect of -1 starts with every tab unchecked, and any
        /// other value outside the list throws.
        /// </summary>
        public void Awake()
        {
            RefreshItems();
            // Only UIPlayTween components on this same object are collected. PlayTweenAnimation
            // pairs them with tabs by position, so the i-th tween belongs to the i-th tab.
            playTweens = GetComponents<UIPlayTween>();
            selectIndex = defaultSelect;
            Debug.Log( "UITabControl :" + name + " has items:" + tabItems.Count );
        }

        /// <summary>
        /// Rebuilds the list from the direct children in hierarchy order. In auto mode each kept
        /// item is renumbered to its list position. In manual mode the items' existing index values
        /// decide the order.
        /// </summary>
        public void RefreshItems()
        {
            tabItems.Clear();

            if ( autoAddTabItem )
            {
                for ( int i = 0; i < transform.childCount; i++ )
                {
                    Transform child = transform.GetChild( i );
                    // With true, this also looks at the child itself and its inactive descendants,
                    // and takes the first item found.
                    UITabItem item = child.GetComponentInChildren<UITabItem>( true );
                    if ( item == null )
                    {
                        // 判断有无collider，如果没有则跳过
                        Collider[] colliders = child.GetComponentsInChildren<Collider>( true );
                        if ( colliders == null || colliders.Length == 0 )
                            continue;

                        // The new item goes on the first collider's object, because that is the
                        // object that receives the click message.
                        item = colliders[0].gameObject.AddComponent<UITabItem>();
                    }

                    tabItems.Add( item );
                    // Index equals list position. For children A (no collider, skipped), B and C,
                    // B gets index 0 and C gets index 1, so click indices match tabItems slots.
                    item.index = tabItems.Count - 1;
                    item.OnClickEvent = OnClickEvent;
                }
            }
            else
            {
                // Manual mode keeps each item's preset index, and clicks pass that index to Set as
                // a list position. The indices must therefore run 0 to n-1 for a click to reach
                // its own item.
                for ( int i = 0; i < transform.childCount; i++ )
                {
                    Transform child = transform.GetChild( i );
                    // Unlike auto mode, inactive children are skipped here, so a hidden tab takes
                    // no slot.
                    if ( !child.gameObject.activeSelf )
                        continue;

                    UITabItem[] items = child.GetComponentsInChildren<UITabItem>( true );
                    if ( items != null && items.Length > 0 )
                    {
                        // Only the first item under each child is used, and its index is left as
                        // set in the editor.
                        tabItems.Add( items[0] );
                        items[0].OnClickEvent = OnClickEvent;
                    }
                }

                // 按照tabItem的index排序（为了与编辑器中的顺序保持一致）
                tabItems.Sort( (UITabItem a, UITabItem b) => { return a.index.CompareTo( b.index ); } );
            }
        }

        #endregion


        #region 事件处理

        /// <summary>
        /// Drops all subscribers and unhooks the items so they stop calling into a destroyed
        /// control.
        /// </summary>
        private void OnDestroy()
        {
            onSelect = null;
            onSwitchGuard = null;
            onSelectEx = null;
            onSwitchGuardEx = null;
            // 清除Clicked委托
            for ( int i = 0; i < tabItems.Count; i++ )
                tabItems[i].OnClickEvent = null;
        }

        /// <summary>
        /// Because of this check, guards and select callbacks fire only on a real change of tab,
        /// never on a repeat click.
        /// </summary>
        private void OnClickEvent( int index )
        {
            // 如果替换已被选标签，则无效（不让替换自己）
            if ( selectIndex_ != index )
            {
                Set( index );
            }
        }

        /// <summary>
        /// 用内容索引设置
        /// </summary>
        /// <param name="index"></param>
        private void Set( int index )
        {
            // Both guards are always asked, even after the first refuses. Any false vetoes the
            // switch and leaves selectIndex_ and current untouched.
            bool refuse = false;

            if ( onSwitchGuard != null )
            {
                if ( !onSwitchGuard( tabItems[index], index ) )
                    refuse = true;
            }

            if ( onSwitchGuardEx != null )
            {
                if ( !onSwitchGuardEx( tabItems[index], index ) )
                    refuse = true;
            }

            if ( refuse )
                return;

            // State is committed before the callbacks run, so select handlers already see the new
            // selectIndex and current.
            selectIndex_ = index;
            current = tabItems[selectIndex_];

            for ( int i = 0; i < tabItems.Count; i++ )
            {
                if ( index == i )
                {
                    tabItems[i].value = true;
                    PlayTweenAnimation( index );
                }
                else
                {
                    tabItems[i].value = false;
                }
            }

            // onSelect runs before onSelectEx, and both receive the item and its list index.
            if ( onSelect != null )
                onSelect( tabItems[index], index );

            if ( onSelectEx != null )
                onSelectEx( tabItems[index], index );
        }

        /// <summary>
        /// Restarts every UIPlayTween, playing the one at the selected position forward and all
        /// others in reverse. With 3 tweens and index 1, tween 1 plays forward while 0 and 2 play
        /// reversed. Tabs beyond the tween count play nothing forward.
        /// </summary>
        private void PlayTweenAnimation( int index )
        {
            if ( !useTween )
                return;

            for ( int i = 0; i < playTweens.Length; i++ )
            {
                if ( index == i )
                {
                    playTweens[i].playDirection = AnimationOrTween.Direction.Forward;
                    playTweens[i].resetOnPlay = true;
                }
                else
                {
                    playTweens[i].playDirection = AnimationOrTween.Direction.Reverse;
                    playTweens[i].resetOnPlay = true;
                }

                playTweens[i].Play( true );
            }
        }

        /// <summary>
        /// Assigning goes straight to Set, so unlike a click it re-runs guards and callbacks even
        /// when the value equals the current selection. Values other than -1 outside 0 to Count-1
        /// throw.
        /// </summary>
        public int selectIndex
        {
            get { return selectIndex_; }
            set
            {
                // -1 clears the selection and unchecks every tab, without asking the guards.
                if ( value == -1 )
                {
                    // current still points at the last selected item after this reset.
                    selectIndex_ = -1;
                    for ( int i = 0; i < tabItems.Count; i++ )
                        tabItems[i].value = false;
                    return;
                }
                Set( value );
            }
        }

        /// <summary>
        /// 添加条目，用于代码动态添加项目
        /// </summary>
        /// <param name="item"></param>
        public void Additem( UITabItem item )
        {
            // The added item gets no new index here, so its clicks report the index it already
            // holds. The next RefreshItems clears the list and keeps only items found under the
            // children.
            tabItems.Add( item );
            item.OnClickEvent = OnClickEvent;
        }

        #endregion

        #region 可访问组件属性，用于监听操作

        /// <summary>
        /// Returns the live list rather than a copy, so caller changes alter what Set indexes.
        /// </summary>
        public List<UITabItem> items
        {
            get { return tabItems; }
        }

        /// <summary>
        /// Indices at or past Count return null. A negative index finds no match in the loop and
        /// also yields null, so this never throws.
        /// </summary>
        public UITabItem GetItem( int index )
        {
            if ( index >= tabItems.Count )
                return null;

            for ( int i = 0; i < tabItems.Count; i++ )
            {
                if ( i == index )
                    return tabItems[i];
            }

            return null;
        }

        /// <summary>
        /// Plain delegate fields, so assigning one replaces any earlier handler. The event pair
        /// below accepts several subscribers instead.
        /// </summary>
        public System.Func<UITabItem, int, bool> onSwitchGuard = null;
        public System.Action<UITabItem, int> onSelect = null;
        /// <summary>
        /// Invoking a multicast Func returns only the last handler's result, so with several
        /// subscribers only that one's answer counts in Set.
        /// </summary>
        public event System.Func<UITabItem, int, bool> onSwitchGuardEx = null;
        public event System.Action<UITabItem, int> onSelectEx = null;

        #endregion
}

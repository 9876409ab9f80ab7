/*
 * A single tab that reports clicks as its own index to the assigned handler. It shows its state by
 * toggling one object for checked and one for unchecked. Reading value looks only at the checked
 * object and gives false when that object is missing.
 */
using UnityEngine;

public class UITabItem : MonoBehaviour
{
    #region 参数

    /// <summary>
    /// 选中后的物体
    /// </summary>
    [SerializeField]
    private GameObject _checked = null;

    /// <summary>
    /// 未选中时的物体
    /// </summary>
    [SerializeField]
    private GameObject _unCkecked = null;

    /// <summary>
    /// 表示自己是第几个子项
    /// </summary>
    public int index = -1;

    #endregion

    #region 事件处理

    public System.Action<int> OnClickEvent = null;

    private void OnDestroy()
    {
        OnClickEvent = null;
    }

    /// <summary>
    /// Private and uncalled in code, because it runs as the click message sent to this object.
    /// </summary>
    private void OnClick()
    {
        if ( OnClickEvent != null )
            OnClickEvent( index );
    }

    #endregion

    #region 属性

    /// <summary>
    /// 此UITabItem的选择状态
    /// </summary>
    public bool value
    {
        get
        {
            return _checked != null ? _checked.activeSelf : false;
        }
        // Either object may be null and the other is still toggled, so a tab can use a single
        // state graphic.
        set
        {
            if ( _checked != null )
                _checked.SetActive( value );
            if ( _unCkecked != null )
                _unCkecked.SetActive( !value );
        }
    }

    #endregion
}

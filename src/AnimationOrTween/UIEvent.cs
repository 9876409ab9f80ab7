/// <summary>
/// The explicit values let a serialized number keep its meaning if the order changes.
/// </summary>
public enum UIEventType
{
    Click = 0,
    Deselect = 1,
    DoubleClick = 2,
    Drag = 3,
    DragEnd = 4,
    DragOut = 5,
    DragOver = 6,
    DragStart = 7,
    HoverOut = 8,
    HoverOver = 9,
    Press = 10,
    Release = 11,
    Select = 12,
}

namespace AnimationOrTween
{
    /// <summary>
    /// Controls how animations get played.
    /// 播放方向
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// The sign gives the play direction; 0 means pick one from the current state.
        /// </summary>
        Reverse = -1,   // Play in reverse
        Toggle = 0,     // Toggle the direction based on where the animation currently is
        Forward = 1,    // Play in forward
    }

    /// <summary>
    /// Whether a tweening animation is disabled when it's finished playing depends on this enum.
    /// 播放完成动画后，是否禁用动画
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Matches the Direction values: -1 for reverse and 1 for forward.
        /// </summary>
        DisableAfterReverse = -1,   // Disable if the tween finishes in the reverse direction
        DoNotDisable = 0,           // Do not disable tweening after the animation has finished playing
        DisableAfterForward = 1,    // Disable if the tween finishes in the forward direction
    }

    /// <summary>
    /// Determines the state the animation will be put in when the tween is enabled.
    /// 控件处于激活状态时，动画播放情况
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,          // Do not modify the state of the animation
        EnableThenPlay = 1,     // Enable the animation, then play it (essentially restoring it to the pre-disabled state)
        IgnoreDisabledState = 2,// Not applicable when used through Tweener
    }

    /// <summary>
    /// What kind of event will trigger the animation to play.
    /// 触发动画播放的条件（事件）
    /// </summary>

    public enum Trigger
    {
        /// <summary>
        /// No explicit values, so each member's number is its position; inserting or reordering
        /// members changes the meaning of stored values.
        /// </summary>
        OnClick,                    //点击时
        OnHover,                    //悬停时
        OnPress,                    //按下时
		OnHoverTrue,				//鼠标指向则播放
		OnHoverFalse,				//鼠标离开则播放
		OnPressTrue,				//鼠标按下则播放
		OnPressFalse,				//鼠标松开则播放
        OnActivate,                 //激活时
        OnActivateTrue,             //激活时总是正向播放
        OnActivateFalse,            //激活时总是反向播放
        OnDoubleClick,              //双击时
        OnSelect,                   //选中时
        OnSelectTrue,               //选中时总是正向播放
        OnSelectFalse,              //选中时总是反向播放
    }
}

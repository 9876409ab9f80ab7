/*
 * Maps each UIEventType that has a counterpart to the matching delegate list on a UIEventTrigger,
 * so callers can add or remove EventDelegates by event type.
 */
using System.Collections.Generic;

/// <summary>
/// Links UIEventType to the delegate lists of NGUI's UIEventTrigger.
/// </summary>
public static class NGUILink
{
    /// <summary>
    /// Gives null for a value with no list.
    /// </summary>
    public static List<EventDelegate> GetDelegateList(UIEventTrigger trigger, UIEventType ev)
    {
        switch (ev)
        {
            case UIEventType.Click: return trigger.onClick;
            case UIEventType.Deselect: return trigger.onDeselect;
            case UIEventType.DoubleClick: return trigger.onDoubleClick;
            case UIEventType.Drag: return trigger.onDrag;
            case UIEventType.DragEnd: return trigger.onDragEnd;
            case UIEventType.DragOut: return trigger.onDragOut;
            case UIEventType.DragOver: return trigger.onDragOver;
            case UIEventType.DragStart: return trigger.onDragStart;
            case UIEventType.HoverOut: return trigger.onHoverOut;
            case UIEventType.HoverOver: return trigger.onHoverOver;
            case UIEventType.Press: return trigger.onPress;
            case UIEventType.Release: return trigger.onRelease;
            case UIEventType.Select: return trigger.onSelect;
            // Any other value gives null. Handing that null to the stub's EventDelegate.Add would
            // throw, since it loops over the list.
            default: return null;
        }
    }
}

// Replaces NGUI for running the UI scripts outside Unity: UIEventTrigger runs its delegate lists
// on NGUI's event messages.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onHoverOver = new List<EventDelegate>();
    public List<EventDelegate> onHoverOut = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onSelect = new List<EventDelegate>();
    public List<EventDelegate> onDeselect = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();
    public List<EventDelegate> onDragOver = new List<EventDelegate>();
    public List<EventDelegate> onDragOut = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();

    /// <summary>
    /// These handlers run their lists without first setting a static current trigger, as NGUI's
    /// UIEventTrigger handlers do.
    /// </summary>
    void OnHover(bool isOver) { EventDelegate.Execute(isOver ? onHoverOver : onHoverOut); }
    void OnPress(bool pressed) { EventDelegate.Execute(pressed ? onPress : onRelease); }
    void OnSelect(bool selected) { EventDelegate.Execute(selected ? onSelect : onDeselect); }
    void OnClick() { EventDelegate.Execute(onClick); }
    void OnDoubleClick() { EventDelegate.Execute(onDoubleClick); }
    void OnDragStart() { EventDelegate.Execute(onDragStart); }
    void OnDragEnd() { EventDelegate.Execute(onDragEnd); }
    void OnDragOver(GameObject go) { EventDelegate.Execute(onDragOver); }
    void OnDragOut(GameObject go) { EventDelegate.Execute(onDragOut); }
    void OnDrag(Vector2 delta) { EventDelegate.Execute(onDrag); }
}

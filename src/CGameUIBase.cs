using UnityEngine;

/// <summary>
/// The root component of a UI window; CUIBehaviour.GetRoot finds it on transform.root.
/// </summary>
public class CGameUIBase : MonoBehaviour
{
}

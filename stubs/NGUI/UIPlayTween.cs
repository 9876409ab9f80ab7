// Replaces NGUI for running the UI scripts outside Unity: UIPlayTween plays the tweens of its
// target in the direction it is set to.
using AnimationOrTween;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay = false;

    /// <summary>
    /// Forward plays as given, Reverse the opposite, Toggle flips each tween's current direction.
    /// </summary>
    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        foreach (UITweener tween in target.GetComponents<UITweener>())
        {
            if (playDirection == Direction.Toggle)
                tween.Play(tween.direction != Direction.Forward);
            else
                tween.Play(playDirection == Direction.Forward ? forward : !forward);

            if (resetOnPlay)
                tween.ResetToBeginning();
        }
    }
}

/*
 * Checks that TweenGroup, refreshed in edit mode, turns its preset lists into tweener components,
 * and that a copy made in play mode drops the group.
 */
using System.Collections.Generic;
using Assistant;
using UnityEngine;
using Xunit;

public class TweenGroupTests
{
    /// <summary>
    /// Reads the group's named sub-group field, then that sub-group's tweenDatas list, both by
    /// reflection.
    /// </summary>
    static List<T> Presets<T>(TweenGroup group, string field)
    {
        return (List<T>)RuntimeHelper.FieldValue(RuntimeHelper.FieldValue(group, field), "tweenDatas");
    }

    [Fact]
    public void RefreshReplacesTheTweensByThePresetsAndPlayRemovesTheGroup()
    {
        // Edit mode; restored to play mode in finally because the flag is static and other tests
        // expect it true.
        Application.isPlaying = false;
        try
        {
            GameObject go = new GameObject("Panel");
            Scene.Child(go, "Old").AddComponent<TweenAlpha>();
            TweenGroup group = go.AddComponent<TweenGroup>();
            TweenPositionGroup.TweenPositionData move = new TweenPositionGroup.TweenPositionData();
            move.to = new Vector3(0f, 100f, 0f);
            move.duration = 0.5f;
            move.style = UITweener.Style.PingPong;
            Presets<TweenPositionGroup.TweenPositionData>(group, "tweenPositionGroup").Add(move);
            Presets<TweenScaleGroup.TweenScaleData>(group, "tweenScaleGroup").Add(new TweenScaleGroup.TweenScaleData());
            TweenAlphaGroup.TweenAlphaData fade = new TweenAlphaGroup.TweenAlphaData();
            fade.to = 0f;
            Presets<TweenAlphaGroup.TweenAlphaData>(group, "tweenAlphaGroup").Add(fade);
            Presets<TweenColorGroup.TweenColorData>(group, "tweenColorGroup").Add(new TweenColorGroup.TweenColorData());

            // Refresh removes the TweenAlpha on the child Old, so exactly the four preset tweeners
            // remain in the hierarchy, each built from its preset's values.
            go.SendMessage("Refresh");

            Assert.Equal(4, go.transform.GetComponentsInChildren<UITweener>().Length);
            TweenPosition position = go.GetComponent<TweenPosition>();
            Assert.Equal(move.to, position.to);
            Assert.Equal(0.5f, position.duration);
            Assert.Equal(UITweener.Style.PingPong, position.style);
            // The generated position tween's curve is expected to end at 1.
            Assert.Equal(1f, position.animationCurve.keys[position.animationCurve.keys.Length - 1].value);
            Assert.Equal(0f, go.GetComponent<TweenAlpha>().to);
            Assert.NotNull(go.GetComponent<TweenScale>());
            Assert.NotNull(go.GetComponent<TweenColor>());

            Application.isPlaying = true;
            // Instantiate wakes the copy; in play mode the copy loses its TweenGroup but keeps the
            // four tweeners.
            GameObject played = (GameObject)Object.Instantiate(go);
            Assert.Null(played.GetComponent<TweenGroup>());
            Assert.Equal(4, played.GetComponents<UITweener>().Length);
        }
        finally
        {
            Application.isPlaying = true;
        }
    }
}

/*
 * Tests two small UI animation scripts against the test engine loop's clock. ExpAnimation is
 * played over one wrap of a slider, and GIFAni steps sprite names made of a base name plus a frame
 * index, then hides itself after a play-once cycle.
 */
using UnityEngine;
using Xunit;

public class EngineScriptTests
{
    [Fact]
    public void ExpAnimation_FillsTheSliderEachPassThenStopsAtTheOverflow()
    {
        EngineLoop.Reset();
        GameObject bar = new GameObject("exp", typeof(UISlider));
        ExpAnimation anim = bar.AddComponent<ExpAnimation>();
        anim.label = new GameObject("label", typeof(UILabel)).GetComponent<UILabel>();
        UISlider slider = bar.GetComponent<UISlider>();
        slider.value = 0f;
        int wraps = 0;
        // Counts each time the slider returns to 0, which is one wrap.
        EventDelegate.Add(slider.onChange, () => { if (slider.value == 0f) wraps++; });

        anim.Play(2, 0.5f);
        Assert.False(anim.label.gameObject.activeSelf);
        EngineLoop.RunSeconds(3f);

        Assert.Equal(1, wraps);
        Assert.Equal(0.5f, slider.value);
        Assert.True(anim.label.gameObject.activeSelf);
        // When the animation is done, no repeating OnSecondFunction invocation is left.
        Assert.False(anim.IsInvoking("OnSecondFunction"));
    }

    [Fact]
    public void GIFAni_StepsThroughItsFramesAndHidesAfterOnePlayOnceCycle()
    {
        EngineLoop.Reset();
        GameObject go = new GameObject("gif", typeof(UISprite));
        GIFAni gif = go.AddComponent<GIFAni>();
        gif.sprite = go.GetComponent<UISprite>();
        gif.spriteName = "boom";
        gif.maxIndex = 3;
        gif.frameTime = 0.1f;

        EngineLoop.RunSeconds(0.25f);
        // Frames of 0.1 seconds: at 0.25 seconds the third frame shows, and at 0.35 seconds it
        // wraps to frame 1.
        Assert.Equal("boom3", gif.sprite.spriteName);
        EngineLoop.RunSeconds(0.1f);
        Assert.Equal("boom1", gif.sprite.spriteName);

        // A negative start index gives sprite names with a minus sign.
        gif.runAni(-3, 3, true);
        EngineLoop.RunSeconds(0.15f);
        Assert.Equal("boom-1", gif.sprite.spriteName);
        EngineLoop.RunSeconds(1f);
        Assert.False(go.activeSelf);
        // At the end of the play-once cycle the object is hidden and the sprite is set to
        // "null_1".
        Assert.Equal("null_1", gif.sprite.spriteName);
    }
}

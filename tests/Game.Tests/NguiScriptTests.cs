/*
 * Drives two NGUI behaviours by sending OnClick to hand-built objects and stepping EngineLoop
 * through frames and seconds. ControlAllBtns must scale its two bar objects open or closed and
 * ignore taps while the tween runs. skinItemAni must flip a card only when its front "info" child
 * is tapped. Each test ends with EngineLoop.Reset, so its objects leave the scene.
 */
using UnityEngine;
using Xunit;

public class NguiScriptTests
{
    [Fact]
    public void ControlAllBtns_TapScalesTheBarsOpenAndBlocksTapsUntilTheTweenEnds()
    {
        try
        {
            // The collider and sprite are required because the assertions read the sprite name and
            // the collider's enabled flag.
            GameObject shrink = new GameObject("shrink", typeof(BoxCollider), typeof(UISprite));
            GameObject root = new GameObject("bars");
            ControlAllBtns bars = root.AddComponent<ControlAllBtns>();
            bars.shirnkBtn = shrink;
            bars.wbtns = new GameObject("w");
            bars.hbtns = new GameObject("h");
            // One frame runs before the first tap so the component has started.
            EngineLoop.RunFrames(1);

            shrink.SendMessage("OnClick");
            EngineLoop.RunFrames(2);
            Assert.Equal("SmallBtn", shrink.GetComponent<UISprite>().spriteName);
            // Two frames in, the tween is under way, so the scale lies strictly between 0 and 1.
            Assert.InRange(bars.wbtns.transform.localScale.x, 0.01f, 0.99f);
            // A tap while the tween runs changes nothing: the sprite keeps SmallBtn.
            shrink.SendMessage("OnClick");
            Assert.Equal("SmallBtn", shrink.GetComponent<UISprite>().spriteName);

            // After 0.3 s the tween has finished: the collider takes taps again, the TweenScale is
            // removed and the bars sit at full scale.
            EngineLoop.RunSeconds(0.3f);
            Assert.True(shrink.GetComponent<BoxCollider>().enabled);
            Assert.Null(bars.wbtns.GetComponent<TweenScale>());
            Assert.Equal(Vector3.one, bars.wbtns.transform.localScale);

            // The next tap closes the bars: w collapses on x only, h on x and y, and the sprite
            // shows OpenBtn.
            shrink.SendMessage("OnClick");
            EngineLoop.RunSeconds(0.3f);
            Assert.Equal("OpenBtn", shrink.GetComponent<UISprite>().spriteName);
            Assert.Equal(new Vector3(0, 1, 1), bars.wbtns.transform.localScale);
            Assert.Equal(new Vector3(0, 0, 1), bars.hbtns.transform.localScale);
        }
        finally { EngineLoop.Reset(); }
    }

    [Fact]
    public void SkinItemAni_TapOnTheInfoFlipsTheCardToItsBack()
    {
        try
        {
            GameObject card = new GameObject("card");
            // The card gets the front, back and name children, and front gets info and
            // info_christmas, so the object paths the component uses exist.
            foreach (string path in new[] { "front", "back", "name" }) new GameObject(path).transform.SetParent(card.transform, false);
            Transform front = card.transform.Find("front");
            new GameObject("info").transform.SetParent(front, false);
            new GameObject("info_christmas").transform.SetParent(front, false);
            card.transform.Find("back").gameObject.SetActive(false);
            // A disabled TweenScale sits on the card for the flip to drive.
            card.AddComponent<TweenScale>().enabled = false;
            card.AddComponent<skinItemAni>();
            EngineLoop.RunFrames(1);

            // A tap on the card itself starts no flip, so the scale stays at one.
            card.SendMessage("OnClick");
            EngineLoop.RunFrames(3);
            Assert.Equal(Vector3.one, card.transform.localScale);

            front.Find("info").gameObject.SendMessage("OnClick");
            // Half a second after the tap on info the card is part-way through its squash.
            EngineLoop.RunSeconds(0.5f);
            Assert.InRange(card.transform.localScale.x, 0.01f, 0.99f);
            // By 1.1 s the front is hidden and the back shown, and by 2.2 s the card is back at
            // full scale.
            EngineLoop.RunSeconds(0.6f);
            Assert.False(front.gameObject.activeSelf);
            Assert.True(card.transform.Find("back").gameObject.activeSelf);

            EngineLoop.RunSeconds(1.1f);
            Assert.Equal(Vector3.one, card.transform.localScale);
        }
        finally { EngineLoop.Reset(); }
    }
}

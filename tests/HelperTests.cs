/*
 * Tests the helper components one at a time, each in its own small scene: a geode cracked by taps,
 * an inactivity timer under each of its four cancel modes, an image fader, a shake-and-punch
 * feedback, a video transition and a looped effect that stops itself. Time advances in 0.25-second
 * steps through Engine.Step or Run, so every expected time is a multiple of a quarter second.
 * Private fields are filled by name when each component is added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static DigThroughHistory.Events.GlobalEventsManager;
using DigThroughHistory.Helpers;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class HelperTests : Scene
{
    /// <summary>
    /// Records where each woken copy stands. The test expects only spawned copies in this list, not
    /// the original kept under the inactive Assets root.
    /// </summary>
    private class Probe : MonoBehaviour
    {
        public static readonly List<Vector3> Spawned = new List<Vector3>();

        private void Awake()
        {
            Spawned.Add(transform.position);
        }
    }

    [Fact]
    public void TapsCrackTheGeodeThenItFinishesAndStartsOver()
    {
        // The list is static, so it is emptied before each run.
        Probe.Spawned.Clear();
        GameObject camera = Make("Camera"), assets = Make("Assets"), geodeObject = Make("Geode");
        GameObject sparks = Make("Sparks", assets.transform);
        Add<Probe>(sparks);
        geodeObject.transform.localPosition = new Vector3(5, 5, 0);
        Add<Camera>(camera);
        var sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        // Eight taps are needed, and there are four cracked sprites.
        TappableGeode geode = Add<TappableGeode>(geodeObject, "_tapsNeeded", 8, "_geodeCrackedSprites", sprites, "_particleSystem", Add<ParticleSystem>(sparks));
        Wire(geodeObject, geode.Tap);
        camera.SetActive(true);
        geodeObject.SetActive(true);
        Image image = geode.GetComponent<Image>();
        int finished = 0;
        GlobalEvents.OnFinishState += (sender, e) => finished++;

        // A tap at screen point (100, 50) shows the first cracked sprite and spawns one sparks
        // copy at (100, 50, 0.5). It then shakes the geode away from (5, 5, 0) and back within
        // half a second.
        Engine.Click(geodeObject, new Vector2(100, 50));
        Assert.Same(sprites[0], image.sprite);
        Assert.Equal(new[] { new Vector3(100, 50, 0.5f) }, Probe.Spawned);
        Engine.Step(0.25f);
        Assert.NotEqual(new Vector3(5, 5, 0), geodeObject.transform.localPosition);
        Engine.Step(0.25f);
        Assert.Equal(new Vector3(5, 5, 0), geodeObject.transform.localPosition);

        // Five more taps make six of eight, which shows the last sprite, sprites[3].
        for (int tap = 0; tap < 5; tap++)
        {
            Engine.Click(geodeObject, new Vector2(100, 50));
        }
        Assert.Same(sprites[3], image.sprite);
        // The finish event is expected on the step that reaches 3 s after the last tap, not at
        // 2.75 s, and the geode then goes back to the first sprite.
        Run(2.75f);
        Assert.Equal(0, finished);
        Run(0.25f);
        Assert.Equal(1, finished);
        Assert.Same(sprites[0], image.sprite);
    }

    /// <summary>
    /// Builds an active timer with a one-second inactivity interval, whose started and expired
    /// events count into counts[0] and counts[1]. mode must name a member of the private nested
    /// TimerCancelMode enum, or Enum.Parse throws.
    /// </summary>
    private static AFKTimer Timer(string mode, int[] counts)
    {
        GameObject gameObject = Make("Timer");
        var started = new UnityEvent<AFKTimer>();
        var expired = new UnityEvent<AFKTimer>();
        started.AddListener(timer => counts[0]++);
        expired.AddListener(timer => counts[1]++);
        object cancelMode = Enum.Parse(typeof(AFKTimer).GetNestedType("TimerCancelMode", BindingFlags.NonPublic), mode);
        AFKTimer afkTimer = Add<AFKTimer>(gameObject, "_cancelMode", cancelMode, "_inactivityInterval", 1f, "_onTimerStarted", started, "_onTimerExpired", expired);
        gameObject.SetActive(true);
        return afkTimer;
    }

    /// <summary>
    /// Worked for Looped: one start on activation and a restart on the activity at 0.5 s, then
    /// expiries at 1.5, 2.5 and 3.5 s, each followed by a new start, giving 5 starts and 3
    /// expiries. Restart expires once at 1.5 s and does not loop. Stop ends the count at the
    /// activity. Disable ends it and also turns the component off.
    /// </summary>
    [Theory]
    [InlineData("Looped", 5, 3, true)]
    [InlineData("Restart", 2, 1, true)]
    [InlineData("Stop", 1, 0, true)]
    [InlineData("Disable", 1, 0, false)]
    public void ActivityActsByCancelModeAndDeactivatingStopsTheTimer(string mode, int started, int expired, bool enabled)
    {
        var counts = new int[2];
        AFKTimer timer = Timer(mode, counts);
        timer.ActivateTimer(true);
        Run(0.5f);
        timer.RegisterActivity();
        // At 1.25 s the interval has passed since activation but not since the activity, so
        // nothing has expired.
        Run(0.75f);
        Assert.Equal(0, counts[1]);
        Run(2.25f);
        Assert.Equal(new[] { started, expired }, counts);
        Assert.Equal(enabled, timer.enabled);

        // Activating and then deactivating at once leaves the expiry count unchanged over two more
        // seconds and the component disabled, whatever the mode.
        timer.ActivateTimer(true);
        timer.ActivateTimer(false);
        Run(2);
        Assert.Equal(expired, counts[1]);
        Assert.False(timer.enabled);
    }

    [Fact]
    public void FaderStartsTransparentAndFadesInAndOutInASecond()
    {
        GameObject gameObject = Make("Fader");
        Image image = Add<Image>(gameObject);
        ImageFader fader = Add<ImageFader>(gameObject, "_image", image);
        gameObject.SetActive(true);
        // Alpha is expected to be zero as soon as the object is enabled.
        Assert.Equal(0, image.color.a);
        fader.Fade(true);
        Run(1);
        Assert.Equal(1, image.color.a);
        fader.Fade(false);
        Run(1);
        Assert.Equal(0, image.color.a);
    }

    [Fact]
    public void FeedbackShakesOnceAndReturnsToItsPose()
    {
        GameObject gameObject = Make("Feedback");
        FeedbackHandler feedback = Add<FeedbackHandler>(gameObject, "_rotationShake", true, "_positionShake", true, "_positionPunch", true);
        gameObject.SetActive(true);
        Transform transform = gameObject.transform;

        // The first shake moves and turns the object within a quarter second. A second Activate
        // half a second in is still followed by a return to the origin within 0.75 s.
        feedback.Activate();
        Engine.Step(0.25f);
        Assert.NotEqual(Quaternion.identity, transform.rotation);
        Assert.NotEqual(0, transform.position.x);
        Engine.Step(0.25f);
        feedback.Activate();
        Run(0.75f);
        Assert.Equal(Vector3.zero, transform.position);
        // Only x, y and z of the rotation are compared here; exact equality with the identity
        // rotation is expected only after five more seconds.
        Assert.Equal((0f, 0f, 0f), (transform.rotation.x, transform.rotation.y, transform.rotation.z));
        Run(5);
        Assert.Equal(Quaternion.identity, transform.rotation);
    }

    [Fact]
    public void TransitionPlaysForTheClipLengthThenRestoresTheScene()
    {
        GameObject gameObject = Make("Transition"), shown = Make("Shown");
        var texture = new RenderTexture();
        VideoPlayer player = Add<VideoPlayer>(gameObject);
        player.clip = new VideoClip(2);
        // The clip lasts two seconds, and shown is the object listed for activation.
        Transition transition = Add<Transition>(gameObject, "_videoPlayer", player, "_activate", new[] { shown }, "_renderTexture", texture);
        shown.SetActive(true);
        gameObject.SetActive(true);
        // Enabling the transition hides the objects it will later activate.
        Assert.False(shown.activeSelf);

        transition.StartTransition();
        Assert.True(player.isPlaying && texture.IsCreated() && gameObject.activeSelf);
        Assert.Same(texture, player.targetTexture);
        // The objects are still hidden at 1.75 s. At 2 s, the clip length, they are shown, the
        // transition object is off and the player's target texture is cleared.
        Run(1.75f);
        Assert.False(shown.activeSelf);
        Run(0.25f);
        Assert.True(shown.activeSelf);
        Assert.False(gameObject.activeSelf);
        Assert.Null(player.targetTexture);

        transition.StartTransition();
        Run(1);
        // A StartTransition(false) call one second into a second play leaves the transition object
        // active and the shown object hidden two seconds later.
        transition.StartTransition(false);
        Run(2);
        Assert.True(gameObject.activeSelf);
        Assert.False(shown.activeSelf);
    }

    [Fact]
    public void EffectStopsAfterItsDurationCountedFromEachEnable()
    {
        GameObject gameObject = Make("Effect");
        ParticleSystem child = Add<ParticleSystem>(Make("Child", gameObject.transform));
        CFX_AutoStopLoopedEffect effect = Add<CFX_AutoStopLoopedEffect>(gameObject, "effectDuration", 1f);
        CFX_Demo_Translate demo = Add<CFX_Demo_Translate>(gameObject);
        gameObject.SetActive(true);
        Run(0.75f);
        Assert.True(child.isPlaying && demo.enabled);
        // At 1 s the object's own particle system and the child's are expected to have stopped,
        // and the CFX_Demo_Translate component to be disabled.
        Run(0.25f);
        Assert.False(effect.GetComponent<ParticleSystem>().isPlaying || child.isPlaying || demo.enabled);

        demo.enabled = true;
        // Disabling and re-enabling restarts the count, so the re-enabled demo component lasts
        // another full second.
        effect.enabled = false;
        effect.enabled = true;
        Run(0.75f);
        Assert.True(demo.enabled);
        Run(0.25f);
        Assert.False(demo.enabled);
    }
}

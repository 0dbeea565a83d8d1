/*
 * Covers the timber stages: chopping the tree with the Left and Right buttons, loading logs onto
 * the truck, marking the cut, sawing a guide, and the bobbing hint hands. Swing taps one side and
 * waits 0.9 s. That is enough for one swing to finish and the buttons to accept input again; 0.5 s
 * after a tap both buttons are still locked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Support;

public class TimberTests
{
    static void Swing(string side) => Do("tap " + side, "wait 0.9");

    [Fact]
    public void ChoppingTheTreeEndsWhenTheFillIsFull()
    {
        Open("3Forest");
        Do("wait 0.1", "tap StartBtn", "wait 0.1");
        Assert.False(Shown("StartBtn"));
        Assert.True(Get<Button>("Left").interactable && Get<Button>("Right").interactable);
        Do("tap Left", "wait 0.5");
        Assert.False(Get<Button>("Left").interactable || Get<Button>("Right").interactable);
        // This Right tap lands while the buttons are locked, so only the earlier Left notch counts
        // and cutt is at 0.8.
        Do("tap Right", "wait 0.4");
        Assert.Equal(0.8f, Find("cutt").transform.localScale.x, 3);
        Swing("Right");
        // Swings alternate notch and cut. This loop brings the count to four cuts, and the fill
        // grows 0.15 per cut: 1.7 after one cut, 2.3 after five.
        for (int cut = 2; cut <= 4; cut++) { Swing("Left"); Swing("Right"); }
        Assert.True(Shown("Canvas"));
        Assert.Equal(2.3f, Get<SpriteRenderer>("Fill").size.y, 3);
        // The fifth cut fills the bar, hides Canvas and removes the last of the five Tree
        // children.
        Swing("Left");
        Swing("Left");
        Assert.False(Shown("Canvas"));
        Assert.Equal(0, Find("Tree").transform.childCount);
        Assert.Equal(new Vector3(3.62f, -2.47f), At("NextBtn"));
        Celebrated();
        Do("tap NextBtn");
        Assert.Equal("4Deliver", Application.loadedLevelName);
    }

    [Fact]
    public void SwingsAlternateNotchAndCutWhicheverSideIsTapped()
    {
        Open("3Forest");
        Do("wait 0.1", "tap StartBtn", "wait 0.1");
        Swing("Left");
        Assert.Equal(0.8f, Find("cutt").transform.localScale.x, 3);
        Assert.Equal(5, Find("Tree").transform.childCount);
        Assert.False(Get<SpriteRenderer>("CutterMan").flipX);
        Swing("Right");
        Assert.Equal(0f, Find("cutt").transform.localScale.x);
        Assert.Equal(4, Find("Tree").transform.childCount);
        Assert.Equal(1.7f, Get<SpriteRenderer>("Fill").size.y, 3);
        Assert.True(Get<SpriteRenderer>("CutterMan").flipX);
        // A cut from the Right flips CutterMan and pushes the piece toward negative x. The later
        // cut from the Left pushes it toward positive x.
        Assert.True(Get<Rigidbody2D>("Piece(Clone)").force.x < 0f);
        Assert.True(Get<AudioSource>("AxeHit").isPlaying && Get<ParticleSystem>("particleWood").isPlaying);
        Swing("Right");
        Assert.Equal(0.8f, Find("cutt").transform.localScale.x, 3);
        Swing("Left");
        Assert.Equal(3, Find("Tree").transform.childCount);
        Assert.Equal(new Vector3(-1.16f, -2.35f), At("CutterMan"));
        Assert.True(Get<Rigidbody2D>("Piece(Clone)").force.x > 0f);
        Assert.Equal(-2.616f, At("Tree").y, 3);
    }

    [Fact]
    public void LoadingTheTruckDrivesItOffAndBringsTheNextButton()
    {
        Open("4Deliver");
        // Each placed log snaps to (1.2, -1) and turns its outline opaque. Only the third log
        // starts EngineSound.
        Do("wait 0.1", "drag Log1 1.8 -1", "drag Log2 1.8 -1", "wait 0.6");
        Assert.Equal(new Vector3(1.2f, -1f), Find("Log1").transform.position);
        Assert.Equal(1f, Get<SpriteRenderer>("PLog1").color.a);
        Assert.Equal(0f, Get<SpriteRenderer>("PLog3").color.a);
        Assert.False(Get<AudioSource>("EngineSound").isPlaying);
        Do("drag Log3 1.8 -1", "wait 0.6");
        Assert.Equal(3, DeliverObj.count);
        Assert.True(Get<AudioSource>("EngineSound").isPlaying);
        // The truck's Animator is on by 2.1 s and PLog2 is hidden by 2.6 s. NextBtn stays at x =
        // 10 at 6.1 s and arrives by 7.1 s.
        Do("wait 1.5");
        Assert.True(Get<Animator>("Truck").enabled);
        Do("wait 0.5");
        Assert.False(Shown("PLog2"));
        Celebrated();
        Do("wait 3.5");
        Assert.Equal(10f, At("NextBtn").x);
        Do("wait 1");
        Assert.Equal(new Vector3(3.62f, -2.62f), At("NextBtn"));
        Do("tap NextBtn");
        Assert.Equal("5WoodCutting", Application.loadedLevelName);
    }

    [Fact]
    public void AGoodLetGoOutsideTheTruckGoesBackUncounted()
    {
        Open("4Deliver");
        // The log is released at (0.5, 1), away from the truck. It returns to (-2.5, -2.5)
        // uncounted, and its outline stays clear.
        Do("wait 0.1", "drag Log2 0.5 -1 0.5 1", "wait 0.6");
        Assert.Equal(new Vector3(-2.5f, -2.5f), At("Log2"));
        Assert.Equal(0, DeliverObj.count);
        Assert.Equal(0f, Get<SpriteRenderer>("PLog2").color.a);
    }

    [Fact]
    public void MarkingTheTimberShowsTheCutWhileHeld()
    {
        Open("5WoodCutting");
        Do("wait 0.1");
        Player.Press("Marker");
        Assert.True(Get<SpriteRenderer>("ShowCut").enabled);
        Assert.True(Get<AudioSource>("TouchSound").isPlaying);
        // The marker follows the pointer in x and y but keeps its z of -2.44, also after springing
        // back.
        Player.MoveTo(new Vector3(1f, 1f));
        Assert.Equal(new Vector3(1f, 1f, -2.44f), At("Marker"));
        Player.Release();
        Assert.False(Get<SpriteRenderer>("ShowCut").enabled);
        Do("wait 0.6");
        Assert.Equal(new Vector3(-3f, -2f, -2.44f), At("Marker"));
        Do("tap NextBtn");
        Assert.Equal("7TimberCutting", Application.loadedLevelName);
    }

    [Fact]
    public void SawingAGuideLeavesOnlyItAndEndsTheSaw()
    {
        Open("7TimberCutting");
        Do("wait 0.1");
        // Pressing the saw shows both guides at half alpha. A release away from them clears both,
        // and the saw returns to (-4, -2.5).
        Player.Press("Saw");
        Assert.Equal(0.5f, Get<SpriteRenderer>("Guide0").color.a);
        Assert.Equal(0.5f, Get<SpriteRenderer>("Guide1").color.a);
        Player.MoveTo(new Vector3(3f, -2f));
        Player.Release();
        Assert.Equal(0f, Get<SpriteRenderer>("Guide1").color.a);
        Do("wait 0.6");
        Assert.Equal(new Vector3(-4f, -2.5f), At("Saw"));
        // A drop at (1, 0.5) picks Guide1: it turns opaque and shrinks under SawEffect, Guide0
        // fades, Cut1 shows, and the saw is hidden with its drag removed.
        Do("drag Saw 1 0.5", "wait 0.2");
        Assert.Equal(0f, Get<SpriteRenderer>("Guide0").color.a);
        Assert.Equal(1f, Get<SpriteRenderer>("Guide1").color.a);
        Assert.True(Get<SawEffect>("Guide1").enabled);
        Assert.True(Find("Guide1").transform.localScale.x < 1f);
        Assert.True(Shown("Cut1"));
        Assert.Equal(0f, Get<SpriteRenderer>("Saw").color.a);
        Assert.Null(Get<TimberCuttingDrag>("Saw"));
        Do("tap NextBtn");
        Assert.Equal("8Nailed", Application.loadedLevelName);
    }

    [Fact]
    public void HintHandsBobAndSway()
    {
        Open("4Deliver");
        // In 4Deliver the hand moves in y from -1.9 to -1.8 over 0.67 s. In 3Forest it moves in x
        // from 0.9 to 1.0 instead.
        Do("wait 0.7");
        Assert.Equal(-1.9f, At("Hand").y, 2);
        Do("wait 0.67");
        Assert.Equal(-1.8f, At("Hand").y, 2);
        Open("3Forest");
        Do("wait 0.7");
        Assert.Equal(0.9f, At("Hand").x, 2);
        Do("wait 0.67");
        Assert.Equal(1f, At("Hand").x, 2);
    }
}

/*
 * Drives the build stages, from nailing parts through screws, sandpaper, painting and packing.
 * Each test opens a scene through Support, replays command strings (taps, drags, waits), then
 * asserts on positions, alpha values, active flags and sounds. Several tests set
 * GameManager.Instance.ThinkNmbr after opening but before the first wait, then expect the matching
 * child of PlacedObj, Canvas or CartonsPlaced to be active. FinishNailing reloads with "load"
 * instead of Open, so the rate-us counters build up from one finish to the next.
 */
using UnityEngine;
using Xunit;
using static Support;

public class BuildTests
{
    [Fact]
    public void PlacingTwoPartsBringsTheGunAndFourGlueSpotsSendItAway()
    {
        Open("8Nailed");
        // The 1.1 s wait lets Top reach its start spot at (2.5, 0) before it is pressed.
        Do("wait 1.1");
        Assert.Equal(new Vector3(2.5f, 0f), At("Top"));
        Assert.NotNull(Get<selectEffect>("Top"));
        // Pressing Top shows its outline PTop at half alpha. Releasing at (0, -3), away from the
        // outline, must send Top back to its start and hide the outline within 0.6 s.
        Player.Press("Top");
        Assert.Equal(0.5f, Alpha("PTop"));
        Player.MoveTo(new Vector3(0f, -3f));
        Player.Release();
        Do("wait 0.6");
        Assert.Equal(new Vector3(2.5f, 0f), At("Top"));
        Assert.Equal(0f, Alpha("PTop"));
        // A drop on the outline places the part: PTop turns fully opaque, Top is hidden, and the
        // gun stays parked at y = -7.
        Do("drag Top -2.5 1.5", "wait 1.1");
        Assert.Equal(1f, Alpha("PTop"));
        Assert.False(Shown("Top"));
        Assert.Equal(-7f, At("Gun").y, 3);
        // Placing a second part, Leg1, is what brings the gun up to (-2.07, -3.6).
        Do("drag Leg1 -3.5 -1", "wait 0.6");
        Assert.Equal(new Vector3(-2.07f, -3.6f), At("Gun"));
        // One drag passes three glue spots. After three, Glue1 is faded with its first child
        // switched on, Glue3 is still shown, and the gun stays up.
        Do("drag Gun -4 0.5 -3 0.5 -2 0.5", "wait 0.6");
        Assert.Equal(0f, Alpha("Glue1"));
        Assert.True(Find("Glue1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("Glue3"));
        Assert.Equal(new Vector3(-2.07f, -3.6f), At("Gun"));
        // The fourth spot at (-1, 0.5) sends the gun back down to y = -7.
        Do("drag Gun -1 0.5", "wait 0.6");
        Assert.Equal(-7f, At("Gun").y, 3);
        // Placing Leg2 finishes the stage: NextBtn arrives at (3.62, -2.9) and is enabled, and no
        // rate-us box shows after this fresh open.
        Do("wait 1.1", "drag Leg2 -1.5 -1", "wait 0.6");
        Assert.Equal(new Vector3(3.62f, -2.9f), At("NextBtn"));
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
        Assert.False(Shown("RateUsBox"));
        Celebrated();
        // The tap is expected to write a line containing "video ad" to the console and to load
        // 9ScrewsFit.
        Assert.Contains("video ad", Output(() => Do("tap NextBtn")));
        Assert.Equal("9ScrewsFit", Application.loadedLevelName);
    }

    /// <summary>Opens the nailing stage again, keeping what is stored, and ends it at once, as after the last part.</summary>
    static void FinishNailing()
    {
        Do("load 8Nailed");
        // Each pass detaches the current first child of the first Thinks child, so the loop stops
        // once that holder is empty. The 0.1 s wait then gives the stage time to react.
        var item = Find("Thinks").transform.GetChild(0);
        while (item.childCount > 0) item.GetChild(0).parent = null;
        Do("wait 0.1");
    }

    [Fact]
    public void RateUsBoxShowsOnlineOnOddCountsUntilRatedAndItsButtonsCloseIt()
    {
        Open("1MainMenu");
        // First finish, with the network off: no box appears, NextBtn stays enabled, and
        // rateUsCheck is stored as 1.
        FinishNailing();
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
        Assert.False(Shown("RateUsBox"));
        Assert.Equal(1, PlayerPrefs.GetInt("rateUsCheck"));
        Open("1MainMenu");
        // With the network on, finishes two and four show the box and finish three does not. While
        // the box shows, NextBtn is disabled.
        Do("net on");
        FinishNailing();
        Assert.False(Get<tk2dButton>("NextBtn").enabled);
        Assert.True(Shown("RateUsBox"));
        // Later closes the box and re-enables NextBtn but leaves rated at 0, so the box can
        // return.
        Do("tap Later");
        Assert.False(Shown("RateUsBox"));
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
        Assert.Equal(0, PlayerPrefs.GetInt("rated"));
        FinishNailing();
        Assert.False(Shown("RateUsBox"));
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
        FinishNailing();
        Assert.True(Shown("RateUsBox"));
        // RateUs writes "rating page" and stores rated = 1. After that, the fifth finish shows no
        // box even though the network is still on.
        Assert.Contains("rating page", Output(() => Do("tap RateUs")));
        Assert.Equal(1, PlayerPrefs.GetInt("rated"));
        Assert.False(Shown("RateUsBox"));
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
        FinishNailing();
        Assert.False(Shown("RateUsBox"));
        Assert.True(Get<tk2dButton>("NextBtn").enabled);
    }

    /// <summary>
    /// Selects the nail tool, drops the nail and then the hammer on the same point, and waits 2.6
    /// s. That covers the 2.1 s of hammering plus the 0.5 s the hammer takes to return, as traced
    /// in the long test below.
    /// </summary>
    static void Nail(float x, float y) => Do("tap NailBtn", "wait 0.5", $"drag Nail {x} {y}", $"drag Hammer {x} {y}", "wait 2.6");

    /// <summary>
    /// The Rotater drag starts to the right of the point, then goes below, left, above: a clockwise
    /// path. Its nine points make eight quarter turns, two full circles, ending back at the start.
    /// </summary>
    static void Screw(float x, float y) => Do("tap ScrewBtn", "wait 0.5", $"drag Screw {x} {y}", $"drag ScrewDriver {x} {y}",
        $"drag Rotater {x + 0.5f} {y} {x} {y - 0.5f} {x - 0.5f} {y} {x} {y + 0.5f} {x + 0.5f} {y} {x} {y - 0.5f} {x - 0.5f} {y} {x} {y + 0.5f} {x + 0.5f} {y}",
        "wait 0.6");

    [Fact]
    public void NailsAndScrewsFittedAndDrivenSixTimesFinishTheStage()
    {
        Open("9ScrewsFit");
        Do("wait 0.1");
        Assert.True(Shown("Item0"));
        // At 0.3 s after NailBtn no nail clone or ScrewsFitDrag exists yet. By 0.5 s the nail sits
        // at (-4.5, 2).
        Do("tap NailBtn", "wait 0.3");
        Assert.Null(Find("Nail(Clone)"));
        Assert.Null(Get<ScrewsFitDrag>("Nail"));
        Do("wait 0.2");
        Assert.Equal(new Vector3(-4.5f, 2f), At("Nail"));
        // Pin2 is moved next to the drop point (1.5, 2.5), so the nail pins it: Pin2 moves under
        // Pinned and Pin0 is left unparented.
        Find("Pin2").transform.position = new Vector3(1.8f, 2.5f);
        Do("drag Nail 1.5 2.5");
        Assert.Null(Find("Pin0").transform.parent);
        Assert.Equal(Find("Pinned").transform, Find("Pin2").transform.parent);
        Assert.Equal(1f, Alpha("Pin2"));
        // Pin2 is then put at (4.5, 2.5), the point the later Nail call uses.
        Find("Pin2").transform.position = new Vector3(4.5f, 2.5f);
        Assert.Equal(0f, Alpha("Pin0"));
        Assert.Equal(0f, Alpha("Nail"));
        Assert.True(Shown("Fitted"));
        // Dropping the hammer hides it, puts Hitting at the nail and starts HammerSound. By 2.1 s
        // the nail has shrunk to 0.1 and the hammer is visible again. By 0.5 s more it is back at
        // rest with its drag restored.
        Do("drag Hammer 1.5 2.5");
        Assert.Equal(0f, Alpha("Hammer"));
        Assert.Equal(new Vector3(1.5f, 2.5f), At("Hitting"));
        Assert.True(Get<AudioSource>("HammerSound").isPlaying);
        Do("wait 2.1");
        Assert.Equal(0.1f, Find("Nail").transform.localScale.x, 3);
        Assert.Equal(1f, Alpha("Hammer"));
        Do("wait 0.5");
        Assert.Equal(new Vector3(-0.7795f, 0.5799f), At("Hammer"));
        Assert.NotNull(Get<ScrewsFitDrag>("Hammer"));
        Do("tap ScrewBtn", "wait 0.5", "drag Screw 3 2.5", "drag ScrewDriver 3 2.5");
        Assert.Equal(0f, Alpha("ScrewDriver"));
        Assert.Equal(new Vector3(3f, 2.5f), At("Rotater"));
        // Two clockwise circles remove Rotater and play RanchSound. The screwdriver then returns
        // with its drag restored.
        Do("drag Rotater 3.5 2.5 3 2 2.5 2.5 3 3 3.5 2.5 3 2 2.5 2.5 3 3 3.5 2.5", "wait 0.6");
        Assert.Null(Find("Rotater"));
        Assert.True(Get<AudioSource>("RanchSound").isPlaying);
        Assert.Equal(new Vector3(0.7119f, -0.906f), At("ScrewDriver"));
        Assert.NotNull(Get<ScrewsFitDrag>("ScrewDriver"));
        // With the two fittings above, these four make six. grid1 is still shown after the fifth
        // and hidden after the sixth.
        Nail(4.5f, 2.5f);
        Screw(1.5f, 1f);
        Nail(3f, 1f);
        Assert.True(Shown("grid1"));
        Screw(4.5f, 1f);
        Assert.False(Shown("grid1") || Shown("grid2"));
        Do("wait 0.5");
        Assert.Equal(new Vector3(3.62f, -2.47f), At("NextBtn"));
        Celebrated();
        Do("tap NextBtn");
        Assert.Equal("10SandPaper", Application.loadedLevelName);
    }

    [Fact]
    public void OnlyClockwiseTurnsOfTheRotaterCount()
    {
        Open("9ScrewsFit");
        Do("wait 0.1", "tap ScrewBtn", "wait 0.5", "drag Screw 1.5 2.5", "drag ScrewDriver 1.5 2.5", "drag Rotater 2 2.5 1.5 3 1 2.5");
        // The path right, up, left is counter-clockwise, so nothing counts: count stays 0, the
        // scale is unchanged and there is no sound.
        Assert.Equal(0, DragRotation.count);
        Assert.Equal(1f, Find("Rotater").transform.localScale.x);
        Assert.False(Get<AudioSource>("RanchSound").isPlaying);
        // One clockwise quarter, from right to below, is expected to give count 10, a z angle of
        // 270 and the turning sound.
        Do("drag Rotater 2 2.5 1.5 2");
        Assert.Equal(10, DragRotation.count);
        Assert.Equal(270f, Find("Rotater").transform.rotation.eulerAngles.z, 1);
        Assert.True(Get<AudioSource>("RanchSound").isPlaying);
    }

    [Fact]
    public void OnlyTheSixthCountFinishesFitting()
    {
        Open("9ScrewsFit");
        Do("wait 0.1");
        var controller = Get<ScrewsFitObj>("Controller");
        // Five calls leave grid1 shown and the sixth hides it. After grid1 is reactivated, a
        // seventh call leaves it shown, so only the sixth call triggers the finish.
        for (int i = 0; i < 5; i++) controller.NextOk();
        Assert.True(Shown("grid1"));
        controller.NextOk();
        Assert.False(Shown("grid1"));
        Find("grid1").SetActive(true);
        controller.NextOk();
        Assert.True(Shown("grid1"));
    }

    [Fact]
    public void SandpaperShowsItsOutlineWhileHeldAndSpringsBack()
    {
        Open("10SandPaper");
        GameManager.Instance.ThinkNmbr = 3;
        Do("wait 0.1");
        Assert.True(Find("PlacedObj").transform.GetChild(3).gameObject.activeSelf);
        // The paper's outline PPaper shows at half alpha only while it is held. A release away
        // from the target fades the outline and returns the paper to (-4, -2.5).
        Player.Press("Paper");
        Assert.Equal(0.5f, Alpha("PPaper"));
        Player.MoveTo(new Vector3(0f, 0f));
        Player.Release();
        Assert.Equal(0f, Alpha("PPaper"));
        Do("wait 0.6");
        Assert.Equal(new Vector3(-4f, -2.5f), At("Paper"));
        Do("tap NextBtn");
        Assert.Equal("11Painting", Application.loadedLevelName);
    }

    [Fact]
    public void PaintingGivesAPartThePaintsColour()
    {
        Open("11Painting");
        GameManager.Instance.ThinkNmbr = 2;
        Do("wait 0.1");
        Assert.True(Find("PlacedObj").transform.GetChild(2).gameObject.activeSelf);
        Assert.True(Find("Canvas").transform.GetChild(2).gameObject.activeSelf);
        Assert.False(Find("Canvas").transform.GetChild(0).gameObject.activeSelf);
        // Red dropped at (-1.5, 0.5) colours Part0 pure red, while Part1 keeps a full green
        // channel.
        Do("drag Red -1.5 0.5");
        Assert.Equal(new Color(1f, 0f, 0f).ToString(), Get<SpriteRenderer>("Part0").color.ToString());
        Assert.Equal(1f, Get<SpriteRenderer>("Part1").color.g);
        // While Green is held, its first child draws at sorting order 56 and its second at 9. On
        // release the first drops back to 11.
        Player.Press("Green");
        var green = Find("Green").transform;
        Assert.Equal(56, green.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(9, green.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder);
        Player.Release();
        Assert.Equal(11, green.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder);
        Do("wait 0.6");
        Assert.Equal(new Vector3(-4f, -2.8f), At("Red"));
    }

    [Fact]
    public void PackingTheCartonAfterPaintingFinishesTheStage()
    {
        Open("11Painting");
        GameManager.Instance.ThinkNmbr = 1;
        Do("wait 0.1", "drag Blue 0 0.5", "tap NextBtn", "wait 0.1");
        Assert.Equal("12Packing", Application.loadedLevelName);
        // PlacedObj carries over into 12Packing, placed at (-3.5, -0.78) at 0.75 scale. The blue
        // part keeps its colour but loses its BoxCollider, Rigidbody and Coloring.
        var placed = Find("PlacedObj").transform;
        Assert.Equal(new Vector3(-3.5f, -0.78f), placed.position);
        Assert.Equal(0.75f, placed.localScale.x);
        var part = placed.GetChild(1).GetChild(1).gameObject;
        Assert.Equal(1f, part.GetComponent<SpriteRenderer>().color.b);
        Assert.Equal(0f, part.GetComponent<SpriteRenderer>().color.r);
        Assert.Null(part.GetComponent<BoxCollider>());
        Assert.Null(part.GetComponent<Rigidbody>());
        Assert.Null(part.GetComponent<Coloring>());
        Assert.True(Find("CartonsPlaced").transform.GetChild(1).gameObject.activeSelf);
        Do("wait 1");
        Assert.Equal(new Vector3(2f, 0f), At("Side"));
        // Each carton piece dropped on its outline is placed: the outline turns opaque and the
        // piece is hidden. After the third piece, NextBtn comes in.
        Do("drag Side -1 2", "wait 1.1");
        Assert.Equal(1f, Alpha("PSide"));
        Assert.False(Shown("Side"));
        Do("drag Lid 0.5 2", "wait 1.1", "drag Front 2 2", "wait 1.1");
        Assert.Equal(new Vector3(3.62f, -2.27f), At("NextBtn"));
        Celebrated();
        // NextBtn writes the next scene's name to the console and destroys PlacedObj.
        Assert.Contains("13CatchingTools", Output(() => Do("tap NextBtn")));
        Assert.Null(Find("PlacedObj"));
    }
}

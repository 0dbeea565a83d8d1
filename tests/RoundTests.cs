/*
 * Covers the tool-catching round, the till, the FluffMe brushing scene and SoundManager. It ends
 * with a full playthrough driven by the command lines in the README's first text block. Round
 * reads those lines, and the last test feeds them to Do one at a time. It records the item and
 * customer when 3Forest first loads, and checks the till state each time just before ReplayBtn is
 * tapped.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Support;

public class RoundTests
{
    [Fact]
    public void ToolsAppearWhileTheCatcherSlidesSideways()
    {
        Open("13CatchingTools");
        // TextCatch stands at y = 2.5 at 1.9 s and has risen to 5.42 by 3.1 s.
        Do("wait 1.9");
        Assert.Equal(2.5f, Find("TextCatch").transform.localPosition.y, 3);
        Do("wait 1.2");
        Assert.Equal(5.42f, Find("TextCatch").transform.localPosition.y, 3);
        // Select is lazy, so the four 0.04 s waits run only when Distinct enumerates it. Two or
        // more different x values show MovingObj is sliding.
        var xs = Enumerable.Range(0, 4).Select(_ => { Do("wait 0.04"); return At("MovingObj").x; });
        Assert.True(xs.Distinct().Count() > 1);
        // Clones Tool0 to Tool13 are searched by name. At least one must exist, and every one
        // found must sit at y = 3.
        var tools = Enumerable.Range(0, 14).Select(i => Find("Tool" + i + "(Clone)")).Where(t => t != null).ToList();
        Assert.NotEmpty(tools);
        Assert.All(tools, t => Assert.Equal(3f, t.transform.position.y, 3));
        // The catcher follows only the drag's x. Its y stays at -2.92.
        Do("drag Catcher 2 0");
        Assert.Equal(new Vector3(2f, -2.92f), At("Catcher"));
        Do("tap NextBtn");
        Assert.Equal("14CashRegister", Application.loadedLevelName);
    }

    [Fact]
    public void TheCatcherStaysInsideItsBounds()
    {
        Open("13CatchingTools");
        // Drags far out are clamped: x = 9 gives 5.57 and x = -9 gives -5.1, while y stays -2.92
        // either way.
        Do("wait 0.1", "drag Catcher 9 3");
        Assert.Equal(new Vector3(5.57f, -2.92f), At("Catcher"));
        Do("drag Catcher -9 -1");
        Assert.Equal(new Vector3(-5.1f, -2.92f), At("Catcher"));
    }

    [Fact]
    public void TheCustomerPaysAtTheTill()
    {
        Open("14CashRegister");
        GameManager.Instance.ThinkNmbr = 2;
        GameManager.Instance.ChrctrNmbr = 1;
        Do("wait 0.1");
        Assert.True(Find("Custs").transform.GetChild(1).gameObject.activeSelf);
        Assert.True(Find("CartonsPlaced").transform.GetChild(2).gameObject.activeSelf);
        // ThinkNmbr set before the wait must still be 2, so the till does not pick a new item.
        Assert.Equal(2, GameManager.Instance.ThinkNmbr);
        Assert.Contains("rating page", Output(() => Do("tap RateUs")));
        Player.Press("Money");
        Assert.True(Shown("Bill"));
        Assert.Equal(56, Get<SpriteRenderer>("Bill").sortingOrder);
        Player.MoveTo(new Vector3(0f, 0f));
        Player.Release();
        Assert.False(Shown("Bill"));
        Do("wait 0.6");
        Assert.Equal(new Vector3(3f, -2.5f), At("Money"));
        // Console output from both stretches is joined, so the "video ad" check passes whichever
        // stretch writes it.
        var said = Output(() => Do("tap Cash", "wait 0.2"));
        // After the tap, the Cash object's sprite, button and collider are all off, so it cannot
        // be tapped again.
        Assert.False(Get<SpriteRenderer>("Cash").enabled || Get<tk2dButton>("Cash").enabled || Get<BoxCollider>("Cash").enabled);
        Assert.True(Shown("Notes"));
        Do("wait 1.05");
        Assert.Equal(38.68f, Find("Note2").transform.rotation.eulerAngles.z, 2);
        said += Output(() => Do("wait 1"));
        Assert.False(Shown("Notes"));
        Assert.Equal(new Vector3(-9.53f, -0.8354f), At("Drawer"));
        Celebrated();
        Assert.Contains("video ad", said);
        Do("wait 1.3");
        Assert.Equal(new Vector3(-3.89f, -3.02f), At("NextBtn"));
        Do("tap HomeBtn");
        Assert.Equal("1MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void BrushingTheItemBringsTheNextButtonWhichAsksForAMissingScene()
    {
        Open("1MainMenu");
        // FluffMe is reached with "load" after opening the menu. The brush dropped at (0, -1) is
        // hidden and PBrush takes over.
        Do("load FluffMe", "wait 0.1", "drag Brush 0 -1", "wait 0.6");
        Assert.False(Shown("Brush"));
        Assert.True(Get<SpriteRenderer>("PBrush").enabled);
        Player.Press("PBrush");
        Assert.True(Get<AudioSource>("BrushSound").isPlaying);
        // A move to (3, 0) leaves PBrush at (1.68, -0.8), so its position is limited to a smaller
        // area.
        Player.MoveTo(new Vector3(3f, 0f));
        Assert.Equal(new Vector3(1.68f, -0.8f), At("PBrush"));
        // Sixteen moves alternating between x = -1 and x = 1 at y = -1.5 supply the brushing
        // motion the scene counts.
        for (int i = 0; i < 16; i++) Player.MoveTo(new Vector3(i % 2 == 0 ? -1f : 1f, -1.5f));
        Player.Release();
        Assert.False(Get<AudioSource>("BrushSound").isPlaying);
        Assert.False(Shown("BlowerSound"));
        Do("wait 0.7");
        Assert.Equal(new Vector3(3.62f, -2.47f), At("NextBtn"));
        Assert.Equal(new Vector3(6.5f, -1.24f), At("PBrush"));
        // NextBtn writes 7DressMe, but the loaded level stays FluffMe.
        Assert.Contains("7DressMe", Output(() => Do("tap NextBtn")));
        Assert.Equal("FluffMe", Application.loadedLevelName);
    }

    [Fact]
    public void HoldingTheBrushStillAddsNoProgress()
    {
        Open("FluffMe");
        Do("wait 0.1", "drag Brush 0 -1", "wait 0.6");
        Player.Press("PBrush");
        Do("wait 4");
        Player.Release();
        // Four seconds held still leave NextBtn off-screen at x = 10 and BlowerSound still active.
        Assert.Equal(10f, At("NextBtn").x);
        Assert.True(Shown("BlowerSound"));
    }

    [Fact]
    public void SoundManagerLoopsOneClipAndPlaysOthersOnce()
    {
        Open("1MainMenu");
        Do("wait 0.1");
        var manager = Get<SoundManager>("SoundManager");
        var audio = Get<AudioSource>("SoundManager");
        Assert.Same(manager, SoundManager.instance);
        // PlayLoop puts its clip on the AudioSource and plays it. PlaySound reports "once
        // CraneSound" without replacing that clip, and StopLoop stops playback and clears the
        // clip.
        manager.PlayLoop(manager.idletruck);
        manager.PlaySound(manager.CraneSound);
        Assert.Same(manager.idletruck, audio.clip);
        Assert.True(audio.isPlaying);
        Assert.Contains("once CraneSound", Player.Show("SoundManager"));
        manager.StopLoop(manager.idletruck);
        Assert.False(audio.isPlaying);
        Assert.Null(audio.clip);
        // A second SoundManager object becomes SoundManager.instance in place of the first.
        var second = UnityEngine.Object.Instantiate(Find("SoundManager"));
        Assert.Same(second.GetComponent<SoundManager>(), SoundManager.instance);
    }

    /// <summary>The commands of the README's round, its first text block.</summary>
    static string[] Round()
    {
        // Walks up from the test binaries' folder to the first folder holding README.md.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir.FullName, "README.md"))) dir = dir.Parent;
        var lines = File.ReadAllLines(Path.Combine(dir.FullName, "README.md"));
        // Returns the lines after the first line that is exactly "```text", up to the next line
        // that is exactly "```".
        return lines.SkipWhile(l => l != "```text").Skip(1).TakeWhile(l => l != "```").ToArray();
    }

    [Fact]
    public void TheReadmeRoundPlaysToTheTillWithTheChosenItemAndCustomerThenReplays()
    {
        Open("1MainMenu");
        int item = -1, customer = -1;
        foreach (var line in Round())
        {
            if (line == "tap ReplayBtn")
            {
                Assert.Equal("14CashRegister", Application.loadedLevelName);
                Assert.Equal(item, GameManager.Instance.ThinkNmbr);
                Assert.True(Find("Custs").transform.GetChild(customer).gameObject.activeSelf);
                Assert.True(Find("CartonsPlaced").transform.GetChild(item).gameObject.activeSelf);
                Assert.Equal(new Vector3(-3.89f, -3.02f), At("NextBtn"));
            }
            Do(line);
            // The item and customer are read once, right after 3Forest first loads, when selection
            // has already chosen them.
            if (item < 0 && Application.loadedLevelName == "3Forest")
            {
                item = GameManager.Instance.ThinkNmbr;
                customer = GameManager.Instance.ChrctrNmbr;
            }
        }
        // The round's closing ReplayBtn tap must return the game to 2Selection.
        Assert.Equal("2Selection", Application.loadedLevelName);
    }
}

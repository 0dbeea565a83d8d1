/*
 * Covers the main menu and the selection scene: the intro animation, the loading screen, the
 * privacy panel, the exit dialog, the console lines behind RateUs and MoreGames, and the customer
 * who walks in and picks an item. Most menu tests wait 4 s first, because the menu only reaches
 * its final spot after about 3.6 s.
 */
using UnityEngine;
using Xunit;
using static Support;

public class MenuTests
{
    [Fact]
    public void PlayShowsTheLoadingScreenWhichFillsItsBarThenOpensSelection()
    {
        Open("1MainMenu");
        Do("wait 0.5");
        Assert.True(Get<AudioSource>("BgSound").isPlaying);
        // At 0.5 s neither Logo nor Play may yet sit at these positions.
        Assert.NotEqual(new Vector3(-3.08f, 4f), Find("Logo").transform.localPosition);
        Assert.NotEqual(new Vector3(-0.48f, -5f), Find("Play").transform.localPosition);
        Do("wait 4", "tap Play", "wait 0.1");
        Assert.True(Shown("LoadingScreen"));
        Assert.False(Shown("MainMenu"));
        Assert.False(Shown("ExitDialog"));
        // About 1 s into loading the bar's clip width is 0.35 to 0.5. The scene is still 1MainMenu
        // at 2.2 s and becomes 2Selection by 2.6 s.
        Do("wait 1");
        Assert.InRange(Get<tk2dClippedSprite>("fill").ClipRect.width, 0.35f, 0.5f);
        Do("wait 1.2");
        Assert.Equal("1MainMenu", Application.loadedLevelName);
        Do("wait 0.4");
        Assert.Equal("2Selection", Application.loadedLevelName);
    }

    [Fact]
    public void StudioIntroScalesInOneAfterAnotherThenSlidesTheMenuIn()
    {
        Open("1MainMenu");
        // Kids reaches full scale by 0.6 s while Fun is still smaller. Studio follows by 1.6 s,
        // and MainMenu reaches the origin by 3.6 s.
        Do("wait 0.6");
        Assert.Equal(1f, Find("Kids").transform.localScale.x, 3);
        Assert.True(Find("Fun").transform.localScale.x < 1f);
        Do("wait 1");
        Assert.Equal(1f, Find("Studio").transform.localScale.x, 3);
        Assert.True(Get<tk2dSpriteAnimator>("HatAnim").Playing);
        Assert.NotEqual(new Vector3(0f, 0f), At("MainMenu"));
        Do("wait 2");
        Assert.Equal(new Vector3(0f, 0f), At("MainMenu"));
        Assert.Equal(new Vector3(-0.48f, -1.7f), At("Play"));
    }

    [Fact]
    public void PrivacyPanelHoldsPlayAndTheExitKeyUntilItsOkButton()
    {
        Open("1MainMenu");
        Do("wait 4", "tap privacybtn");
        Assert.True(Shown("Privacy"));
        Assert.False(Get<tk2dButton>("privacybtn").enabled);
        // While Privacy is open, Play and the escape key both do nothing: no loading screen
        // appears and ExitDialog stays at x = 20.
        Do("tap Play", "key escape", "wait 0.5");
        Assert.False(Shown("LoadingScreen"));
        Assert.Equal(20f, At("ExitDialog").x);
        Do("tap OK");
        Assert.False(Shown("Privacy"));
        Assert.True(Get<tk2dButton>("Play").enabled);
        Assert.True(Get<tk2dButton>("privacybtn").enabled);
        Do("key escape", "wait 0.5");
        Assert.Equal(0f, At("ExitDialog").x, 3);
    }

    [Fact]
    public void RateUsAndMoreGamesReachTheAdsWrapper()
    {
        Open("1MainMenu");
        Do("wait 4");
        Assert.Contains("rating page", Output(() => Do("tap RateUs")));
        Assert.Contains("more games", Output(() => Do("tap MoreGames")));
    }

    [Fact]
    public void ExitDialogSlidesInOnEscapeNoSendsItBackYesQuits()
    {
        Open("1MainMenu");
        // Escape slides ExitDialog to the origin, sets b_ExitDialogEnable and disables Play and
        // privacybtn. No reverses all of this, and Yes sets Engine.Quit.
        Do("wait 4", "key escape", "wait 0.4");
        Assert.Equal(new Vector3(0f, 0f), At("ExitDialog"));
        Assert.True(GameManager.Instance.b_ExitDialogEnable);
        Assert.False(Get<tk2dButton>("Play").enabled);
        Assert.False(Get<tk2dButton>("privacybtn").enabled);
        Do("tap No", "wait 0.4");
        Assert.Equal(new Vector3(20f, 0f), At("ExitDialog"));
        Assert.False(GameManager.Instance.b_ExitDialogEnable);
        Assert.True(Get<tk2dButton>("Play").enabled);
        Assert.True(Get<tk2dButton>("privacybtn").enabled);
        Do("key escape", "wait 0.4", "tap Yes");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void CustomerWalksInAndThinksOfTheItem()
    {
        Open("2Selection");
        Do("wait 0.1");
        int item = GameManager.Instance.ThinkNmbr, customer = GameManager.Instance.ChrctrNmbr;
        var custs = Find("Custs").transform;
        Assert.True(custs.GetChild(customer).gameObject.activeSelf);
        // 1 - customer picks the other customer, which assumes ChrctrNmbr is 0 or 1.
        Assert.False(custs.GetChild(1 - customer).gameObject.activeSelf);
        // Once tapped, the door disables itself and shows DoorOpen. At 5.3 s PlaySound is silent;
        // by 5.8 s the door is closed, the customer stands at (-0.42, 0) and the thought bubble is
        // at full scale with sound.
        Do("tap Door", "wait 1");
        Assert.False(Get<tk2dButton>("Door").enabled);
        Assert.Equal("DoorOpen", Get<SpriteRenderer>("Door").sprite.name);
        Do("wait 4.3");
        Assert.False(Get<AudioSource>("PlaySound").isPlaying);
        Do("wait 0.5");
        Assert.Equal("DoorClose", Get<SpriteRenderer>("Door").sprite.name);
        Assert.Equal(new Vector3(-0.42f, 0f), custs.localPosition);
        var think = Find("Thinks").transform.GetChild(item);
        Assert.True(think.gameObject.activeSelf);
        Assert.Equal(1f, think.localScale.x, 3);
        Assert.True(Get<AudioSource>("PlaySound").isPlaying);
        Do("wait 0.7");
        Assert.Equal(new Vector3(3.62f, -2.47f), At("NextBtn"));
        Celebrated();
        Do("tap NextBtn");
        Assert.Equal("3Forest", Application.loadedLevelName);
    }

    [Fact]
    public void TheItemNeverRepeatsTheOneBefore()
    {
        // Forty opens set the previous item to i % 4, covering each of 0 to 3 ten times. The new
        // pick must differ from it and stay within 0 to 3.
        for (int i = 0; i < 40; i++)
        {
            Open("2Selection");
            GameManager.Instance.ThinkNmbr = i % 4;
            Do("wait 0.02");
            Assert.NotEqual(i % 4, GameManager.Instance.ThinkNmbr);
            Assert.InRange(GameManager.Instance.ThinkNmbr, 0, 3);
        }
    }
}

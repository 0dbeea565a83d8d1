using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    [Fact]
    public void LoadingScreenFillsItsBarThenOpensLevelOne()
    {
        Engine.Reset();
        Engine.Scenes.Clear();
        Engine.Scenes.Add(("1MainMenu", () => { }));
        Engine.Scenes.Add(("2Selection", () => { }));
        new GameObject("Camera").AddComponent<Camera>();
        var screen = new GameObject("LoadingScreen");
        var loading = screen.AddComponent<loadingSceen>();
        loading.fill = new GameObject("fill");
        var bar = loading.fill.AddComponent<tk2dClippedSprite>();
        loading.menObj = new GameObject("MainMenu");
        loading.exitBox = new GameObject("ExitDialog");
        new GameObject("LogoL");

        for (int i = 0; i < 50; i++) Engine.Frame();
        Assert.InRange(bar.ClipRect.width, 0.35f, 0.45f);
        Assert.False(loading.menObj.activeSelf);
        Assert.Equal("1MainMenu", Application.loadedLevelName);
        for (int i = 0; i < 80; i++) Engine.Frame();
        Assert.Equal("2Selection", Application.loadedLevelName);
    }
}

/*
 * Checks the menu scene exactly as the base constructor leaves it: music, buttons, hover effects,
 * the background, render textures and the sling rope. Most tests drive it through Run commands
 * naming buttons, keys, sliders and pointer positions, then read the scene manager's sources or
 * objects found by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuMusicPlaysOnceAcrossMenuLoads()
    {
        // Reloading scene 0 must keep the same manager instance, and its music must keep playing
        // without a restart.
        var kept = Manager;
        Assert.Equal(MusicName.界面音乐循环.ToString(), kept.BackgroundMusic.clip.name);
        Assert.True(kept.BackgroundMusic.loop && kept.BackgroundMusic.isPlaying);
        SceneManager.LoadScene(0);
        Engine.Frame();
        Assert.Same(kept, Manager);
        Assert.True(kept.BackgroundMusic.isPlaying);
        Assert.NotNull(kept.gameObject);
    }

    [Theory]
    [InlineData("click StartBtn")]
    [InlineData("key P")]
    public void StartLoadsTheFirstLevelWithTheMusicPaused(string command)
    {
        // Clicking StartBtn and pressing P must both give the same result.
        Run(command);
        Assert.Equal(1, Engine.SceneIndex);
        Assert.False(Manager.BackgroundMusic.isPlaying);
        Assert.NotNull(RopeManager.instance);
    }

    [Fact]
    public void HelpPanelOpensAndCloses()
    {
        Run("click HelpBtn");
        Assert.True(Manager.helpPanel.activeSelf);
        Run("click CloseHelpBtn");
        Assert.False(Manager.helpPanel.activeSelf);
    }

    [Fact]
    public void ExitEndsTheRun()
    {
        Run("click ExitBtn");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SliderSetsBothEffectVolumes()
    {
        // A single slider sets both the effect source and the spit source.
        Run("slide FxSlider 0.3");
        Assert.Equal(0.3f, Manager.EffectMusic.volume);
        Assert.Equal(0.3f, Manager.TusiMusic.volume);
    }

    [Theory]
    [InlineData("StartBtn", 660)]
    [InlineData("HelpBtn", 535)]
    [InlineData("ExitBtn", 785)]
    public void HoverWidensTheHighlightAndLeaveShrinksItWhileTheDecorationSwings(string button, float width)
    {
        var highlight = Get<RectTransform>("Highlight");
        Run("hover " + button, "wait 0.24");
        // At 0.24 s the width must still be growing: above its resting 200 but short of the
        // target. It reaches the target by 0.5 s, and after leaving it shrinks back to 200 in
        // another 0.5 s.
        Assert.InRange(highlight.sizeDelta.x, 201, width - 1);
        Run("wait 0.26");
        Assert.Equal(width, highlight.sizeDelta.x, 0.01);
        Run("leave " + button, "wait 0.5");
        Assert.Equal(200, highlight.sizeDelta.x, 0.01);
        var decoration = Find("Decoration").transform;
        var swing = decoration.eulerAngles.z;
        Run("wait 0.1");
        // The decoration must still be moving after the hover ends.
        Assert.NotEqual(swing, decoration.eulerAngles.z);
    }

    [Fact]
    public void BackgroundFillsTheView()
    {
        Run("wait 0.02");
        var background = Find("Background").transform;
        Assert.Equal(2, background.localScale.x, 0.01);
        Assert.Equal(Vector3.zero, background.position);
    }

    [Fact]
    public void RenderTexturesTakeTheScreenSize()
    {
        var texture = Get<RTInitScript>("RTInit").list[0];
        Assert.Equal((1600, 900), (texture.width, texture.height));
    }

    [Fact]
    public void DecorationSwingsToMinus20AndBack()
    {
        var decoration = Find("Decoration").transform;
        Run("wait 0.6");
        // An angle of -20 degrees reads back as 340 from eulerAngles. The second check takes the
        // value % 360 so that both 0 and 360 pass.
        Assert.Equal(340, decoration.eulerAngles.z, 0.5);
        Run("wait 0.6");
        Assert.Equal(0, decoration.eulerAngles.z % 360, 0.5);
    }

    [Fact]
    public void HoverIsLogged()
    {
        var log = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(log);
        try { Run("hover HoverSpider"); }
        finally { Console.SetOut(stdout); }
        Assert.Contains("Hovering", log.ToString());
    }

    [Fact]
    public void SlingRopeHangsFollowsThePointerAndMovesItsEnd()
    {
        var line = Get<LineRenderer>("Sling");
        Run("wait 2");
        // Point 17 of the sling line is expected to sag below its other points. While the pointer
        // is held down, that same point moves to the pointer's position.
        Assert.True(line.GetPosition(17).y < 3, "hangs below its points");
        Run("down 0 1", "wait 0.5");
        Near(new Vector3(0, 1), line.GetPosition(17));
        Run("up 0 1", "right 2 1");
        Near(new Vector3(2, 1), Find("SlingEnd").transform.position);
    }
}

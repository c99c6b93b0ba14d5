/*
 * Checks play on the first level, which each test enters by clicking StartBtn after the base class
 * has loaded the menu. Input goes through Run and Shoot, and the tests then read thread state from
 * RopeManager.instance, objects found by name, and the scene manager's audio sources. Ropes and
 * Box1 look up their target again on every access, so they follow whatever instance or object is
 * current at that moment.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    public LevelTests() => Run("click StartBtn");

    static RopeManager Ropes => RopeManager.instance;
    static Transform Box1 => Find("Box1").transform;

    [Fact]
    public void ShotAttachesAThreadThatPullsTheBox()
    {
        Shoot(-8, 2, 5, 2);
        var thread = Assert.Single(Ropes.list);
        Assert.Same(Box1, thread.transform.parent);
        Assert.Equal(MusicName.吐丝音效.ToString(), Manager.TusiMusic.clip.name);
        Assert.True(Manager.TusiMusic.isPlaying);
        Run("wait 1");
        Assert.True(Box1.position.x < 4, "pulled toward the wall");
        var line = thread.lineR;
        float length = Vector3.Distance(line.GetPosition(0), line.GetPosition(1));
        // The drawn line is expected to be half a unit longer than currLong. The thread's collider
        // width must match that drawn length, not currLong.
        Assert.Equal(thread.currLong + 0.5f, length, 0.01);
        Assert.Equal(length, thread.myColliderUpdater.GetComponent<BoxCollider2D>().size.x, 0.01);
        Assert.Equal(length / 4, line.materials[0].GetTextureScale("_MainTex").x, 0.01);
    }

    [Fact]
    public void RefusedShotsMarkTheStart()
    {
        Shoot(-8, 2, 5, 2);
        // This shot and the one at y 4 are both asserted to be refused, because one thread still
        // remains. Each refusal moves the X marker to the start point of that drag.
        Shoot(-8, 2.5f, 5, -2);
        var x = Find("X");
        Assert.True(x.activeSelf);
        Near(new Vector3(-8, 2.5f), x.transform.position);
        Shoot(-8, 4, 5, 4);
        Near(new Vector3(-8, 4), x.transform.position);
        Assert.Single(Ropes.list);
    }

    [Fact]
    public void FourthThreadCutsTheOldest()
    {
        Shoot(-8, 2, 5, 2);
        var oldest = Ropes.list[0];
        Shoot(-8, 0, 5, 2);
        Shoot(-8, -2, 5, -2);
        // Four accepted shots leave three threads, with the first one removed from the list.
        Shoot(-8, -4, 5, -2);
        Assert.Equal(3, Ropes.count);
        Assert.DoesNotContain(oldest, Ropes.list);
        // The local variable still holds a reference, so Assert.Null would fail here. Comparing
        // with == is what reports the object as destroyed.
        Assert.True(oldest == null, "destroyed");
        Assert.Equal(MusicName.蛛丝绷断音效.ToString(), Manager.EffectMusic.clip.name);
    }

    [Fact]
    public void DraggingTowardTheWallShortensTheThread()
    {
        Shoot(-8, 2, 5, 2);
        var thread = Ropes.list[0];
        // Dragging along the thread from x 0 to x -4 must bring targetLong down to 10.5 minus 2.
        Run("wait 2", "down 0 2", "move -4 2");
        Assert.Equal(10.5f - 2, thread.targetLong, 0.01);
        var pull = Manager.EffectMusic.clip;
        Assert.Equal(MusicName.拉扯循环音效.ToString(), pull.name);
        Assert.True(Manager.EffectMusic.loop && Manager.EffectMusic.isPlaying);
        Run("move -20 2");
        // Dragging much further keeps the same looping clip instead of restarting it. The target
        // stays clamped at MinExpectation.
        Assert.Same(pull, Manager.EffectMusic.clip);
        Assert.Equal(thread.MinExpectation, thread.targetLong);
        Run("up -20 2");
        // Releasing the drag is what stops the pull loop.
        Assert.False(Manager.EffectMusic.isPlaying);
    }

    [Fact]
    public void DoubleTapCutsAThread()
    {
        Shoot(-8, 2, 5, 2);
        // The tap lands at (-4, 2), on the segment between the wall point (-8, 2) and the box at
        // (5, 2). It comes 0.1 s after the shot's release.
        Run("wait 0.1", "tap -4 2");
        Assert.Empty(Ropes.list);
        Assert.Equal(MusicName.蛛丝绷断音效.ToString(), Manager.EffectMusic.clip.name);
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(6, 1)]
    public void GuidedLevelsDropTheBoxesHit(int level, float secondBoxGravity)
    {
        LoadLevel(level);
        Shoot(-8, 2, 5, 2);
        Shoot(-8, -2, 5, -2);
        Assert.Equal(1, Get<Rigidbody2D>("Box1").gravityScale);
        Assert.Equal(secondBoxGravity, Get<Rigidbody2D>("Box2").gravityScale);
    }

    [Fact]
    public void BoxKeptOnTheWinPointWins()
    {
        var detector = Get<GameWinPointDetector>("WinPoint");
        Box1.position = new Vector3(-1, 2);
        Run("wait 0.5");
        Assert.False(detector.isWin);
        Assert.True(Find("Check").activeSelf);
        // A half-full bar after 0.5 s means the hold fills over about one second. The further 0.6
        // s then pushes it past that point, into a win.
        Assert.Equal(0.5f, Get<UnityEngine.UI.Image>("Bar").fillAmount, 0.03);
        Run("wait 0.6");
        Assert.True(detector.isWin);
        Assert.True(Find("Next").activeSelf);
        Assert.False(Find("Check").activeSelf);
        Run("wait 1.1");
        // Another 1.1 s lets the fade reach white, the camera material's gloss fall to 0 and the
        // in-game background loop start.
        Assert.Equal(Color.white, Get<SpriteRenderer>("Fade").color);
        Assert.Equal(0, RopeCamera.instance.material.GetFloat("_Glossiness"));
        Assert.Equal(MusicName.游戏背景循环.ToString(), Manager.BackgroundMusic.clip.name);
        Assert.True(Manager.BackgroundMusic.isPlaying);
    }

    [Fact]
    public void SpacePlaysTheWinEffect()
    {
        Run("key Space", "wait 1.1");
        Assert.Equal(0, RopeCamera.instance.material.GetFloat("_Glossiness"));
        Assert.Equal(MusicName.游戏背景循环.ToString(), Manager.BackgroundMusic.clip.name);
    }

    [Fact]
    public void PanelButtonsLoadTheNextLevelOrTheMenu()
    {
        Run("click NextBtn");
        // From level 1, NextBtn loads scene 2. QuitBtn then returns to scene 0 with the menu loop
        // playing again.
        Assert.Equal(2, Engine.SceneIndex);
        Run("click QuitBtn");
        Assert.Equal(0, Engine.SceneIndex);
        Assert.Equal(MusicName.界面音乐循环.ToString(), Manager.BackgroundMusic.clip.name);
        Assert.True(Manager.BackgroundMusic.isPlaying);
    }

    [Fact]
    public void FallenBoxReturnsToItsSpawnPoint()
    {
        Box1.position = new Vector3(0, -5);
        Run("wait 0.02");
        // One 0.02 s frame below the level is enough to put the box back at its starting point (5,
        // 2).
        Assert.Equal(new Vector3(5, 2), Box1.position);
    }
}

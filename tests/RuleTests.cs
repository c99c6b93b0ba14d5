/*
 * Checks the game's rules directly, sometimes setting public fields on the detector or thread
 * before letting time run. RuleTests covers the music rules from the menu scene, while the other
 * tests first click StartBtn to enter level 1.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void EffectMusicKeepsAPlayingLoopAndPausesOnlyThePull()
    {
        Manager.PlayEffectMusic(MusicName.拉扯循环音效, true);
        var pull = Manager.EffectMusic.clip;
        // Asking again for the loop that is already playing keeps the same clip, and so does a
        // one-shot spit request.
        Manager.PlayEffectMusic(MusicName.拉扯循环音效, true);
        Assert.Same(pull, Manager.EffectMusic.clip);
        Manager.PlayEffectMusic(MusicName.吐丝音效);
        Assert.Same(pull, Manager.EffectMusic.clip);
        Manager.OverStringEffectMusic();
        Assert.False(Manager.EffectMusic.isPlaying);
        Manager.PlayEffectMusic(MusicName.蛛丝绷断音效);
        // OverStringEffectMusic pauses the pull loop but leaves the snap sound playing.
        Manager.OverStringEffectMusic();
        Assert.True(Manager.EffectMusic.isPlaying);
    }

    /// <summary>
    /// needAngle accepts 10 degrees but rejects 45, and needAngle4 accepts 90 but rejects 45. With
    /// neither flag set, any angle counts.
    /// </summary>
    [Theory]
    [InlineData(true, false, 10, true)]
    [InlineData(true, false, 45, false)]
    [InlineData(false, true, 90, true)]
    [InlineData(false, true, 45, false)]
    [InlineData(false, false, 45, true)]
    public void WinNeedsTheBoxAlignedAsTheDetectorAsks(bool needAngle, bool needAngle4, float boxAngle, bool counts)
    {
        Run("click StartBtn");
        var detector = Get<GameWinPointDetector>("WinPoint");
        detector.needAngle = needAngle;
        detector.needAngle4 = needAngle4;
        var box = Find("Box1").transform;
        box.position = detector.transform.position;
        box.eulerAngles = new Vector3(0, 0, boxAngle);
        Run("wait 0.2");
        // A box that counts is shown by the hold timer t having started.
        Assert.Equal(counts, detector.t > 0);
    }

    [Fact]
    public void WinCountRestartsWhenTheBoxLeaves()
    {
        Run("click StartBtn");
        var detector = Get<GameWinPointDetector>("WinPoint");
        var box = Find("Box1").transform;
        box.position = detector.transform.position;
        Run("wait 0.6");
        box.position = new Vector3(5, 2);
        Run("wait 0.02");
        // Leaving for a single frame resets t to 0. A second 0.6 s stay is therefore not enough to
        // win.
        Assert.Equal(0, detector.t);
        box.position = detector.transform.position;
        Run("wait 0.6");
        Assert.False(detector.isWin);
    }

    [Fact]
    public void ThreadPullsOnlyWhileLongerThanItsTarget()
    {
        Run("click StartBtn");
        Shoot(-8, 2, 5, 2);
        var thread = RopeManager.instance.list[0];
        thread.targetLong = thread.currLong + 0.1f;
        Run("wait 1");
        // A target just above the current length leaves the box still at x 5. A target just below
        // it pulls the box toward the wall.
        Assert.Equal(5, Find("Box1").transform.position.x, 0.001);
        thread.targetLong = thread.currLong - 0.1f;
        Run("wait 1");
        Assert.True(Find("Box1").transform.position.x < 4.95f);
    }
}

/*
 * Plays the game end to end under xUnit. Each test calls Scenes.Open, which boots a fresh world,
 * then drives it with the player's own text commands, or sets fields and calls Player.Frame
 * directly. It then checks scene names, component fields and the printed output. Time moves 0.02
 * per frame, so wait S runs S / 0.02 frames, rounded, and click, set and key each run one more.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens a scene through the start and plays it with the player's commands.</summary>
public class GameTests
{
    static string Do(string line) => Player.Do(line);
    /// <summary>
    /// GameObject.Find passes over inactive and destroyed objects, so a hidden one gives null and
    /// this throws.
    /// </summary>
    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static SoundManager Sound => Find<SoundManager>("サウンドマネージャー");
    static SceneManager Scene => Find<SceneManager>("シーンマネージャー");

    static GamePlay Game()
    {
        Scenes.Open("ゲームプレイ");
        return Find<GamePlay>("GamePlay");
    }

    static GameSystem Systems()
    {
        Scenes.Open("ゲームシステム");
        return Find<GameSystem>("GameSystem");
    }

    static StringWriter Errors()
    {
        var errors = new StringWriter();
        // Debug.LogError writes to Console.Error, so this must come before the step that logs, and
        // the redirect stays in place for later tests.
        global::System.Console.SetError(errors);
        return errors;
    }

    [Fact]
    public void TitleLoopsItsMusicAndItsButtonGoesThroughLoadingToSetumei()
    {
        Scenes.Open("0");
        var music = Sound.audio[0];
        Assert.Equal(("clip 4", true, true), (music.clip.name, music.loop, music.isPlaying));
        // ローディング is current right after the click, as a load asked for during a frame is built at
        // its end.
        Do("click");
        Assert.Equal("ローディング", Player.scene);
        Do("wait 0.1");
        Assert.Equal("説明", Player.scene);
    }

    [Fact]
    public void SetumeiButtonGoesToGamePlayWithTheNoteCountRestarted()
    {
        Scenes.Open("説明");
        // Set to 7 so the check below shows the count restarted.
        Notes.count = 7;
        Do("click");
        Do("wait 0.1");
        Assert.Equal("ゲームプレイ", Player.scene);
        Assert.Equal(0, Notes.count);
    }

    [Fact]
    public void LoadingOpenedAloneLogsTheMissingTargetAndGrowsItsDots()
    {
        var errors = Errors();
        Scenes.Open("ローディング");
        Assert.Contains("not in the build list", errors.ToString());
        Do("wait 1");
        Assert.Equal(".", Find<Text>("tenten").text);
        Do("wait 2");
        Assert.Equal("....", Find<Text>("tenten").text);
        Assert.Equal("ローディング", Player.scene);
    }

    [Fact]
    public void MusicFollowsTheVolumeAndHateRisesFromFiftyAndFallsBelow()
    {
        var gp = Game();
        Do("set onryoSlider 50");
        Assert.Equal(0.5f, Sound.audio[0].volume);
        // The set frame and these 49 make 50 frames, one second.
        Do("wait 0.98");
        Assert.Equal(5, gp.hateSlider.value, 3);
        Do("set onryoSlider 49");
        // One set frame and 24 more make 25 frames, half a second.
        Do("wait 0.48");
        Assert.Equal(5 - 2.55, gp.hateSlider.value, 3);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(2, 0)]
    public void AJumpOverFortyWithinTwoSecondsCostsThePenaltyAndShowsPena(float pause, float cost)
    {
        var gp = Game();
        // With the handle at y 0, notes near the guide's y of 150 pass it untouched and score
        // nothing.
        Do("set onteiSlider 0");
        Do("set onryoSlider 10");
        // wait 0 runs no frames, so the jump from 10 to 80 comes one frame after the 10; wait 2
        // puts 100 frames between them.
        Do("wait " + pause);
        Do("set onryoSlider 80");
        Assert.Equal(-cost, gp.scoreSlider.value);
        Assert.Equal(cost > 0, GameObject.Find("pena") != null);
        Do("wait 1");
        Assert.Null(GameObject.Find("pena"));
    }

    [Fact]
    public void FriendStartsAtHighHateWithAVoiceAndWalksWithFootsteps()
    {
        var gp = Game();
        gp.hateSlider.value = 90;
        // Five frames; every one-shot played in them is listed in this single printout, which then
        // clears them.
        var shown = Do("wait 0.1");
        Assert.False(gp.friend.standby);
        Assert.Contains("one-shot clip 6", shown);
        Assert.Contains(shown.Contains("image drink") ? "image drink" : "image toire", shown);
        Assert.Equal(10, GameObject.Find("asioto").transform.localPosition.x);
        Assert.Equal((0.3f, true), (Sound.audio[1].volume, Sound.audio[1].isPlaying));
        Do("wait 1.1");
        Assert.Equal(1f, Sound.audio[1].volume);
    }

    [Fact]
    public void FriendTurnsPastReturnDistanceAndStopsOnStandbyBack()
    {
        var gp = Game();
        Do("menu friend FrinendStart");
        float farthest = 0;
        // Up to 1000 frames, 20 seconds, stopping at standby; the highest x is taken every frame
        // because only the end position remains afterwards.
        for (int i = 0; i < 1000 && !gp.friend.standby; i++)
        {
            Player.Frame();
            farthest = global::System.Math.Max(farthest, gp.friend.transform.position.x);
        }
        Assert.InRange(farthest, 112, 114);
        Assert.True(gp.friend.transform.position.x <= 0);
        Assert.Equal(50, gp.friend.friendSpeed);
        Assert.False(Sound.audio[1].isPlaying);
        Assert.Null(GameObject.Find("asioto"));
    }

    [Fact]
    public void LoudSingingEndsInGameOverAndItsButtonGoesToTheTitle()
    {
        var gp = Game();
        Do("set onryoSlider 100");
        // 1000 frames with one printout at the end, so one-shots and moves from any of them appear
        // in this text.
        var shown = Do("wait 20");
        Assert.True(gp.gameOverFlag);
        // The door line appears only once the door has moved or turned, since Load clears every
        // moved flag after building.
        foreach (var seen in new[] { "door at (100, 0, 0) turned (0, 90, 0)", "Bikkuri=True", "text gameover: GAME OVER", "button btn", "one-shot clip 0", "one-shot clip 2" })
        {
            Assert.Contains(seen, shown);
        }
        Do("click");
        Do("wait 0.1");
        Assert.Equal("タイトル", Player.scene);
    }

    [Theory]
    [InlineData(9, 80, false)]
    [InlineData(16, 80, false)]
    [InlineData(12, 79, false)]
    [InlineData(12, 80, true)]
    public void GameOverOnlyOnceTenToFifteenPastTheDoorAtHateEighty(float past, float hate, bool over)
    {
        var gp = Game();
        // Speed 0 holds the friend at 100 + past, e.g. 112, which is 12 past the door at 100.
        gp.friend.friendSpeed = 0;
        gp.friend.transform.localPosition = new Vector3(100 + past, 0, 0);
        gp.onryoSlider.value = 100;
        gp.hateSlider.value = hate;
        Do("wait 0.04");
        Assert.Equal(over, gp.gameOverFlag);
        Assert.Equal(over, Player.Show().Contains("door at (100, 0, 0) turned (0, 90, 0)"));
    }

    [Fact]
    public void ANoteCaughtByThePitchHandleIsCountedAndScoredAtTheVolume()
    {
        var gp = Game();
        Do("wait 1.1");
        var note = GameObject.Find("notes(Clone)");
        // Slider and canvas both sit at y 0, so this value puts the handle at the note's y, at x
        // 200 in its path.
        Do("set onteiSlider " + note.transform.position.y);
        var shown = Do("wait 2");
        // The Object == operator makes a destroyed object equal null.
        Assert.True(note == null);
        Assert.Equal(1, Notes.count);
        Assert.Equal(0.3, gp.scoreSlider.value, 3);
        Assert.Contains("one-shot clip 5", shown);
    }

    [Fact]
    public void TheGuideKeepsItsFixedPatternForChangRandomTimeOfEachGame()
    {
        Game();
        Do("set onryoSlider 100");
        // 1550 frames, past changRandomTime of 30; at volume 100 the game is also over, so its
        // button is the one active to click.
        Do("wait 31");
        Assert.True(Find<Guide>("guide").randam);
        // The three clicks go from game over to タイトル, from タイトル through ローディング to 説明, and from 説明
        // to ゲームプレイ, each followed by 5 frames.
        Do("click");
        Do("wait 0.1");
        Do("click");
        Do("wait 0.1");
        Do("click");
        Do("wait 0.1");
        Assert.Equal("ゲームプレイ", Player.scene);
        Assert.False(Find<Guide>("guide").randam);
    }

    [Theory]
    [InlineData(200)]
    [InlineData(-200)]
    public void ANoteLeavingItsDistanceEitherWayIsDestroyedAndCounted(float speed)
    {
        Game();
        Do("set onteiSlider 0");
        Find<Guide>("guide").notes.GetComponent<Notes>().speed = speed;
        Do("menu guide shoot");
        var note = GameObject.Find("notes(Clone)");
        // 120 frames, 2.4 seconds, short of the 2.5 that distance 500 takes at speed 200 either
        // way; the next 10 frames pass it.
        Do("wait 2.4");
        Assert.Equal(0, Notes.count);
        Do("wait 0.2");
        Assert.True(note == null);
        Assert.Equal(1, Notes.count);
    }

    [Fact]
    public void AHundredNotesEndInTheResultWithTheScore()
    {
        var gp = Game();
        Do("set onryoSlider 10");
        Do("wait 110");
        Assert.Equal("リザルト", Player.scene);
        // gp still refers to the GamePlay destroyed by the load; its slider keeps the score it
        // ended with.
        Assert.Equal(gp.scoreSlider.value, Scene.score);
        Assert.Equal(Scene.score.ToString(), Find<Text>("score").text);
    }

    [Fact]
    public void AHundredNotesAfterGameOverStayInGamePlay()
    {
        var gp = Game();
        gp.gameOverFlag = true;
        Notes.count = 100;
        Do("wait 0.1");
        Assert.Equal("ゲームプレイ", Player.scene);
    }

    [Fact]
    public void ResultShowsTheScorePlaysItsClipStopsTheMusicAndGoesToTheTitle()
    {
        Scenes.Open("0");
        // From the title scene the result is entered directly, with 42 as the score it shows.
        Scene.Change("リザルト", 42);
        var shown = Do("wait 0.1");
        Assert.Equal("42", Find<Text>("score").text);
        Assert.Contains("one-shot clip 1", shown);
        Assert.False(Sound.audio[0].isPlaying);
        Do("click");
        Do("wait 0.1");
        Assert.Equal("タイトル", Player.scene);
    }

    [Theory]
    [InlineData(-5, "")]
    [InlineData(0, "あなた…ど")]
    [InlineData(79, "音痴にして")]
    [InlineData(80, "おめでとう")]
    public void ResultGivesTheVerdictOfTheScoresBand(float score, string verdict)
    {
        Scenes.Open("0");
        Scene.Change("リザルト", score);
        Do("wait 0.1");
        var tx = Find<Text>("tx").text;
        // Only up to the first five characters are compared; Min keeps a text shorter than five
        // from throwing.
        Assert.Equal(verdict, tx.Substring(0, global::System.Math.Min(5, tx.Length)));
    }

    [Fact]
    public void GameSystemRaisesScoreAndHateWhenLoudAndSetsTheMusicVolume()
    {
        var gs = Systems();
        Do("set controlSlider 90");
        Do("wait 5");
        Assert.True(gs.scoreSlider.value > 5 && gs.hateSlider.value > 25);
        Assert.Equal(0.9f, Find<AudioSource>("ongaku").volume);
    }

    [Theory]
    [InlineData(90, 2, 10)]
    [InlineData(60, 1, 5)]
    [InlineData(45, 0, -5)]
    [InlineData(40, 0, -15)]
    [InlineData(20, 0, -10)]
    public void GameSystemBandsSetTheRatesOfScoreAndHate(float control, float scorePerSecond, float hatePerSecond)
    {
        var gs = Systems();
        // Three seconds first, so the jump from 0 to the control value below is not charged; the
        // expected rates carry no penalty.
        Do("wait 3");
        gs.scoreV = 50;
        gs.hateV = 50;
        Do("set controlSlider " + control);
        // 50 frames with the set make one second, so each value moves by its rate: at 90 upScoreV
        // 2 and upHateV 10, at 60 SupScoreV 1 and SupHateV 5.
        Do("wait 0.98");
        Assert.Equal(50 + scorePerSecond, gs.scoreV, 3);
        Assert.Equal(50 + hatePerSecond, gs.hateV, 3);
    }

    [Theory]
    [InlineData(0, 5)]
    [InlineData(3.1, 0)]
    public void GameSystemChargesAJumpOverFortyWithinThreeSeconds(float pause, float cost)
    {
        var gs = Systems();
        Do("wait 3");
        Do("set controlSlider 10");
        Do("wait " + pause);
        Do("set controlSlider 60");
        // The one frame at 60 adds SupScoreV 1 × 0.02 to scoreV, and a charged jump takes the
        // penalty 5 off it.
        Assert.Equal(0.02 - cost, gs.scoreV, 3);
    }

    [Fact]
    public void GameSystemClampsHateBothWaysAndScoreOnlyAtTheMaximum()
    {
        var gs = Systems();
        gs.scoreV = gs.hateV = 150;
        Do("wait 0.02");
        // One frame clamps both to 100; at -20 only hate is raised, to 0.
        Assert.Equal((100f, 100f), (gs.scoreV, gs.hateV));
        gs.scoreV = gs.hateV = -20;
        Do("wait 0.02");
        Assert.Equal((-20f, 0f), (gs.scoreV, gs.hateV));
    }

    [Fact]
    public void ReturnLoadsTheSceneOfNextScene()
    {
        Systems();
        Do("key Return");
        // The key's own frame loads nextScene 0, タイトル, at its end.
        Assert.Equal("タイトル", Player.scene);
    }

    [Fact]
    public void InstanceFindsTheRunningManagers()
    {
        Scenes.Open("0");
        Assert.Same(Scene, SceneManager.Instance);
        Assert.Same(Sound, SoundManager.Instance);
    }

    [Fact]
    public void InstanceLogsAnErrorAndIsNullWithoutAManager()
    {
        Scenes.Open("0");
        Assert.NotNull(SceneManager.Instance);
        // Destroy only queues the object; the Frame that follows marks it destroyed.
        UnityEngine.Object.Destroy(GameObject.Find("シーンマネージャー"));
        Player.Frame();
        var errors = Errors();
        Assert.Null(SceneManager.Instance);
        Assert.Contains("SceneManageris nothing", errors.ToString());
    }

    [Fact]
    public void EditorMenuItemsRunFromTheMenuCommand()
    {
        var gp = Game();
        var guide = GameObject.Find("guide").transform;
        float y = guide.position.y;
        Do("menu friend FrinendStart");
        Assert.False(gp.friend.standby);
        Assert.Contains("door at (100, 0, 0) turned (0, 90, 0)", Do("menu door open"));
        Do("menu guide shoot");
        Assert.NotNull(GameObject.Find("notes(Clone)"));
        Do("menu guide up");
        Assert.Equal(y + 1, guide.position.y, 3);
        Do("menu guide down");
        Assert.Equal(y, guide.position.y, 3);
    }
}

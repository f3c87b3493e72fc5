/*
 * Drives the example host under xUnit: each test restarts the engine, types commands through
 * Program.Run, and then asserts on the scene index, prefs, time scale and the words of the last
 * status line. Engine, PlayerPrefs and LevelController.levelSelected are static and shared, so
 * parallel runs are turned off. Because the status is split on spaces, Contains matches whole
 * words only: "Level3" means an active object of that name, and Text objects appear as name=text.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the scenes that example/ builds, through its typed commands.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts at scene 0 with empty prefs;
    /// levelSelected is static and has to be reset by hand.
    /// </summary>
    public GameTests()
    {
        Engine.Start(Program.Build);
        LevelController.levelSelected = 0;
    }

    /// <summary>Runs the commands and answers the words of the last status line, active objects among them.</summary>
    static string[] Run(params string[] commands) => commands.Select(Program.Run).ToList().Last().Split(' ');

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void LoadingScreenPassesToTheStartPageAfterSevenSeconds()
    {
        // 69 frames reach 6.9 s and three more reach 7.2 s; a load requested in one frame is
        // applied at the start of the next.
        Run("wait 6.9");
        Assert.Equal(0, Scene);
        Run("wait 0.3");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void MusicKeepsTheFirstPlayerAcrossScenes()
    {
        // Single also fails if a second SM object stays active after the loads.
        var first = GameObject.FindGameObjectsWithTag("SM").Single();
        Run("load 1", "load 2");
        Assert.Same(first, GameObject.FindGameObjectsWithTag("SM").Single());
    }

    [Fact]
    public void LevelPageUnlocksUpToTheLevelAfterCurrentLevel()
    {
        // CurrentLevel 3 is expected to unlock buttons 2 to 4 only, so clicking 5 reports it
        // locked and stays on scene 2.
        Run("pref CurrentLevel 3", "load 2", "click 5");
        Assert.Equal(2, Scene);
        for (var k = 2; k <= 10; k++) Assert.Equal(k <= 4, GameObject.Find($"{k}").GetComponent<Button>().interactable);
    }

    [Fact]
    public void LoadLevelShowsLoadingThenTheGameOnThatLevel_BackGoesToTheStartPage()
    {
        Run("load 2");
        // Called directly, without a frame, so Loading and levelSelected are checked before the
        // load runs; index 2 is Level3.
        GameObject.Find("LevelPage").GetComponent<LevelController>().LoadLevel(2);
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Equal(2, LevelController.levelSelected);
        Assert.Contains("Level3", Run("wait 0.1"));
        Assert.Equal(3, Scene);
        Run("load 2", "click Back");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void GamePlacesPlayerAndCompanionAndCountsOnlyTheSelectedLevel()
    {
        // CurrentLevel 2 unlocks button 3, which is level index 2; Build puts its spawns at (2, 0,
        // 0) and (2, 0, 2), and its three enemies give Total.
        Run("pref CurrentLevel 2", "pref Companion 1", "load 2", "click 3");
        Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("Player").transform.position);
        Assert.Equal(new Vector3(2, 0, 2), GameObject.Find("Companion").transform.position);
        Assert.Equal("3", GameObject.Find("Total").GetComponent<Text>().text);
        Assert.DoesNotContain("Companion", Run("pref Companion 0", "click PauseBtn", "click Replay"));
    }

    [Fact]
    public void HelpPagesShowUntilDone()
    {
        Assert.Contains("HelpPanel", Run("load 2", "click 1"));
        Assert.Contains("Help2", Run("click HelpNext"));
        Assert.DoesNotContain("HelpPanel", Run("click Done"));
        Assert.Equal(1, PlayerPrefs.GetInt("Help"));
        Assert.DoesNotContain("HelpPanel", Run("click PauseBtn", "click Replay"));
    }

    [Fact]
    public void WinShowsClearPanelAfterADelay_RaisesCurrentLevelOnlyFromTheHighest_ReplayPlaysItAgain()
    {
        // The clear panel is expected between 1.4 and 1.6 s after the only enemy dies; the replay
        // with Review 1 shows no prompt and leaves CurrentLevel at 1.
        Assert.DoesNotContain("ClearPanel", Run("load 2", "click 1", "kill", "wait 1.4"));
        var shown = Run("wait 0.2");
        Assert.Contains("ClearPanel", shown);
        Assert.Contains("Review", shown);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("Level1", Run("click Replay"));

        shown = Run("pref Review 1", "load 2", "click 1", "kill", "wait 2");
        Assert.Contains("ClearPanel", shown);
        Assert.DoesNotContain("Review", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void LossShowsFailPanelThreeSecondsAfterHealthRunsOut()
    {
        // The fail panel is expected between 2.9 and 3.1 s after health reaches 0.
        Assert.DoesNotContain("FailPanel", Run("load 2", "click 1", "health 0", "wait 2.9"));
        Assert.Contains("FailPanel", Run("wait 0.2"));
    }

    [Fact]
    public void ReviewNoHidesThePrompt_YesRecordsTheReview()
    {
        Assert.DoesNotContain("Review", Run("load 2", "click 1", "kill", "wait 2", "click No"));
        // A key never set reads as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Review"));
        Assert.DoesNotContain("Review", Run("click Replay", "kill", "wait 2", "click Yes"));
        Assert.Equal(1, PlayerPrefs.GetInt("Review"));
    }

    [Fact]
    public void PauseFreezesTimeUntilResume()
    {
        Assert.Contains("PausePanel", Run("load 2", "click 1", "click PauseBtn"));
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("PausePanel", Run("click Resume"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PanelButtonsNavigate()
    {
        Assert.Contains("Level3", Run("pref CurrentLevel 2", "load 2", "click 3", "click PauseBtn", "click Replay"));
        Run("click PauseBtn", "click Level");
        Assert.Equal(2, Scene);
        Run("click 1", "kill", "wait 2", "click Next");
        Assert.Equal(2, Scene);
        Run("click 1", "click PauseBtn", "click Home");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void GiftKnifeShowsOnlyWhenKnifeIsOne()
    {
        Assert.DoesNotContain("Knife", Run("load 2", "click 1"));
        Assert.Contains("Knife", Run("pref Knife 1", "click PauseBtn", "click Replay"));
    }
}

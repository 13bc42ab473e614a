/*
 * Checks the in-level UI flow in UIStoryManager: pausing and resuming, moving between the Level
 * and Start scenes, and dialogs that keep enemies from spawning until they are dismissed. Each
 * test starts a level through PlayLevel, calls the manager's button handlers directly, and steps
 * frames with UnityHost.Step so that scene loads and reactivated objects take effect before the
 * asserts run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class UiTests : GameTest
{
    /// <summary>
    /// Reads the name of the active scene after each load.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void PauseFreezesTheGameAndItsTapsUntilResume()
    {
        var spawner = PlayLevel(4);
        ClearField();
        var zombie = Spawn(spawner.allZombie[0], 0, 0);
        var story = Find<UIStoryManager>();
        var bg = GameObject.FindGameObjectWithTag("BGCanvas").GetComponent<Canvas>();
        // The button's first child is passed to both ButtonDown and Pause, and the pause hides it.
        var pressed = Named(GameObject.FindGameObjectWithTag("Canvas"), "PauseButton").transform.GetChild(0).gameObject;
        story.ButtonDown(pressed);
        story.Pause(pressed);
        Assert.False(pressed.activeSelf);
        Assert.True(story.pauseDialog.activeSelf);
        // Pausing sets the time scale to 0, moves the background canvas to sorting layer "4" and
        // pauses audio.
        Assert.Equal((0f, "4", true), (Time.timeScale, bg.sortingLayerName, AudioListener.pause));
        float y = zombie.transform.position.y;
        // While paused, a tap doesn't kill the zombie, and half a second doesn't move it.
        Player.Tap(zombie.transform.position);
        Wait(0.5f);
        Assert.True(zombie != null);
        Assert.Equal(y, zombie.transform.position.y);
        story.Resume();
        // Resume reverses each of these, putting the canvas back on layer "2".
        Assert.Equal((1f, "2", false), (Time.timeScale, bg.sortingLayerName, AudioListener.pause));
        Assert.False(story.pauseDialog.activeSelf);
        Player.Tap(zombie.transform.position);
        Assert.True(zombie == null);
    }

    [Fact]
    public void RestartNextLevelAndMenuLevelLoadTheirScenes()
    {
        PlayLevel(4);
        var first = CheckHeart.instanceCheckHeart;
        // Restart reloads the same level as a fresh scene, shown by a new CheckHeart instance.
        Find<UIStoryManager>().Restart();
        UnityHost.Step(Player.Frame);
        Assert.Equal(("Level", 4), (Scene, UIManager.level));
        Assert.NotSame(first, CheckHeart.instanceCheckHeart);
        Find<UIStoryManager>().NextLevel();
        UnityHost.Step(Player.Frame);
        Assert.Equal(("Level", 5), (Scene, UIManager.level));
        // MenuLevel needs two frames before Start is active, and it opens on the level table with
        // start1 hidden.
        Find<UIStoryManager>().MenuLevel();
        UnityHost.Step(Player.Frame);
        UnityHost.Step(Player.Frame);
        var menu = Find<UIManager>();
        Assert.Equal("Start", Scene);
        Assert.True(menu.tableLevel.activeSelf);
        Assert.False(menu.start1.activeSelf);
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(18, 6)]
    public void TutorialLevelsHoldTheSpawnerUntilTheDialogIsClosed(int level, int dialog)
    {
        PlayLevel(level);
        var story = Find<UIStoryManager>();
        Assert.True(story.Dialog[dialog].activeSelf && UIStoryManager.isDialog);
        // While the tutorial dialog is open, no SpawmTranformAuto exists, and no enemies appear
        // within a second.
        Assert.Null(Find<SpawmTranformAuto>());
        Wait(1f);
        Assert.Empty(Enemies());
        story.ClickDilog();
        UnityHost.Step(Player.Frame);
        Assert.False(story.Dialog[dialog].activeSelf || UIStoryManager.isDialog);
        Assert.NotEmpty(Enemies());
        Assert.Equal("level " + level, Find<LevelManager>().txt.text);
    }

    [Fact]
    public void MissionsLuckyRateAndShopDialogsHoldTheSpawnerUntilClosed()
    {
        // In level 2 the missions dialog keeps reSpawm off until ClickDilogMissions turns it on.
        PlayLevel(2);
        var story = Find<UIStoryManager>();
        Assert.True(story.missions.activeSelf);
        Assert.False(story.reSpawm.activeSelf);
        story.ClickDilogMissions();
        Assert.True(story.reSpawm.activeSelf);

        var seen = new System.Collections.Generic.HashSet<string>();
        // Level 11 shows the lucky, rate or shop dialog at random, or none of them, so it is
        // replayed up to 40 times until all three have been seen.
        for (int i = 0; i < 40 && seen.Count < 3; i++)
        {
            PlayLevel(11);
            story = Find<UIStoryManager>();
            var open = new[] { story.lucky, story.rate, story.shop }.Where(d => d.activeSelf).ToArray();
            // With no dialog, reSpawm is already on; otherwise only one dialog is open at a time,
            // and it holds reSpawm off.
            if (open.Length == 0) { Assert.True(story.reSpawm.activeSelf); continue; }
            Assert.False(story.reSpawm.activeSelf);
            seen.Add(open.Single().name);
            if (open[0] == story.lucky) story.ClickDilogLucky();
            else if (open[0] == story.shop) story.ClickDilogShop();
            else story.ClickDilogRate();
            Assert.True(story.reSpawm.activeSelf);
        }
        // The lucky and rate dialogs are clones in the scene, while ShopDialog is not.
        Assert.Equal(new[] { "Lucky(Clone)", "RateDialog(Clone)", "ShopDialog" }, seen.OrderBy(n => n));
    }
}

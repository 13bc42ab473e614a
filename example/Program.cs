// The host's part of the game: builds the scenes in code, keeps PlayerPrefs in a file in the
// working directory, loads "Start", opens the newest unlocked level (or, given "survival" or
// "time", that mode) and plays the round as the player's finger, then quits.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
UnityHost.UsePrefsFile("zombie.prefs");
string mode = args.Length > 0 ? args[0] : "level";

SceneManager.LoadScene("Start");
UnityHost.Step(Player.Frame);
Player.Wait(1f);
var menu = UnityEngine.Object.FindObjectOfType<UIManager>();
menu.PlayUp(menu.start1.transform.GetChild(0).GetChild(0).gameObject);
Player.Wait(0.6f);
if (mode == "survival" || mode == "time")
{
    var button = menu.chooseMode.transform.GetChild(mode == "survival" ? 1 : 2).gameObject;
    if (mode == "survival") menu.LoadSuvival(button); else menu.LoadTime(button);
    Player.Wait(0.6f);
}
else
{
    menu.LoadTableLevel(menu.chooseMode.transform.GetChild(0).gameObject);
    Player.Wait(0.3f);
    // With every level cleared the newest is past the table; the last one is played again.
    int newest = Math.Min(ActiveLevelBtb.currentLevel, menu.tableLevel.transform.childCount);
    menu.ChooseLevel(menu.tableLevel.transform.GetChild(newest - 1).gameObject);
    Player.Wait(0.8f);
}
if (menu != null && menu.buyItemDialog.activeSelf)
{
    menu.PlayGame(menu.buyItemDialog.transform.GetChild(4).GetChild(0).gameObject);
    Player.Wait(0.5f);
}

string scene = SceneManager.GetActiveScene().name;
if (scene == "Start")
{
    Console.WriteLine($"The {mode} mode is locked at level {PlayerPrefs.GetInt("CurrentLevel")} (survival opens at 30, time at 55).");
}
else
{
    Console.WriteLine(scene == "Level" ? $"Playing level {UIManager.level}" : $"Playing {scene}");
    Player.DismissDialogs();
    int kills = Player.PlayRound(600);
    var hearts = CheckHeart.instanceCheckHeart;
    if (!hearts.levelClearDialog.activeSelf && !hearts.gameOverLevelDialog.activeSelf) Console.WriteLine("Stopped after 600 s of play, the round still going.");
    Console.WriteLine($"Kills {kills}, hearts lost {CheckHeart.myheart}, score {Score.score}, coins {Score.coinScore}");
    if (scene == "Level")
    {
        var spawner = hearts.spawmm.GetComponent<SpawmTranformAuto>();
        Console.WriteLine($"Waves {spawner.waveSlider.GetComponent<UnityEngine.UI.Slider>().value}, "
            + (hearts.levelClearDialog.activeSelf ? $"level clear with {PlayerPrefs.GetInt("Level" + UIManager.level)} stars" : "game over")
            + $", unlocked level {PlayerPrefs.GetInt("CurrentLevel")}");
    }
    else if (scene == "Survival")
    {
        Console.WriteLine($"Reached survival level {hearts.spawmm.GetComponent<SurvivalManager>().currentLevelSurvival}, best {PlayerPrefs.GetInt("highScoreSurvival")}");
    }
    else
    {
        Console.WriteLine($"Time left {CheckHeart.timerDefault}, best {PlayerPrefs.GetInt("highScoreTimeMode")}");
    }
}
// Back to the menu, as the player would before leaving the game.
var story = UnityEngine.Object.FindObjectOfType<UIStoryManager>();
if (story != null)
{
    if (scene == "Level") story.MenuLevel(); else story.MenuGameSurvival();
    Player.Wait(1f);
}
UnityHost.Quit();

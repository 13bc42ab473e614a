/*
 * Checks enemy behaviour by entering a game mode with Enter, placing boss or zombie prefabs taken
 * from that mode's manager, then driving touches, taps, waits and frame steps and checking speed,
 * tags, animator flags, score and saved counters. Bosses picks the prefab list from the mode name,
 * so the strings "Level", "Survival" and "TimeMode" must match the scene that Enter loads. Each
 * test counts on ClearField having emptied the opening wave, so only the enemies it places are on
 * the field.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Any mode other than "Level" or "Survival" reads the TimerModeManager list, so a misspelt
    /// mode quietly uses the time-mode prefabs.
    /// </summary>
    static GameObject[] Bosses(string mode) => mode == "Level" ? Find<SpawmTranformAuto>().allBoss
        : mode == "Survival" ? Find<SurvivalManager>().allBoss : Find<TimerModeManager>().allBoss;

    /// <summary>
    /// First throws InvalidOperationException when the mode's boss list has no prefab tagged
    /// "Huge", so the test fails at the lookup and never reaches the spawn.
    /// </summary>
    static GameObject HugeOf(string mode) => Bosses(mode).First(b => b.tag == "Huge");

    /// <summary>
    /// Level 4 is always played first, even for the other modes, and their scene is loaded after
    /// it. ClearField runs last so that it empties the scene the test will use.
    /// </summary>
    static void Enter(string mode)
    {
        PlayLevel(4);
        if (mode != "Level") Load(mode);
        ClearField();
    }

    [Fact]
    public void HoldingTheHugeStopsItReleaseResumesAndItsDeathEventScoresAndDrops()
    {
        Enter("Survival");
        var huge = Spawn(HugeOf("Survival"), 0, 2).GetComponent<HugeBOSS>();
        // A Began touch followed by a Stationary one at the Huge's position is a hold. While it is
        // held, speed must be exactly zero and isTouch must be set.
        Player.Touch(huge.transform.position, TouchPhase.Began);
        Player.Touch(huge.transform.position, TouchPhase.Stationary);
        Assert.Equal(0f, huge.speed);
        Assert.True(huge.animr.GetBool("isTouch"));
        float y = huge.transform.position.y;
        // Half a second of frames must leave y exactly equal, so any drift while the Huge is held
        // fails the test.
        Wait(0.5f);
        Assert.Equal(y, huge.transform.position.y);
        Player.Touch(huge.transform.position, TouchPhase.Ended);
        Assert.Equal(1.8f, huge.speed);
        Assert.False(huge.animr.GetBool("isTouch"));

        // WaitAnitionFinish is called directly as the death event. In survival it adds 50 points,
        // sets Object2 to 1, drops a Brain and disables the animator.
        huge.WaitAnitionFinish();
        Assert.Equal((50, 1), (Score.score, PlayerPrefs.GetInt("Object2")));
        Assert.NotNull(GameObject.FindGameObjectWithTag("Brain"));
        Assert.False(huge.animr.enabled);
        Wait(0.5f);
        // Unity's overloaded == reports a destroyed object as null even though the reference is
        // still held.
        Assert.True(huge == null);
    }

    [Fact]
    public void TheHugeDropsNothingInLevelModeAndABrainOrTimeInTimeMode()
    {
        Enter("Level");
        Spawn(HugeOf("Level"), 0, 2).GetComponent<HugeBOSS>().WaitAnitionFinish();
        Assert.Null(GameObject.FindGameObjectWithTag("Brain"));
        Assert.Null(GameObject.FindGameObjectWithTag("Time"));
        Load("TimeMode");
        ClearField();
        // The Select body runs only when Assert enumerates the sorted result, and it runs twelve
        // Huge deaths in time mode. Both drop kinds must turn up at least once among those twelve.
        var dropped = Enumerable.Range(0, 12).Select(_ =>
        {
            Spawn(HugeOf("TimeMode"), 0, 2).GetComponent<HugeBOSS>().WaitAnitionFinish();
            // A run that finds no Brain is recorded as "Time".
            string tag = GameObject.FindGameObjectWithTag("Brain") != null ? "Brain" : "Time";
            ClearField();
            // Leftover drops are destroyed and one frame is stepped, because Destroy takes effect
            // at the end of the frame. Without the step, the next tag lookup could find a stale
            // drop.
            foreach (var g in new[] { "Brain", "Time" }.Select(GameObject.FindGameObjectWithTag).Where(g => g != null)) UnityEngine.Object.Destroy(g);
            UnityHost.Step(Player.Frame);
            return tag;
        }).Distinct();
        // Sorting makes the check independent of which drop kind came first.
        Assert.Equal(new[] { "Brain", "Time" }, dropped.OrderBy(t => t));
    }

    /// <summary>
    /// Boss 0 is the ghost and boss 1 is the cap. Each starts under its hidden tag with its
    /// animation flag set, survives a tap, and after 1.6 s takes its shown tag and dies to one tap.
    /// </summary>
    [Theory]
    [InlineData(0, "Ghosts", "Untagged", "isBurrowed")]
    [InlineData(1, "CapYellow", "CapYelloww", "isHide")]
    public void GhostsBurrowAndCapsHideFromTapsThenComeBack(int boss, string shown, string hidden, string animation)
    {
        Enter("Level");
        Find<SpawmTranformAuto>().speedGeneral = 0;
        var enemy = Spawn(Bosses("Level")[boss], 0, -2.5f);
        Assert.Equal(hidden, enemy.tag);
        Assert.True(enemy.GetComponent<Animator>().GetBool(animation));
        Player.Tap(enemy.transform.position);
        UnityHost.Step(Player.Frame);
        // The ignored tap must neither kill the enemy nor score.
        Assert.True(enemy != null);
        Assert.Equal(0, Score.score);
        Wait(1.6f);
        Assert.Equal(shown, enemy.tag);
        Assert.False(enemy.GetComponent<Animator>().GetBool(animation));
        Player.Tap(enemy.transform.position);
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData("Level")]
    [InlineData("Survival")]
    [InlineData("TimeMode")]
    public void ADiagonalWaveSendsZombiesAndDogsDiagonallyInEveryMode(string mode)
    {
        Enter(mode);
        // Each mode's manager has its own allZombie list and dogObject, chosen the same way Bosses
        // chooses.
        var zombie = (mode == "Level" ? Find<SpawmTranformAuto>().allZombie : mode == "Survival" ? Find<SurvivalManager>().allZombie : Find<TimerModeManager>().allZombie)[0];
        var dogPrefab = mode == "Level" ? Find<SpawmTranformAuto>().dogObject : mode == "Survival" ? Find<SurvivalManager>().dogObject : Find<TimerModeManager>().dogObject;
        // The time mode clears its flag each frame before it looks for a clear field.
        UnityHost.Step(Player.Frame);
        // While the flag is clear, a zombie points straight up and keeps its x of -2, which is
        // checked again at the end.
        var straight = Spawn(zombie, -2, 3).GetComponent<ZombieMovement>();
        Assert.Equal(Vector3.up, straight.direction);
        // Only the active mode's static isdirection flag is raised.
        if (mode == "Level") SpawmTranformAuto.isdirection = true;
        if (mode == "Survival") SurvivalManager.isdirection = true;
        if (mode == "TimeMode") TimerModeManager.isdirection = true;
        // A wave's enemies are all made in the frame that sets the flag.
        var diagonal = UnityEngine.Object.Instantiate(zombie, new Vector3(0, 3, 0), Quaternion.identity).GetComponent<ZombieMovement>();
        var dog = Spawn(dogPrefab, 2, 3).GetComponent<DogBOSS>();
        // A diagonal direction has a length of about 1.3 and a y of about 0.78, so |x| is about
        // 1.04 (0.6084 + 1.0816 = 1.69 = 1.3²). The dog gets the same slope with y negated and
        // isCheo set.
        Assert.Equal(1.3f, diagonal.direction.magnitude, 3);
        Assert.Equal(0.78f, diagonal.direction.y, 2);
        Assert.Equal(-0.78f, dog.direction.y, 2);
        Assert.True(dog.animt.GetBool("isCheo"));
        float x = diagonal.transform.position.x;
        Wait(0.3f);
        // Over 0.3 s only the diagonal zombie's x changes.
        Assert.NotEqual(x, diagonal.transform.position.x);
        Assert.Equal(-2f, straight.transform.position.x);
    }

    [Fact]
    public void WallsBounceContactsStraightenTheHugeSlowsAndBoundsDestroy()
    {
        Enter("Level");
        var prefab = Find<SpawmTranformAuto>().allZombie[0];
        // The flag is up while the dog, runner and bumped are made, so all three start diagonal.
        // The later Vector3.up check on bumped therefore shows that a contact straightened it.
        SpawmTranformAuto.isdirection = true;
        var dog = UnityEngine.Object.Instantiate(Find<SpawmTranformAuto>().dogObject, new Vector3(0, 2, 0), Quaternion.identity).GetComponent<DogBOSS>();
        var runner = Spawn(prefab, 0, 4).GetComponent<ZombieMovement>();
        var bumped = Spawn(prefab, -2, 0).GetComponent<ZombieMovement>();
        SpawmTranformAuto.isdirection = false;
        float sign = Math.Sign(runner.direction.x), dogSign = Math.Sign(dog.direction.x);
        Assert.NotEqual(0, dogSign);
        // Steps up to 300 frames until both the runner and the dog have flipped the sign of x.
        // Every runner flip must happen with |x| between 2.7 and 2.8.
        for (int i = 0; i < 300 && (Math.Sign(runner.direction.x) == sign || Math.Sign(dog.direction.x) == dogSign); i++)
        {
            float before = runner.direction.x;
            UnityHost.Step(Player.Frame);
            if (before != runner.direction.x) Assert.InRange(Math.Abs(runner.transform.position.x), 2.7f, 2.8f);
        }
        // These fail if the 300-frame cap ended the loop before either enemy flipped.
        Assert.Equal(-dogSign, Math.Sign(dog.direction.x));
        Assert.Equal(-sign, Math.Sign(runner.direction.x));
        float x = runner.transform.position.x;
        Wait(0.2f);
        // After the bounce the runner heads back toward the centre.
        Assert.True(Math.Abs(runner.transform.position.x) < Math.Abs(x));

        // A second zombie on bumped's exact position makes contact: bumped points up and the
        // newcomer has isTriggerZombie set.
        var other = Spawn(prefab, bumped.transform.position.x, bumped.transform.position.y);
        UnityHost.Step(Player.Frame);
        Assert.Equal(Vector3.up, bumped.direction);
        Assert.True(other.GetComponent<ZombieMovement>().isTriggerZombie);

        // A zombie overlapping a Huge at (1.5, 1) drops to speed 1.6 within one frame.
        var slowed = Spawn(prefab, 1.5f, 1).GetComponent<ZombieMovement>();
        Spawn(HugeOf("Level"), 1.5f, 1);
        UnityHost.Step(Player.Frame);
        Assert.Equal(1.6f, slowed.speed);

        // At y -6.98 a zombie is gone within 0.1 s.
        var leaving = Spawn(prefab, -1, -6.98f);
        Wait(0.1f);
        Assert.True(leaving == null);
    }
}

// Stands in for the player's finger and the device's clock: steps frames, taps and holds the
// screen, drags item buttons as Unity's event system would, and plays a round.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Player
{
    public const float Frame = 1f / 30;
    public static readonly string[] Enemies = { "Zombie", "Dog", "Ghosts", "CapYellow", "MotherChild", "ChildZombie", "Huge" };

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - 1e-4f; t += Frame) UnityHost.Step(Frame);
    }

    public static Vector2 ScreenPoint(Vector3 world)
    {
        Vector3 v = Camera.main.WorldToViewportPoint(world);
        return new Vector2(v.x * Screen.width, v.y * Screen.height);
    }

    public static void Touch(Vector3 world, TouchPhase phase)
    {
        UnityHost.SetTouches(new Touch { position = ScreenPoint(world), phase = phase });
        UnityHost.Step(Frame);
    }

    public static void Tap(Vector3 world) => Touch(world, TouchPhase.Began);

    // The event system sends no drag to a disabled item button.
    public static void Drag(EachItem item, Vector3 world)
    {
        if (!item.isActiveAndEnabled) return;
        var e = new PointerEventData { pointerId = 1, position = ScreenPoint(world), pressEventCamera = Camera.main };
        item.OnBeginDrag(e);
        item.OnDrag(e);
        item.OnEndDrag(e);
    }

    // The enemy on screen nearest the heart line; the child that must not be tapped is left alone.
    public static GameObject NearestEnemy()
        => Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>()
            .Where(g => Enemies.Contains(g.tag) && g.transform.position.y < 5f)
            .OrderBy(g => g.transform.position.y).FirstOrDefault();

    // Closes whatever dialog holds the spawner at the start of a level.
    public static void DismissDialogs()
    {
        var story = Object.FindObjectOfType<UIStoryManager>();
        if (UIStoryManager.isDialog) story.ClickDilog();
        if (story.missions.activeSelf) story.ClickDilogMissions();
        if (story.lucky.activeSelf) story.ClickDilogLucky();
        if (story.rate.activeSelf) { story.rate.SetActive(false); story.ClickDilogRate(); }
        if (story.shop.activeSelf) story.ClickDilogShop();
    }

    // Taps the nearest enemy five times a second until the round ends or the time is up. A Huge
    // is held instead; after a second of holding, its death clip's event (WaitAnitionFinish) fires.
    public static int PlayRound(float maxSeconds)
    {
        var hearts = CheckHeart.instanceCheckHeart;
        int kills = 0;
        float held = 0;
        for (float t = 0; t < maxSeconds && !hearts.levelClearDialog.activeSelf && !hearts.gameOverLevelDialog.activeSelf; t += 0.2f)
        {
            var target = NearestEnemy();
            if (target == null) { Wait(0.2f); continue; }
            if (target.tag == "Huge")
            {
                Touch(target.transform.position, held == 0 ? TouchPhase.Began : TouchPhase.Stationary);
                held += 0.2f;
                if (held >= 1f) { target.GetComponent<HugeBOSS>().WaitAnitionFinish(); held = 0; kills++; }
                Wait(0.2f - Frame);
                continue;
            }
            held = 0;
            Tap(target.transform.position);
            Wait(0.2f - Frame);
            if (target == null) kills++;
        }
        return kills;
    }
}

using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh install: the engine stand-in reset, the game's statics back to
// their first values, the scenes registered as the example host registers them.
public abstract class GameTest
{
    protected GameTest()
    {
        UnityHost.Reset();
        foreach (var type in typeof(UIManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || type.Namespace?.StartsWith("UnityEngine") == true) continue;
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                if (f.GetValue(null) is IList list && !(list is Array)) list.Clear();
                else if (!f.IsInitOnly && f.FieldType != typeof(string))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            }
        }
        UIManager.countMeat = UIManager.countLighting = UIManager.countBomb = 3;
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    // The load takes effect at the end of the frame; the next frame starts the new scene.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        UnityHost.Step(Player.Frame);
        UnityHost.Step(Player.Frame);
    }

    // An object under root by name, active or not.
    protected static GameObject Named(GameObject root, string name)
    {
        if (root.name == name) return root;
        for (int i = 0; i < root.transform.childCount; i++)
        {
            var found = Named(root.transform.GetChild(i).gameObject, name);
            if (found != null) return found;
        }
        return null;
    }

    // A level from the table, as ChooseLevel starts it; the ad stand-in comes from the menu.
    protected static SpawmTranformAuto PlayLevel(int level)
    {
        Load("Start");
        Find<UIManager>().tableLevel.SetActive(true);
        UnityHost.Step(Player.Frame);
        UIManager.level = level;
        Load("Level");
        return Find<SpawmTranformAuto>();
    }

    // An enemy made from the scene's prefab, as the spawners make them, started on the next frame.
    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        var enemy = UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        UnityHost.Step(Player.Frame);
        return enemy;
    }

    protected static GameObject[] Enemies()
        => UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => Player.Enemies.Contains(g.tag) || g.tag == "Child").ToArray();

    // Every enemy on the field gone at the end of this frame, as if killed.
    protected static void ClearField()
    {
        foreach (var enemy in Enemies()) UnityEngine.Object.Destroy(enemy);
    }

    // The field cleared; the spawner sees it clear on the next frame.
    protected static void NextWave()
    {
        ClearField();
        UnityHost.Step(Player.Frame);
        UnityHost.Step(Player.Frame);
    }

    // The next wave, drawn from a fixed seed.
    protected static void SeededWave(int seed)
    {
        ClearField();
        UnityHost.Step(Player.Frame);
        UnityEngine.Random.InitState(seed);
        UnityHost.Step(Player.Frame);
    }

    // What the store would hand the listener for a paid product; only a test makes one.
    protected static PurchaseEventArgs Paid(string id) => new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable)));

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    protected static void Wait(float seconds) => Player.Wait(seconds);
}

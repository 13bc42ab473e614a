// Stand-in for Unity's engine: the UI components, the event-system drag types (the host calls
// the handlers as Unity's event system would) and scene management (loading runs in UnityHost).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public void SetNativeSize() { }
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue { get; set; } = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, maxValue); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public int pointerId { get; set; }
        public Vector2 position { get; set; }
        public GameObject pointerEnter { get; set; }
        public Camera pressEventCamera { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = UnityHost.sceneName };
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => UnityHost.pendingScene = sceneName;
    }
}

namespace UnityEngine.Events { }

using UnityEngine;

/// <summary>
/// Destroys the object timer seconds after it starts.
/// </summary>
public class DestroyBasic : MonoBehaviour
{
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, timer);
    }
}

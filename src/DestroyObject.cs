using UnityEngine;

/// <summary>
/// Fades the sprite out, then destroys the object after timer seconds.
/// </summary>
public class DestroyObject : MonoBehaviour
{
    public float timer;
    private float alpha = 1;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, timer);
    }
    private void Update()
    {
        GetComponent<SpriteRenderer>().material.color = new Color(1, 1, 1, alpha);
        // The fade is per frame, not per second, so it reaches zero after 100 frames whatever the
        // frame rate.
        alpha -= 0.01f;
    }
}

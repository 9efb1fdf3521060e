/*
 * Scrolls this object's main texture over time, picking the direction from the GameObject's name:
 * a "1" scrolls horizontally, a "2" vertically, and both together diagonally.
 */
using UnityEngine;

public class MenuTextureRotation : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.5f;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        // The offset grows with game time and is never wrapped.
        float offset = Time.time * scrollSpeed;
        if (gameObject.name.Contains("1"))
        {
            rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        }
        if (gameObject.name.Contains("2"))
        {
            // When the name holds both digits, this call overwrites the one above and gives a
            // diagonal (offset, -offset) scroll.
            rend.material.SetTextureOffset("_MainTex", new Vector2(gameObject.name.Contains("1") ? offset : 0, -offset));
        }
    }
}

using UnityEngine;

public class Shuriken : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        // Moves left in local space at speed units per second.
        transform.Translate(Vector2.left * speed * Time.deltaTime);
    }
}

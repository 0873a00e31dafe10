using UnityEngine;

public class Shuriken : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        float fake = speed * Time.deltaTime;

        // Moves left in local space at speed units per second.
        transform.Translate(Vector2.left * fake);
    }
}

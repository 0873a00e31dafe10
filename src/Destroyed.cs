/*
 * Removes its own game object and spawns the explosion prefab at its position shifted by offsetX
 * and offsetY. Unity defers Destroy to the end of the frame, so the transform is still readable
 * for the spawn.
 */
using UnityEngine;

public class Destroyed : MonoBehaviour {

    public GameObject explosion;
    public float offsetX;
    public float offsetY;

    public void DestroyedV()
    {
        Destroy(gameObject);
        Instantiate(explosion, new Vector3(transform.position.x + offsetX, transform.position.y + offsetY, 0), transform.rotation);
    }
    
}

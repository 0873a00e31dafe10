/*
 * At start, moves onto the nearest platform-tagged object, 1 unit right of and 1.6 units above it,
 * then fires on a repeating timer. Each shot triggers the shoot animation and spawns a shuriken
 * 0.71 units left of and 0.33 units below this object.
 */
using UnityEngine;

public class Shurikon : MonoBehaviour {

    public float rate;
    private Animator anim;

    public GameObject shuriken;
    public GameObject explosion;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();

        GameObject[] platforms = GameObject.FindGameObjectsWithTag("platform");
        Transform MinPlatform = null;
        float minDist = Mathf.Infinity;
        foreach (GameObject nextPlatform in platforms)
        {
            float dist = Vector3.Distance(nextPlatform.transform.position, transform.position);
            if (dist < minDist)
            {
                MinPlatform = nextPlatform.transform;
                minDist = dist;
            }
        }
        transform.position = new Vector3(MinPlatform.position.x + 1f, MinPlatform.position.y + 1.6f, 0);

        // The first shot waits a random 0 to rate seconds, so shooters spawned together fire out
        // of step. After that they fire once every rate seconds.
        InvokeRepeating("Shoot", Random.Range(0f, rate), rate);
    }

    void Shoot()
    {
        anim.SetTrigger("shoot");
        // Using this object's rotation means the shuriken inherits the shooter's orientation.
        Instantiate(shuriken, new Vector3(transform.position.x - 0.71f, transform.position.y - 0.33f, 0), transform.rotation);       
    }
}

/*
 * At start, snaps this object onto whichever platform-tagged object lies nearest, placing it 1.5
 * units right of and 0.65 units above that platform, at z 0.
 */
using UnityEngine;

public class Chabot : MonoBehaviour {

    public GameObject explosion;
  
    // Use this for initialization
    void Start() {
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("platform");
        Transform MinPlatform = null;
        // Starting from infinity lets the first platform checked always become the nearest. The
        // strict less-than keeps the earlier of two equally distant platforms.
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
       
            transform.position = new Vector3(MinPlatform.position.x + 1.5f, MinPlatform.position.y + 0.65f, 0);
    }
}

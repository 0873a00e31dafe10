/*
 * Generates the endless level ahead of Yoruichi. Each frame it sits 27 units to Yoruichi's right
 * at y 0. Timed callbacks create platforms, enemies and clouds at that x, but only while
 * Yoruichi's dead flag is false. Awake scatters seven clouds around the start at three depths.
 * Platforms come as a top and bottom pair, with a middle platform half a period later. The enemy
 * delay shrinks with each pair.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {

    public GameObject yoruichi;
    public GameObject platform;
    /// <summary>
    /// Period in seconds of each platform wave. The middle wave is offset by half of it.
    /// </summary>
    public float Prate;
    public int TPMaxY;
    /// <summary>
    /// Integer y bounds for the top, middle and bottom bands. The int Random.Range excludes its
    /// max, so TPMinY 2 and TPMaxY 5 give 2, 3 or 4.
    /// </summary>
    public int TPMinY;
    public int MPMaxY;
    public int MPMinY;
    public int BPMaxY;
    public int BPMinY;


    public float enemyRate;
    public GameObject[] enemy;
    public GameObject cloud;
    public float CBackRate;
    public float CMiddleRate;
    public float CFrontRate;

    void Update()
    {
        // Tracks only Yoruichi's x, so every spawn appears 27 units ahead at the band heights
        // regardless of Yoruichi's y.
        transform.position = new Vector3(yoruichi.transform.position.x + 27f, 0 ,0);
    }

    void Awake () {
        // The z value sets the layer: 5 is front, 10 is middle and 20 is back. Farther layers
        // cover wider x and y ranges. Because the max is excluded, the front cloud's x lies
        // between -15 and 14.
        Instantiate(cloud, new Vector3(-15 + Random.Range(0, 30), Random.Range(-12, 25), 5), transform.rotation);
        Instantiate(cloud, new Vector3(-20 + Random.Range(0, 40), Random.Range(-15, 28), 10), transform.rotation);
        Instantiate(cloud, new Vector3(-20 + Random.Range(0, 40), Random.Range(-15, 28), 10), transform.rotation);
        Instantiate(cloud, new Vector3(-30 + Random.Range(0, 60), Random.Range(-21, 34), 20), transform.rotation);
        Instantiate(cloud, new Vector3(-30 + Random.Range(0, 60), Random.Range(-21, 34), 20), transform.rotation);
        Instantiate(cloud, new Vector3(-30 + Random.Range(0, 60), Random.Range(-21, 34), 20), transform.rotation);
        Instantiate(cloud, new Vector3(-30 + Random.Range(0, 60), Random.Range(-21, 34), 20), transform.rotation);
    }

	// Use this for initialization
	void Start () {
        InvokeRepeating("SpawnPlatform1", 0, Prate);
        InvokeRepeating("SpawnPlatform2", Prate / 2, Prate);
        // Invoke, not InvokeRepeating: SpawnEnemy reschedules itself, so each gap uses the
        // current, shrinking enemyRate.
        Invoke("SpawnEnemy", enemyRate);
        InvokeRepeating("CloudBack", 0, CBackRate);
        InvokeRepeating("CloudMiddle", 0, CMiddleRate);
        InvokeRepeating("CloudFront", 0, CFrontRate);
	}

    void SpawnPlatform1()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            // The top and bottom platforms share this x and differ only in their random band
            // heights.
            Instantiate(platform, new Vector3(transform.position.x, Random.Range(TPMinY, TPMaxY), 0), transform.rotation);
            Instantiate(platform, new Vector3(transform.position.x, Random.Range(BPMinY, BPMaxY), 0), transform.rotation);
            // Each platform pair shortens the enemy delay by 0.01 s, down to half a second.
            if (enemyRate > 0.5f) enemyRate -= 0.01f;
        }
    }

    void SpawnPlatform2()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            Instantiate(platform, new Vector3(transform.position.x, Random.Range(MPMinY, MPMaxY), 0), transform.rotation);
        }
    }

    void SpawnEnemy()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            // Enemies appear at Yoruichi's current height rather than in a band.
            Instantiate(enemy[Random.Range(0, enemy.Length)], new Vector3(transform.position.x, yoruichi.transform.position.y, 0), transform.rotation);
            // Rescheduling happens only inside the alive check, so after death enemy spawning
            // stops for good.
            Invoke("SpawnEnemy", enemyRate);
        }
    }

    void CloudBack()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            // Clouds spawn farther ahead the deeper their layer: +17 at z 20 here, +7 at z 10 and
            // +2 at z 5.
            Instantiate(cloud, new Vector3(transform.position.x + 17, Random.Range(-21, 34), 20), transform.rotation);
        }
    }

    void CloudMiddle()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            Instantiate(cloud, new Vector3(transform.position.x + 7, Random.Range(-15, 28), 10), transform.rotation);
        }
    }

    void CloudFront()
    {
        if (yoruichi.GetComponent<Yoruichi>().dead == false)
        {
            // The front layer's y range, -12 to 24, matches the one used for the front cloud in
            // Awake.
            Instantiate(cloud, new Vector3(transform.position.x + 2, Random.Range(-12, 25), 5), transform.rotation);
        }
    }
}

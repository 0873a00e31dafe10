using UnityEngine;

public class Rotator : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Start () {
        // A random starting angle keeps copies out of step.
        transform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
	}
	
	// Update is called once per frame
	void Update () {
        // Scaled by frame time, so speed is in degrees per second.
        transform.Rotate(new Vector3(0, 0, speed * Time.deltaTime));
	}
}

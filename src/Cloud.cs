using UnityEngine;

public class Cloud : MonoBehaviour {
    public GameObject[] clouds;

	// Use this for initialization
	void Start () {        
        // Turns on one randomly chosen child look per cloud.
        clouds[Random.Range(0, clouds.Length)].SetActive(true);	
	}
}

using UnityEngine;

public class Samubot : MonoBehaviour {

    public float speed;
	
	// Update is called once per frame
	void Update () {
        // Moves left in local space, so rotation changes the direction.
        transform.Translate(Vector2.left * speed * Time.deltaTime);
	}
}

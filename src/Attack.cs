/*
 * When a 2D trigger touches an object tagged enemy, ten points go to the Score and that enemy's
 * Destroyed component removes it and spawns its explosion.
 */
using UnityEngine;

public class Attack : MonoBehaviour {

    public bool isWeapon;
    public GameObject score;

    void OnTriggerEnter2D(Collider2D other)
        {
		if (other.gameObject.CompareTag("enemy"))
        {
            score.GetComponent<Score>().Add10();
            other.GetComponent<Destroyed>().DestroyedV();
        }
	}
}

using UnityEngine;

public class Yoruichi : MonoBehaviour {

    public float speed;
    public bool dead;

    public GameObject weapon;
    public GameObject score;
    public GameObject menu;

	// Update is called once per frame
	void Update () {
        if (!dead)
        {
            // Runs right in local space; the weapon is out only while the screen is touched.
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            weapon.SetActive(Input.touchCount > 0);
        }
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // The first enemy ends the run; SetMenu runs before the menu is shown, since Menu reads
        // the best once in its Start.
        if (!dead && other.gameObject.CompareTag("enemy"))
        {
            dead = true;
            score.GetComponent<Score>().SetMenu();
            menu.SetActive(true);
        }
    }
}

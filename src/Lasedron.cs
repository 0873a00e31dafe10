/*
 * At start, plays one of two animation states, chosen at random and started at a random point in
 * its clip. Each frame it moves diagonally by speed times frame time, and it switches the laser
 * object to match the current state.
 */
using UnityEngine;

public class Lasedron : MonoBehaviour {

    public float speed;
    private Animator anim;

    public GameObject laser;
    public GameObject explosion;

    // Use this for initialization
    void Start () {
        string[] animName = { "A-Idle", "A-Laser" };
        anim = GetComponent<Animator>();
        // Random.value gives a normalized start time between 0 and 1, so several instances do not
        // animate in step.
        anim.Play(animName[Random.Range(0, animName.Length)], 0, Random.value);
    }

    // Update is called once per frame
    void Update () {
        float step = speed * Time.deltaTime;

        // In A-Idle the object rises and the laser is off. In any other state it falls with the
        // laser on. The activeSelf checks call SetActive only when the state differs.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("A-Idle"))
        {
            transform.position = new Vector2(transform.position.x + step, transform.position.y + step);
            if (laser.activeSelf)
            {
                laser.SetActive(false);
            }
        }

        else
        {
            transform.position = new Vector2(transform.position.x + step, transform.position.y -  step);
            if (!laser.activeSelf)
            {
                laser.SetActive(true);
            }
        }
	}

}

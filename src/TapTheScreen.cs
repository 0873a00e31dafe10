using UnityEngine;

public class TapTheScreen : MonoBehaviour {

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Deactivating stops further Update calls, so the load is requested only once.
            gameObject.SetActive(false);
            Application.LoadLevel(1);
        }
	}
}

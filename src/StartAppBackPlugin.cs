/*
 * Loads a StartApp ad at start. When Escape is released, it quits the application unless
 * StartAppWrapper.onBackPressed returns true.
 */
using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {

    void Start () {
        StartAppWrapper.loadAd();
	}

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // back button exit possibility
            if (!StartAppWrapper.onBackPressed(gameObject.name))
                exit();
        }
    }

    void exit()
    {
        Application.Quit();
    }
}

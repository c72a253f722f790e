using UnityEngine;

public class xoayAnhsang : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // This adds 1 degree per frame, so spin speed follows the frame rate.
        transform.localEulerAngles += new Vector3(0, 0, 1f);
	}
}

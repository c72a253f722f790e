/*
 * Each time the object is enabled, restarts its Animator from normalized time zero.
 */
using UnityEngine;

public class ReplayAnimation : MonoBehaviour {

	void OnEnable () {
        GetComponent<Animator>().Play(0, -1, 0f);
	}
}

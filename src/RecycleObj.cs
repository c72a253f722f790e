/*
 * When enabled, waits 0.5 seconds if id is 1 and 3 seconds otherwise, then resets the scale and
 * recycles the object.
 */
using UnityEngine;
using System.Collections;

public class RecycleObj : MonoBehaviour {
	public int id;
	void OnEnable(){
		StartCoroutine (Recycle ());
	}

	IEnumerator Recycle(){
		if (id == 1) {
			yield return new WaitForSeconds (0.5f);
		} else {
			yield return new WaitForSeconds (3f);
		}
		// The scale is set back to 2 on every axis before recycling.
		gameObject.transform.localScale = new Vector3 (2f, 2, 2);
		gameObject.Recycle ();
	}
}

/*
 * Applies the inspector-set layer value as this object's renderer sorting order once, at start.
 */
using UnityEngine;

public class OrderLayer : MonoBehaviour {
	public int layer;
	void Start () {
		GetComponent<Renderer>().sortingOrder  = layer;
	}
}

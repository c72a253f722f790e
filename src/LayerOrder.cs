/*
 * Sets this object's Renderer sorting order from Order once, at Start.
 */
using UnityEngine;

public class LayerOrder : MonoBehaviour {

    public int Order;
	void Start () {
        GetComponent<Renderer>().sortingOrder = Order;
	}
	
}

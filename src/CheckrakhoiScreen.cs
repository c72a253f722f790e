/*
 * Recycles any object whose collider leaves this trigger, unless it is tagged player.
 */
using UnityEngine;

public class CheckrakhoiScreen : MonoBehaviour {

	void OnTriggerExit2D(Collider2D other)
	{
		if (other.tag != "player")
		{
			
			other.gameObject.Recycle();
		}

	}
	
}

/*
 * Pulls this object toward the player at 10 units per second once it is within 4 units, but only
 * while the player's checkhut is true and checkset is false.
 */
using UnityEngine;

public class XuRoiControll : MonoBehaviour {

	// Update is called once per frame
	void Update ()
    {
	    if(Game_PlayerControl.Instance.checkhut && Game_PlayerControl.Instance.checkset == false)
        {
            var distance = Vector3.Distance(transform.position,Game_PlayerControl.Instance.transform.position);

            if (distance <= 4f)
            {
                transform.position = Vector3.MoveTowards(transform.position, Game_PlayerControl.Instance.transform.position, 10 * Time.deltaTime);
            }
        }
	}
}

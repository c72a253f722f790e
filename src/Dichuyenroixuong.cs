/*
 * Moves the object downward at speedbom units per second and, on a 2D trigger hit, spawns ExploNo
 * at its position and recycles itself.
 */
using UnityEngine;

public class Dichuyenroixuong : MonoBehaviour
{
    public GameObject ExploNo;
    public float speedbom;
    void Update()
    {
        transform.Translate(Vector3.down * speedbom * Time.deltaTime);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ca")
        {
            ExploNo.Spawn(transform.position);
            gameObject.Recycle();
            other.Recycle();
        }
        // A player hit recycles only this object and leaves the player in place, unlike the ca and
        // s cases.
        if (other.gameObject.tag == "player")
        {
            ExploNo.Spawn(transform.position);
            gameObject.Recycle();
        }
        if(other.gameObject.tag =="s")
        {
            other.gameObject.Recycle();
            gameObject.Recycle();
            ExploNo.Spawn(transform.position);
        }
    }
}

/*
 * Moves the object upward at speedsua units per second and, each time it is enabled, gives its
 * first child a random uniform scale.
 */
using UnityEngine;

public class Dichuyenhuonglen : MonoBehaviour
{
    public float speedsua;
    public bool check;
    
    void OnEnable()
    {
        // When check is false the scale is drawn from 0.3 to 1; when it is true it is drawn from
        // 1.2 to 2.
        if (!check)
        {
            float size = Random.Range(0.3f, 1);
            transform.GetChild(0).localScale = new Vector3(size, size);
        }
        else
        {
            float size1 = Random.Range(1.2f, 2);
            transform.GetChild(0).localScale = new Vector3(size1, size1);
        }
    }

    void Update()
    {
        transform.Translate(Vector3.up * speedsua * Time.deltaTime);
    }
}

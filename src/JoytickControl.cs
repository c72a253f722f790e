using UnityEngine;

/// <summary>
/// The stick in CanvasMode2. Delta is the drag from where the finger went down, scaled so a drag
/// of radius pixels has length 1; it is zero while no finger is down.
/// </summary>
public class JoytickControl : MonoBehaviour
{
    public float radius = 100;
    public Vector2 Delta { get; private set; }
    Vector2 origin;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            origin = Input.mousePosition;
        }
        if (Input.GetMouseButton(0))
        {
            Vector2 drag = ((Vector2)Input.mousePosition - origin) / radius;
            Delta = drag.magnitude > 1 ? drag / drag.magnitude : drag;
        }
        else
        {
            Delta = Vector2.zero;
        }
    }
}

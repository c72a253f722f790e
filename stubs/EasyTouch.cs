// Stand-in for EasyTouch, a touch input add-on: a left mouse press counts as a touch start. Not the add-on's code.
using System;
using UnityEngine;

public class Gesture
{
    public Vector2 position;
}

public class EasyTouch : MonoBehaviour
{
    public static event Action<Gesture> On_TouchStart;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            On_TouchStart?.Invoke(new Gesture { position = Input.mousePosition });
        }
    }
}

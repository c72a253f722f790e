// Stand-in for 2DxFX, a sprite shader effect add-on: the lightning effect only keeps its setting and draws nothing. Not the add-on's code.
using UnityEngine;

public class _2dxFX_Lightning : MonoBehaviour
{
    public float _Value2;
}

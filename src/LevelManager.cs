using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SetNameLevel();
    }

    private void SetNameLevel()
    {
        int index = 0;
        foreach(Transform tile1 in transform)
        {
            foreach(Transform tile2 in tile1)
            {
                // Numbers the tiles from 1 across all rows in hierarchy order. Each tile's first
                // child needs a Text.
                tile2.name = (index + 1).ToString();
                tile2.GetChild(0).GetComponent<Text>().text = tile2.name;
                index++;
            }
        }
    }
}

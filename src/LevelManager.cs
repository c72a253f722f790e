/*
 * Numbers level tiles at Start, counting from 1 across each row's children, row by row.
 */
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
        foreach(Transform row in transform)
        {
            foreach(Transform tile in row)
            {
                tile.name = (index + 1).ToString();
                // The tile's first child must carry a Text; it shows the name just set.
                tile.GetChild(0).GetComponent<Text>().text = tile.name;
                index++;
            }
        }
    }
}

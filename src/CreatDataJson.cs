/*
 * Loads the shop player entries from the PlayerPrefs key DataShopPlayer into the static player
 * array, and seeds four default entries when that key is empty. Awake keeps the first instance
 * across scene loads, destroys later copies and then loads the data. Callers edit player and then
 * call SetDataPlayerShop, which saves the array as JSON and reads it back.
 */
using UnityEngine;

public class CreatDataJson : MonoBehaviour
{
    public static CreatDataJson Instance;
    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        GetDataPlayerShop();
    }
    /// <summary>
    /// Each load replaces the whole array, so references to earlier entries stop pointing into it.
    /// </summary>
    public static DataPlayerShop[] player;
    DataPlayerShop[] playerInstance;
    [ContextMenu("CreatData")]
    void SetDefaultDataPlayerShop()
    {
        playerInstance = new DataPlayerShop[4];

        // Only entry 0 starts with active = 1 and giatien 0; the rest start inactive with rising
        // giatien.
        playerInstance[0] = new DataPlayerShop { id = 0, name = "player1", active = 1, giatien = 0, kinhnghiem = 0, speedplayer = 1 };
        playerInstance[1] = new DataPlayerShop { id = 1, name = "player2", active = 0, giatien = 400, kinhnghiem = 1, speedplayer = 2 };
        playerInstance[2] = new DataPlayerShop { id = 2, name = "player3", active = 0, giatien = 1000, kinhnghiem = 2, speedplayer = 3 };
        playerInstance[3] = new DataPlayerShop { id = 3, name = "player4", active = 0, giatien = 4000, kinhnghiem = 3, speedplayer = 4 };

        string Data = JsonHelper.ToJson(playerInstance, true);
        PlayerPrefs.SetString("DataShopPlayer", Data);
    }

    public void GetDataPlayerShop()
    {
        string json;
        // A missing value and an empty one both count as no saved data, so the defaults are
        // written first.
        if (PlayerPrefs.GetString("DataShopPlayer", string.Empty) == string.Empty)
        {
            SetDefaultDataPlayerShop();
            json = PlayerPrefs.GetString("DataShopPlayer");
        }
        else
        {
            json = PlayerPrefs.GetString("DataShopPlayer");
        }

        player = JsonHelper.FromJson<DataPlayerShop>(json);
    }
    public void SetDataPlayerShop()
    {
        string Data = JsonHelper.ToJson(player, true);
        PlayerPrefs.SetString("DataShopPlayer", Data);
        // Reloading leaves player holding freshly parsed copies of what was just stored.
        GetDataPlayerShop();
    }
}

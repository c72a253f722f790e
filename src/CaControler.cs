/*
 * Runs a fish-spawning level. It reads a comma-separated list of integers for the current level
 * from Resources, spawns a boss on levels 10, 20 and 30, then schedules repeating spawns with
 * InvokeRepeating. Start picks one of two play modes from the level and saves it under chedochoi;
 * KhoiTaoLevel reads that key back to choose which spawn methods repeat. The spawn methods share
 * the random field: SinhCa and SinhCaMode2 roll it, while CountTime and SaoBien only read it. On
 * level 1 a dialog panel comes first, and btnSkip steps through its lines before starting the
 * level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine.Unity;

public class CaControler : MonoBehaviour
{
    public List<GameObject> loai1;
    public List<GameObject> loai2;
    public List<GameObject> loai3;
    public List<GameObject> loai4;
    public List<GameObject> LissBoss;
    public List<Transform> vitri;
    private int random;
    private TimeSpan _timeSpan;
    /// <summary>
    /// Filled by CreatLevel. Even indices 0 to 14 are spawn counts; odd indices 1 to 15 pick
    /// prefabs from loai1 to loai4, two pairs per list. For example, each wave spawns listInt[0]
    /// copies of loai1[listInt[1]].
    /// </summary>
    public List<int> listInt;
    public int _time, idSkip;

    public Text txtTime,TextHoithoai;
    private int
         _maxloai1, _maxloai1_1,
        _maxloai2, _maxloai2_2, _maxloai3, _maxloai3_2,
        _maxloai4, _maxloai4_2;
    public GameObject BackGround,
        SuaGiatDien, Bomb, Xuroi, StarDiem;
    public GameObject PanelHoiThoai;
    
    private float LimitY, LimitX;
    /// <summary>
    /// Also sets the odds. With random in 0 to 99, the test random &lt;= level + 10 passes level +
    /// 11 times in 100.
    /// </summary>
    private float level;
    public  static  CaControler ins;
    public List<SkeletonDataAsset> caloai1;
    public List<SkeletonDataAsset> caloai2;
    public List<SkeletonDataAsset> caloai3;
    public SkeletonGraphic c1;
    public SkeletonGraphic c2;
    public SkeletonGraphic c3;

    void Awake()
    {
        ins = this;
    }

    // Use this for initialization

    public void Start()
    {
        level = PlayerPrefs.GetFloat("_level", 1);
        // Half the background size bounds spawn positions, taken as symmetric around the origin.
        // They are set before the boss spawns, so its y is random like every fish's.
        Vector2 size = BackGround.GetComponent<SpriteRenderer>().bounds.size;
        LimitY = size.y / 2;
        LimitX = size.x / 2;
        // A boss that an earlier round left under this object is recycled before this level's spawns.
        foreach (Transform child in transform)
        {
            if (child.GetComponent<BossController>() != null)
            {
                child.gameObject.Recycle();
            }
        }
        if (level == 10)
        {
            // Boss levels 10, 20 and 30 each spawn one boss from LissBoss, indexed 0 to 2.
            // Random.Range(0, 2) on ints yields 0 or 1, so only vitri[0] or vitri[1] is picked as
            // the x side.
            LissBoss[0].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        else if (level == 20)
        {
            LissBoss[1].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        else if (level == 30)
        {
            LissBoss[2].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        // These six levels use mode-2 spawning and show TransLightning; every other level uses the
        // default spawns. The choice is saved so KhoiTaoLevel can read it back.
        if (level== 3 || level==7 || level == 14
            || level == 18 || level == 23 || level == 28)
        {
            PlayerPrefs.SetInt("chedochoi",0);
            Game_PlayerControl.Instance.TransLightning.gameObject.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("chedochoi", 1);
            Game_PlayerControl.Instance.TransLightning.gameObject.SetActive(false);

        }
        // Level 1 waits on the dialog. btnSkip starts the spawns once the lines are done, so
        // nothing repeats until then.
        if (level == 1)
        {
           
           PanelHoiThoai.SetActive(true);
            TextHoithoai.text = "Welcome to the survival adventure of the Little Fish in a dangerous Ocean!";
            idSkip = 1;
        }
        else
        {
            KhoiTaoLevel();
        }
      
    }

    void KhoiTaoLevel()
    {
        
        // The repeating spawns of an earlier round stop before this round schedules its own.
        CancelInvoke();
        // CreatLevel must run first, because every count and listInt index used below comes from
        // the list it rebuilds.
        CreatLevel(level);
        _maxloai1 = (listInt[0]);
        _maxloai1_1 = (listInt[2]);

        _maxloai2 = (listInt[4]);
        _maxloai2_2 = (listInt[6]);

        _maxloai3 = (listInt[8]);
        _maxloai3_2 = (listInt[10]);

        _maxloai4 = (listInt[12]);
        _maxloai4_2 = (listInt[14]);

        // Mode 2 repeats only SinhCaMode2 every 3 seconds. CountTime, SaoBien and RandomWater do
        // not run.
        if (PlayerPrefs.GetInt("chedochoi", 0)==0)
        {
            InvokeRepeating("SinhCaMode2",0f, 3f);
        }
        else
        {
            InvokeRepeating("CountTime", 1f, 1f);
            // SinhCa has no delay; LimitY was already set in Start, so the first wave uses the
            // real bounds.
            InvokeRepeating("SinhCa", 0, 2.5f);
            InvokeRepeating("SaoBien", 0f, 5f);
            InvokeRepeating("RandomWater", 5f, 15f);
        }

      
      


        // The three skeletons use listInt entries 1, 5 and 9, the same ones that pick the first
        // prefab of loai1, loai2 and loai3.
        c1.skeletonDataAsset = caloai1[listInt[1]];
        c1.Initialize(true);

        c2.skeletonDataAsset = caloai2[listInt[5]];
        c2.Initialize(true);

        c3.skeletonDataAsset = caloai3[listInt[9]];
        c3.Initialize(true);

        // Toggling each object off and on runs its components' OnDisable and OnEnable after the
        // skeleton is reinitialized.
        c1.gameObject.SetActive(false);
        c1.gameObject.SetActive(true);

        c2.gameObject.SetActive(false);
        c2.gameObject.SetActive(true);

        c3.gameObject.SetActive(false);
        c3.gameObject.SetActive(true);
    }
    public void CreatLevel(float lv)
    {
        listInt = new List<int>();
        // The resource name is lv plus the level, e.g. level 5 loads lv5. Once spaces are removed,
        // text 2, 0, 1, 3 gives listInt [2, 0, 1, 3]. Any entry that is not an integer makes
        // Convert.ToInt32 throw.
        TextAsset _textasset = (TextAsset)Resources.Load("lv" + lv);
        string[] text = _textasset.text.Split(',');
        foreach (var item in text)
        {
            listInt.Add(Convert.ToInt32(item.Replace(" ", string.Empty)));

        }

    }

    void SinhCa()
    {



        // Rolled once per wave and kept in the field, so CountTime and SaoBien reuse the latest
        // roll until the next wave.
        random = UnityEngine.Random.Range(0, 100);
      

        for (int i = 0; i < _maxloai1; i++)
        {
            loai1[listInt[1]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0,2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        for (int i = 0; i < _maxloai1_1; i++)
        {
            loai1[listInt[3]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
       
        for (int i = 0; i < _maxloai2; i++)
        {
            loai2[listInt[5]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        for (int i = 0; i < _maxloai2_2; i++)
        {
            loai2[listInt[7]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        // At level 5, loai3 spawns when random is 0 to 15 (16 in 100) and loai4 when it is 0 to 9
        // (10 in 100). Either still needs its counts in listInt to be above 0.
        if (random <= level + 10)
        {
            for (int i = 0; i < _maxloai3; i++)
            {
                loai3[listInt[9]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
            for (int i = 0; i < _maxloai3_2; i++)
            {
                loai3[listInt[11]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
        }
        
        if (random < 5 + (level))
        {
            for (int i = 0; i < _maxloai4; i++)
            {
                loai4[listInt[13]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
            for (int i = 0; i < _maxloai4_2; i++)
            {
                loai4[listInt[15]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
        }
        

        
    }
    void SinhCaMode2()
    {
        random = UnityEngine.Random.Range(0, 100);
       

        // Here every group enters from vitri[0] except the second loai1 group. The first four
        // loops use <=, so a count of 2 spawns 3 fish.
        for (int i = 0; i <= _maxloai1; i++)
        {
            loai1[listInt[1]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        for (int i = 0; i <= _maxloai1_1; i++)
        {
            loai1[listInt[3]].Spawn(new Vector3(vitri[UnityEngine.Random.Range(0, 2)].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }

        for (int i = 0; i <= _maxloai2; i++)
        {
            loai2[listInt[5]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        for (int i = 0; i <= _maxloai2_2; i++)
        {
            loai2[listInt[7]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

        }
        if (random <= level + 10)
        {
            for (int i = 0; i < _maxloai3; i++)
            {
                loai3[listInt[9]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
            for (int i = 0; i < _maxloai3_2; i++)
            {
                loai3[listInt[11]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
        }
        
        if (random < 5 + (level))
        {
            for (int i = 0; i < _maxloai4; i++)
            {
                loai4[listInt[13]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }
            for (int i = 0; i < _maxloai4_2; i++)
            {
                loai4[listInt[15]].Spawn(new Vector3(vitri[0].position.x, UnityEngine.Random.Range(-LimitY, LimitY)), transform.rotation).transform.SetParent(gameObject.transform);

            }

        }

        
    }

    void CountTime()
    {


        // Reads the roll SinhCa last made. At level 8 with random 20, the test 20 <= 8 fails so no
        // SuaGiatDien spawns, while 20 <= 28 spawns one Xuroi. Items get a random x within the
        // background width and the height of vitri[2] or vitri[3].
        if (random <= level)
        {
            SuaGiatDien.Spawn(new Vector3(UnityEngine.Random.Range(-LimitX, LimitX), vitri[2].position.y), transform.rotation).transform.SetParent(gameObject.transform);

        }
        if (random <= level + 20)
        {
            Xuroi.Spawn(new Vector3(UnityEngine.Random.Range(-LimitX, LimitX), vitri[3].position.y), transform.rotation).transform.SetParent(gameObject.transform);

        }
        // Bomb also needs the saved level above 5, so levels 1 to 5 never spawn one.
        if (random <= level && PlayerPrefs.GetFloat("_level", 1) >5)
        {
          
            Bomb.Spawn(new Vector3(UnityEngine.Random.Range(-LimitX, LimitX), vitri[3].position.y), transform.rotation).transform.SetParent(gameObject.transform);
        }


    }
    void SaoBien()
    {
        // Range(0, 5) gives 0 to 4 stars, so a pass can spawn none.
        int _rd= UnityEngine.Random.Range(0, 5);
        if (random <= level+10)
        {
            for (int i = 0; i < _rd; i++)
            {
                StarDiem.Spawn(new Vector3(UnityEngine.Random.Range(-LimitX, LimitX), vitri[2].position.y), transform.rotation).transform.SetParent(gameObject.transform);

            }
        }
       

    }
    void RandomWater()
    {
        // Values 0 to 3 each play one water sound and 4 or 5 play nothing, so a sound plays on 4
        // of 6 calls.
        int _random = UnityEngine.Random.Range(0, 6);
        if (_random == 0)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.water1);
        }
        else if (_random == 1)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.water2);

        }
        else if (_random == 2)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.water3);

        }
        else if (_random == 3)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.water4);

        }
    }

    public void btnSkip()
    {
        // idSkip 1 to 3 advance the dialog text. Once it is 4, the branch depends on
        // Game_PlayerControl.Instance.idSkip.
        if (idSkip==1)
        {
            TextHoithoai.text = "Getting stronger to destroy the weak!";
            idSkip = 2;
        }
        else if (idSkip == 2)
        {
            TextHoithoai.text = "Collect gold to buy support items!";
            idSkip = 3;
        }
        else if (idSkip == 3)
        {
            TextHoithoai.text = "Using the items to power up!";
            idSkip = 4;
        }
        else if (Game_PlayerControl.Instance.idSkip ==5)
        {
            // Start rereads _level from PlayerPrefs and redoes the whole setup. At level 1 it
            // reopens the dialog, so the panel is hidden afterwards.
            Start();
            Game_PlayerControl.Instance.Start();
            Game_PlayerControl.Instance.SetModControll();
            PanelHoiThoai.SetActive(false);
        }
        else if (Game_PlayerControl.Instance.idSkip == 6)
        {
            Start();
            Game_PlayerControl.Instance.Start();
            Game_PlayerControl.Instance.SetModControll();
            PanelHoiThoai.SetActive(false);
        }
        else
        {
            // Otherwise only the spawn schedule starts, reusing the level and mode Start already
            // set.
            KhoiTaoLevel();
            Game_PlayerControl.Instance.SetModControll();
            PanelHoiThoai.SetActive(false);
        }
    }

    void OnDisable()
    {
        // Stops every repeating call, so no spawns stay scheduled while the controller is
        // disabled.
        CancelInvoke();
    }

}

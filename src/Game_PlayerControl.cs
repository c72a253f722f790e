/*
 * Drives the player in a Unity 2D eat-and-grow round: it moves the player and camera from touch or
 * joystick input, resolves collisions with fish, pickups and hazards, and runs the win, lose,
 * revive and restart flows. Start and ResetGameobj set the round state. Update then moves the
 * player each frame through ModeChoi1 or ModeChoi2, and OnTriggerEnter2D feeds the score, size and
 * somang values that CheckWin and XuLyMang/CheckLose test. Coins, level, best score and item
 * counts live in PlayerPrefs and are read back on each use. Timed effects are driven by Invoke and
 * CancelInvoke on this component, and the spawner CaControler.ins is stopped and restarted around
 * every round change.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Spine.Unity;
using Spine;
using Facebook;

public class Game_PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Largest distance from the origin that the camera center may reach on x, set in Start so the
    /// view stays inside the BackGround sprite.
    /// </summary>
    private float LimitX;
    /// <summary>
    /// Lerp rate used by ModeChoi2. ResetGameobj sets it to 3.
    /// </summary>
    private float speed;
    private float LimitY;
    public float idSkip;
    public GameObject CameraObject, BackGround, PopupWin, PopupLose, PopupPause, crumch, ChildPlayer, Baove, Cacontroler, PlayerCheckvacham, PanelShop, TrialRender, ThongbaohetItem, TextShowDiem, Menu, Giatdien, vitrihoisinh, bongbong, bongbong_win, PanelHoiThoai;
    private GameObject bgmusic, txtObj;
    /// <summary>
    /// size is the player's tier (2, 4 or 6), compared against each fish's size on contact. somang
    /// starts at 4 in ResetGameobj and is shown as "x" + somang.
    /// </summary>
    [System.NonSerialized]
    public int size, somang, _coin, speedup, lightning, protect;
    public Text txtMang;
    public JoytickControl joytick;
    public Image imgScale, star1, star2, star3;

    /// <summary>
    /// scorekinhnghiem fills the bar and triggers growth and the win. scoreplayer is the shown and
    /// saved score. MaxScoreLv is the bar capacity, and speedCamera is a per-frame Lerp fraction.
    /// </summary>
    public float scorekinhnghiem, scoreplayer, MaxScoreLv, speedCamera, _level;
    public Text txtCoin, txtCoinWin, txtCoinLose, txtCoinPause, txtLevelManchoi, txtLightning, txtSpeedup, txtProtected, TextHoithoai, txtScore, txtLevelPause, txtLevelLose, txtScoreWin, txtBestScore, txtScoreLose, txtBestScoreLose;
    /// <summary>
    /// In ModeChoi1, playerTouch is the clamped camera goal and target is the unclamped player
    /// goal. vitricamera keeps the camera's Awake position so restarts can put it back.
    /// </summary>
    Vector3 playerTouch, vitricamera, target;

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts reach.
    /// </summary>
    public static Game_PlayerControl Instance;

    private GameObject[] fish, bomb, coin_tien, saobien, consua, stopCa;
    [System.NonSerialized]
    public bool isPause, isTangSpeed, isGiatDien, vongbaove;
    public List<AudioClip> clip;

    public Sprite StarOn, StarOf;
    /// <summary>
    /// Copied from the "Chonkieuchoi" pref in Awake. Update reads only this field, so a later pref
    /// change does not switch movement mode until the next Awake.
    /// </summary>
    public int ChonKieuChoi = 0;
    public GameObject CanvasMode2;
    private int mousebutton;
    public float speedMode2 = 4;
    _2dxFX_Lightning Lightning;

    [System.NonSerialized]
    public bool checkset;
    public Transform TransLightning;

    [System.NonSerialized]
    public SkeletonAnimation skeleton;
    [SpineAnimation]
    public string eat;
    [SpineAnimation]
    public string idle, run;

    public GameObject EffectDie;
    public GameObject[] ListChildPlayer;
    public GameObject EffectHutItem;
    public bool ischeckwin;
    [System.NonSerialized]
    public bool ischecklose;
    public bool checkhut;
    


    public void Awake()
    {
        // The player's Instance must be set before other objects' Start methods reach it, which is
        // why the assignment sits in Awake.
        Instance = this;
        vitricamera = CameraObject.transform.position;
        Baove.SetActive(true);

        // Hides Baove and clears vongbaove after 5 seconds. HoiSinh and BatBaove cancel and
        // reschedule this same call.
        Invoke("Tatbaove", 5);
        bgmusic = GameObject.FindGameObjectWithTag("sound");
        ChonKieuChoi = PlayerPrefs.GetInt("Chonkieuchoi", 0);
        SetModControll();
    }

    public void Start()
    {
        // Start also runs when LoadSeenPlay and RestartPlay call it directly, so every step here
        // must be safe to repeat on a new round.
        SetSkinPlayer();

        _level = PlayerPrefs.GetFloat("_level", 1);

        bongbong.SetActive(false);
        Time.timeScale = 1;
        ResetGameobj();

        SoluongItem();

        // Bar capacity grows 20 per level, so level 3 gives 100 + 60 = 160 points to win.
        MaxScoreLv = 100 + 20 * _level;
        // Set after ResetGameobj, so every round begins at the smallest tier.
        size = 2;

        float LimitBG_Y = BackGround.GetComponent<SpriteRenderer>().bounds.size.y;
        float LimitBG_X = BackGround.GetComponent<SpriteRenderer>().bounds.size.x;
        // Half the background height minus the camera's half height. A 20-unit-tall background
        // with orthographicSize 5 gives LimitY = 10 - 5 = 5.
        LimitY = (LimitBG_Y / 2f) - Camera.main.orthographicSize;
        // The camera's half width is aspect times orthographicSize. A 40-unit-wide background at
        // aspect 1.78 and size 5 gives 20 - 8.9 = 11.1.
        LimitX = (LimitBG_X / 2f) - Camera.main.aspect * Camera.main.orthographicSize;
        // Spawns at vitrihoisinh's x but at the camera's current y, keeping z, then makes target
        // match so the first frame does not move the player.
        transform.position = new Vector3(vitrihoisinh.transform.position.x, CameraObject.transform.position.y, transform.position.z);
        target = transform.position;
    }
    public void SetSkinPlayer()
    {
        // The stored skin id indexes ListChildPlayer directly, so it must be below
        // ListChildPlayer.Length.
        int setid = PlayerPrefs.GetInt("skinplayer", 0);
        ChildPlayer = ListChildPlayer[setid];
        for (int i = 0; i < ListChildPlayer.Length; i++)
        {
            ListChildPlayer[i].SetActive(false);
        }
        ChildPlayer.SetActive(true);
        ChildPlayer.transform.localScale = Vector3.zero;
        // Grows the skin from zero. SetUpdate(true) keeps the tween running while Time.timeScale
        // is 0. An x scale of -1 is the facing used when moving toward larger x.
        ChildPlayer.transform.DOScale(new Vector3(-1, 1, 0), 1).SetEase(Ease.InOutBack).SetUpdate(true);

        Lightning = ChildPlayer.GetComponent<_2dxFX_Lightning>();
        skeleton = ChildPlayer.GetComponent<SkeletonAnimation>();
    }
    // ke chon doc
    public void SetModControll()
    {
        if (PlayerPrefs.GetInt("Chonkieuchoi", 0) == 0)
        {
            CanvasMode2.SetActive(false);
        }
        else
        {
            CanvasMode2.SetActive(true);
        }
    }
    // set gameobject active and data 
    void ResetGameobj()
    {
        // Restores the per-round defaults. Start calls this before MaxScoreLv is recomputed for
        // the level.
        speed = 3;
        somang = 4;
        PopupLose.SetActive(false);
        PopupWin.SetActive(false);
        PopupPause.SetActive(false);
        // Ends any active item effect carried over from the previous round.
        TatHut();
        transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.2f);
        ischeckwin = false;
        ischecklose = false;
        isPause = false;
        scorekinhnghiem = 0;
        scoreplayer = 0;
        ShowThanhScale();
        ShowDiem();
        txtLevelManchoi.text = PlayerPrefs.GetFloat("_level", 0) + "";
        txtCoin.text = PlayerPrefs.GetInt("_coin", 0) + "";
        QuanliMangTru();
    }
    void SoluongItem()
    {
        // Shows the three item counts from PlayerPrefs. Every item button calls this again after
        // it spends one.
        txtLightning.text = PlayerPrefs.GetInt("lightning", 0) + "";
        txtSpeedup.text = PlayerPrefs.GetInt("itemhut", 0) + "";
        txtProtected.text = PlayerPrefs.GetInt("protect", 0) + "";
    }

    // Update is called once per frame
    void Update()
    {
        // Escape pauses only while no win or lose popup is showing. Freezing Time.timeScale stops
        // the deltaTime-based Lerp of ModeChoi2.
        if (Input.GetKeyDown(KeyCode.Escape) == true && ischeckwin == false && ischecklose == false)
        {
            isPause = true;
            PopupPause.SetActive(true);
            Time.timeScale = 0;
        }
        if (ChonKieuChoi == 0)
        {
            ModeChoi1();
        }
        else
        {
            ModeChoi2();
        }

        // Runs after movement, so the collision-check object uses this frame's final position.
        PlayerCheckvacham.transform.position = transform.position;
    }
    // choi 1 ngon tay
    private void ModeChoi1()
    {
        // The two branches differ only in the UI hit test. The editor checks the mouse pointer,
        // while devices check pointer id 0, which is the first touch.
        if (Application.isEditor)
        {
            if (Input.GetMouseButton(0) == true && ischeckwin == false && isPause == false && !EventSystem.current.IsPointerOverGameObject())
            {
                playerTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Faces the skin toward the touch. When target.x equals the current x, the facing
                // stays as it was.
                if (target.x > transform.position.x)
                {
                    ChildPlayer.transform.localScale = new Vector3(-1, 1, 0);
                }
                else if (target.x < transform.position.x)
                {
                    ChildPlayer.transform.localScale = new Vector3(1, 1, 0);
                }
                // Only playerTouch, the camera goal, is clamped to the background limits. target
                // stays unclamped, so the player may move past where the camera stops.
                if (playerTouch.x > LimitX)
                {
                    playerTouch.x = LimitX;
                }
                else if (playerTouch.x < -LimitX)
                {
                    playerTouch.x = -LimitX;
                }
                if (playerTouch.y > LimitY)
                {
                    playerTouch.y = LimitY;
                }
                else if (playerTouch.y < -LimitY)
                {
                    playerTouch.y = -LimitY;
                }
                // With chedochoi at 0, x is capped at TransLightning. If TransLightning.x is 8, a
                // touch at x 7.6 (beyond 7.5) snaps both goals to 8, while a touch at 7.4 is kept.
                if (PlayerPrefs.GetInt("chedochoi", 0) == 0)
                {
                    if (target.x > TransLightning.position.x - 0.5f)
                    {
                        target.x = TransLightning.position.x;
                        playerTouch.x = TransLightning.position.x;
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButton(0) == true && ischeckwin == false && isPause == false && !EventSystem.current.IsPointerOverGameObject(0))
            {
                playerTouch = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (target.x > transform.position.x)
                {
                    ChildPlayer.transform.localScale = new Vector3(-1, 1, 0);
                }
                else if (target.x < transform.position.x)
                {
                    ChildPlayer.transform.localScale = new Vector3(1, 1, 0);
                }
                if (playerTouch.x > LimitX)
                {
                    playerTouch.x = LimitX;
                }
                else if (playerTouch.x < -LimitX)
                {
                    playerTouch.x = -LimitX;
                }
                if (playerTouch.y > LimitY)
                {
                    playerTouch.y = LimitY;
                }
                else if (playerTouch.y < -LimitY)
                {
                    playerTouch.y = -LimitY;
                }
                if (PlayerPrefs.GetInt("chedochoi", 0) == 0)
                {
                    if (target.x > TransLightning.position.x - 0.5f)
                    {
                        target.x = TransLightning.position.x;
                        playerTouch.x = TransLightning.position.x;
                    }
                }
            }
        }
        // A Lerp factor of 1 returns target itself, so TrialRender jumps to the goal every frame.
        TrialRender.transform.position = Vector2.Lerp(TrialRender.transform.position, target, 1f);
        // Moves the camera a fixed fraction speedCamera of the remaining gap each frame, with z
        // pinned to -10 so it stays in front of the scene.
        CameraObject.transform.position = Vector3.Lerp(CameraObject.transform.position, new Vector3(playerTouch.x, playerTouch.y, -10f), speedCamera);
        // Speed scales with distance and tier. At distance 6, deltaTime 0.016 and size 2 the step
        // is 0.096, which is raised to the floor of 0.15. At size 6 and distance 10 it is 0.48.
        float step = Vector2.Distance(transform.position, target) * Time.deltaTime * size / 2;
        if (step <= 0.15f)
        {
            step = 0.15f;
        }
        // MoveTowards never overshoots target. Because it works on Vector2, the assigned position
        // gets z 0 whatever z target carries.
        transform.position = Vector2.MoveTowards(transform.position, target, step);
    }
    // choi 2 ngon tay
    void ModeChoi2()
    {
        // The joystick offset is added to the current position, so holding the stick keeps pushing
        // target ahead of the player.
        Vector3 delta = joytick.Delta * speedMode2;
        Vector3 newPos = transform.position + delta;
        // target is the joystick point clamped to the visible camera rectangle. newPos is the
        // same point clamped to the background limits and only drives the camera.
        target = transform.position + delta;

        // These bounds are the visible camera rectangle, computed from the camera's current center
        // and half extents.
        float leftLimit = Camera.main.transform.position.x - (Camera.main.orthographicSize * Camera.main.aspect);
        float rightLimit = Camera.main.transform.position.x + (Camera.main.orthographicSize * Camera.main.aspect);
        float bottomLimit = Camera.main.transform.position.y - Camera.main.orthographicSize;
        float topLimit = Camera.main.transform.position.y + Camera.main.orthographicSize;

        if (target.x < leftLimit)
        {
            target.x = leftLimit;
        }
        if (target.x > rightLimit)
        {
            target.x = rightLimit;
        }
        if (target.y < bottomLimit)
        {
            target.y = bottomLimit;
        }
        if (target.y > topLimit)
        {
            target.y = topLimit;
        }

        if (target.x > transform.position.x)
        {
            ChildPlayer.transform.localScale = new Vector3(-1, 1, 0);
        }
        else if (target.x < transform.position.x)
        {
            ChildPlayer.transform.localScale = new Vector3(1, 1, 0);
        }
        // newPos is clamped like playerTouch in ModeChoi1, to ±LimitX and ±LimitY, so the camera
        // stays over the background.
        if (newPos.x > LimitX)
        {
            newPos.x = LimitX;
        }
        else if (newPos.x < -LimitX)
        {
            newPos.x = -LimitX;
        }
        if (newPos.y > LimitY)
        {
            newPos.y = LimitY;
        }
        else if (newPos.y < -LimitY)
        {
            newPos.y = -LimitY;
        }
        // Applies the same TransLightning cap as ModeChoi1 to both the player goal and the camera
        // goal.
        if (PlayerPrefs.GetInt("chedochoi", 0) == 0)
        {
            if (target.x > TransLightning.position.x - 0.5f)
            {
                target.x = TransLightning.position.x;
                newPos.x = TransLightning.position.x;
            }
        }

        // The camera follows twice as fast here as in ModeChoi1.
        CameraObject.transform.position = Vector3.Lerp(CameraObject.transform.position, new Vector3(newPos.x, newPos.y, -10f), speedCamera*2);
        // Closes speed * deltaTime of the gap each frame. At speed 3 and deltaTime 0.02 that is 6%
        // of the remaining distance.
        transform.position = Vector2.Lerp(transform.position, target, speed * Time.deltaTime);
    }
    // noi so mang 
    private void QuanliMangTru()
    {
        txtMang.text = "x" + somang;
    }
    // noi thanh scale ti le
    private void ShowThanhScale()
    {
        // Bar fill ratio. For example, 80 of 160 gives 0.5.
        imgScale.fillAmount = scorekinhnghiem / MaxScoreLv;
    }
    // stop player 3s
    void enablePlayerControl()
    {
        // Re-enabling this component restarts Update, which is what lets the player move again.
        gameObject.GetComponent<Game_PlayerControl>().enabled = true;
        Giatdien.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Once a win is set, no further pickup or hit is processed.
        if (ischeckwin)
        {
            return;
        }

        if (other.gameObject.tag == "s" && vongbaove == false)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.eat_Sua);
            // Disabling this component stops Update, so the player cannot move for 3 seconds.
            // Cancelling first makes a repeat hit restart the full 3 seconds.
            gameObject.GetComponent<Game_PlayerControl>().enabled = false;
            Giatdien.SetActive(true);

            CancelInvoke("enablePlayerControl");
            Invoke("enablePlayerControl", 3);
        }
        if (other.gameObject.tag == "x")
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.eat_coin);
            // Must run before the color change below, because TextShowScore assigns the txtObj
            // that is recolored.
            TextShowScore(1);
            _coin = PlayerPrefs.GetInt("_coin", 0);
            txtObj.transform.GetChild(0).GetComponent<TextMesh>().color = Color.yellow;
            // The += inside the call stores the incremented value, and the same value then feeds
            // txtCoin.
            PlayerPrefs.SetInt("_coin", _coin += 1);
            txtCoin.text = _coin + "";
            other.Recycle();
            
        }
        if (other.gameObject.layer == 11)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.eat_Saobien);
            // Adds 10 to both the bar and the score. The bar image and the win check refresh only
            // in the fish branch.
            scorekinhnghiem += 10;
            scoreplayer += 10;
            ShowDiem();
            other.Recycle();
            TextShowScore(10);

        }
        if (other.gameObject.tag == "b")
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.eat_Bomb);

            XuLyMang();

        }
        if (other.gameObject.layer == 8)
        {
            if (ischeckwin == false)
            {
                // A bigger fish costs somang. An equal-size fish does nothing. A smaller fish is
                // eaten, unless checkset is true.
                if (size < other.gameObject.GetComponent<LoaiCaControler>().size)
                {   
                    XuLyMang();
                }
                else if (size > other.gameObject.GetComponent<LoaiCaControler>().size && checkset == false)
                {
                    SoundManagerController.Instance.PlaySound(SoundTypes.eatCa);
                    int skinplayer = PlayerPrefs.GetInt("skinplayer", 0);
                    // Gain is the fish's scoreca plus the current skin's kinhnghiem from
                    // CreatDataJson.player. The shown score always gets the full amount.
                    TextShowScore(other.GetComponent<LoaiCaControler>().scoreca + CreatDataJson.player[skinplayer].kinhnghiem);
                    scoreplayer += other.GetComponent<LoaiCaControler>().scoreca + CreatDataJson.player[skinplayer].kinhnghiem;
                    // The bar gain shrinks with tier. A 12-point meal adds 12 at size 2, 6 at size
                    // 4 and 4 at size 6, so each later stretch of the bar takes more meals.
                    if (size < 4)
                    {
                        scorekinhnghiem += other.GetComponent<LoaiCaControler>().scoreca + CreatDataJson.player[skinplayer].kinhnghiem;
                    }
                    else if (size < 6)
                    {
                        scorekinhnghiem += (other.GetComponent<LoaiCaControler>().scoreca + CreatDataJson.player[skinplayer].kinhnghiem) / 2;
                    }
                    else
                    {
                        scorekinhnghiem += (other.GetComponent<LoaiCaControler>().scoreca + CreatDataJson.player[skinplayer].kinhnghiem) / 3;
                    }
                    ShowThanhScale();
                    skeleton.AnimationName = eat;
                    
                    // Restarting the 0.2 second timer keeps the eat animation playing through
                    // quick successive meals.
                    CancelInvoke("SetAnimationIdle");
                    Invoke("SetAnimationIdle", 0.2f);
                    ShowDiem();

                    // At level 3 (MaxScoreLv 160), the player grows to size 4 at 32 bar points and
                    // to size 6 at 96. Both checks run in order, so one large meal can go straight
                    // from 2 to 6.
                    if (scorekinhnghiem / MaxScoreLv >= 0.2f && size < 4)
                    {
                        SoundManagerController.Instance.PlaySound(SoundTypes.PlayerLvUp);
                        transform.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 1f);
                        Baove.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                        size = 4;

                    }
                    if (scorekinhnghiem / MaxScoreLv >= 0.6f && size < 6)
                    {
                        SoundManagerController.Instance.PlaySound(SoundTypes.PlayerLvUp);
                        transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
                        Baove.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
                        size = 6;
                    }
                    // Runs after growth, so a meal that fills the bar both grows the player and
                    // ends the round.
                    CheckWin();
                    //cua player an xong
                    GameObject obj = crumch.Spawn(other.transform.position, Quaternion.identity);
                    obj.transform.localScale = new Vector3(2, 2, 2);
                    // The crunch effect shrinks from 2 to 0.5 over 0.4 seconds and returns to the
                    // pool when the tween completes.
                    obj.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.4f).OnComplete(delegate 
                    {   obj.Recycle(); 
                    }); 
                    other.Recycle();
                }
            }
        }
        if (other.tag == "Lightning")
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.tiengset);
            // Switches on the skin's lightning effect. OnTriggerExit2D sets it back to 0 and
            // clears checkset.
            Lightning._Value2 = 2;
            
            checkset = true;
        }

    }
    void SetAnimationIdle()
    {
        skeleton.AnimationName = idle;
    }
    // show diem be mat
    void TextShowScore(float score)
    {
        // Spawns the popup half a unit above the player and keeps it in txtObj for the coin branch
        // to recolor.
        txtObj = TextShowDiem.Spawn(transform.position + new Vector3(0, 0.5f, 0));
        txtObj.transform.localScale = Vector3.one;
        txtObj.transform.GetChild(0).GetComponent<TextMesh>().text = "+" + score;
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Lightning")
        {
            Lightning._Value2 = 0;
            checkset = false;
        }
    }
    // noi cac dieu kien xay ra cho nhan vat
    public void XuLyMang()
    {
        // Nothing happens while vongbaove is true. With somang 2 the player drops to 1 and
        // respawns. With somang 1 it drops to 0 and the round is lost.
        if (somang > 1 && vongbaove==false)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.playerdie);
            somang--;
            // Turning the bubble off then on restarts it even when it is already showing.
            bongbong.SetActive(false);
            bongbong.SetActive(true);
            Invoke("tatBongbong", 3);
            QuanliMangTru();
            EffectDie.Spawn(transform.position);
            // Deactivating hides the player and stops Update. HoiSinh, invoked 1 second later,
            // reactivates it.
            gameObject.SetActive(false);
            Invoke("HoiSinh", 1);
        }
        else if (somang <= 1 && vongbaove==false)
        {
            somang--;
            gameObject.SetActive(false);
            QuanliMangTru();
            CheckLose();
        }
    }
    // hieu ung bong bong
    void tatBongbong()
    {
        bongbong.SetActive(false);
    }
    // hieu ung hoi sinh
    void HoiSinh()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.hoisinh);
        // The 5 seconds of vongbaove after respawn keep an overlapping enemy from costing somang
        // again at once.
        vongbaove = true;
        gameObject.SetActive(true);
        SetModControll();
        // Respawns at vitrihoisinh's x and the camera's current y, matching the position used by
        // Start.
        transform.position = new Vector3(vitrihoisinh.transform.position.x, CameraObject.transform.position.y, transform.position.z);
        ChildPlayer.transform.localScale = Vector3.zero;
        ChildPlayer.transform.DOScale(new Vector3(-1, 1, 0), 0.5f).SetEase(Ease.InOutBack).SetUpdate(true);
        Baove.gameObject.SetActive(true);
        // Cancels first, so a pending Tatbaove from an earlier call cannot end this new protection
        // early.
        CancelInvoke("Tatbaove");
        Invoke("Tatbaove", 5);
    }
    //tat vong bao ve
    private void Tatbaove()
    {
        vongbaove = false;
        Baove.gameObject.SetActive(false);
    }
    // set diem vao giao dien
    public void ShowDiem()
    {
        txtScore.text = scoreplayer.ToString();

    }
    // kieu kien hoan thanh
    private void CheckWin()
    {
        // Only fish meals call this, so the round is won on the meal that brings the bar to
        // MaxScoreLv.
        if (scorekinhnghiem >= MaxScoreLv)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.showWin);
            ischeckwin = true;
            if (scoreplayer > PlayerPrefs.GetFloat("bestscore", 0))
            {
                PlayerPrefs.SetFloat("bestscore", scoreplayer);
                // The score is cast to int before posting, so a fractional score is truncated.
                GPS.Ins.PostToLeaderboard((int)scoreplayer, "LEADERBOARD_ID_PLACEHOLDER");

            }
            if (target.x > transform.position.x)
            {
                transform.GetChild(0).localScale = new Vector3(-1, 1, 0);
            }
            else if (target.x < transform.position.x)
            {
                transform.GetChild(0).localScale = new Vector3(1, 1, 0);
            }
            bongbong_win.SetActive(false);
            bongbong_win.SetActive(true);
            // The win popup opens 2 seconds later, after the bubble effect.
            Invoke("Batwin", 2);
            txtScoreWin.text = "Score      " + scoreplayer;
            txtBestScore.text = "HiScore    " + PlayerPrefs.GetFloat("bestscore", 0);
            txtCoinWin.text = PlayerPrefs.GetInt("_coin", 0) + "";
            // The += saves the next level. Later code indexes the level list from this new value,
            // and RestartPlay undoes the increment.
            PlayerPrefs.SetFloat("_level", _level += 1);
            // Stops CaControler's timed spawning so the board stops filling while the popup is
            // open.
            CaControler.ins.CancelInvoke("CountTime");
            CaControler.ins.CancelInvoke("SinhCa");
            CaControler.ins.CancelInvoke("SaoBien");
            if (_level > PlayerPrefs.GetFloat("Maxlv", 1))
            {
                PlayerPrefs.SetFloat("Maxlv", _level);
            }
            List<LevelInfor> levels = ReadWriteFile.ReadList<List<LevelInfor>>("LevelSave");
            // Stars come from the remaining somang: 4 or more gives 3, 3 gives 2, 2 gives 1, and
            // below that none are lit and NumStar is left as saved.
            if (somang >= 4)
            {
                // _level was already incremented, so _level - 2 is the zero-based index of the
                // level just won. Winning level 3 writes index 2, and the saved list must have
                // that entry.
                levels[((int)_level) - 2].NumStar = 3;
                star1.sprite = StarOn;
                star2.sprite = StarOn;
                star3.sprite = StarOn;
                // Lit stars pulse without end. DOKill on unlit stars stops a pulse left from an
                // earlier win.
                star1.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
                star2.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
                star3.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
            }
            else if (somang >= 3)
            {
                levels[((int)_level) - 2].NumStar = 2;
                star1.sprite = StarOn;
                star2.sprite = StarOn;
                star3.sprite = StarOf;
                star1.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
                star2.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
                star3.transform.DOKill();
            }
            else if (somang >= 2)
            {
                levels[((int)_level) - 2].NumStar = 1;
                star1.sprite = StarOn;
                star2.sprite = StarOf;
                star3.sprite = StarOf;
                star1.transform.DOScale(Vector3.one * 1.1f, 0.3f).SetLoops(-1,LoopType.Yoyo);
                star2.transform.DOKill();
                star3.transform.DOKill();
            }
            else
            {
                star1.sprite = StarOf;
                star2.sprite = StarOf;
                star3.sprite = StarOf;
                star1.transform.DOKill();
                star2.transform.DOKill();
                star3.transform.DOKill();
            }
            ReadWriteFile.SaveList<List<LevelInfor>>(levels, "LevelSave");
        }
    }
    void Batwin()
    {
        bongbong_win.SetActive(false);
        PopupWin.SetActive(true);
        // Shows a full-screen ad along with the win popup.
        API.ShowFull();
    }
    // lose game
    public void CheckLose()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.showLost);
        // Marks the round lost, which blocks the Escape pause in Update, and stops CaControler's
        // spawn timers before showing the results.
        ischecklose = true;
        CaControler.ins.CancelInvoke("CountTime");
        CaControler.ins.CancelInvoke("SinhCa");
        CaControler.ins.CancelInvoke("SaoBien");
        
        PopupLose.SetActive(true);
        gameObject.SetActive(false);
        txtScoreLose.text = scoreplayer + "";
        txtBestScoreLose.text = PlayerPrefs.GetFloat("bestscore", 0) + "";
        txtCoinLose.text = PlayerPrefs.GetInt("_coin", 0) + "";
        txtLevelLose.text = "Level " + _level + " Defeate!";
        API.ShowFull();
    }
    public void LoadSeenPlay()
    {
        // The level pref is read without a default, so a missing key gives 0 and takes this
        // branch. From 31 on, only the final message is shown.
        if (PlayerPrefs.GetFloat("_level") < 31)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
            // Random.Range with int bounds excludes 4, so this picks index 0 to 3 and clip needs
            // at least four entries.
            int randomsound = Random.Range(0, 4);
            if (bgmusic != null && PlayerPrefs.GetInt("bgMusic") == 0)
            {
                bgmusic.GetComponent<AudioSource>().clip = clip[randomsound];
                bgmusic.GetComponent<AudioSource>().Play();
            }
            CameraObject.transform.position = vitricamera;
            // Reactivating the player first matters, because the tag searches below find only
            // active objects.
            HoiSinh();
            Cacontroler.SetActive(true);
            CaControler.ins.CancelInvoke("CountTime");
            CaControler.ins.CancelInvoke("SinhCa");
            CaControler.ins.CancelInvoke("SaoBien");
            // Sends every active fish, bomb, coin, star and "s" object back to the pool so the
            // next round starts empty.
            fish = GameObject.FindGameObjectsWithTag("ca");
            foreach (GameObject i in fish)
            {
                i.Recycle();
            }
            bomb = GameObject.FindGameObjectsWithTag("b");
            foreach (GameObject i in bomb)
            {
                i.Recycle();
            }
            coin_tien = GameObject.FindGameObjectsWithTag("x");
            foreach (GameObject i in coin_tien)
            {
                i.Recycle();
            }
            saobien = GameObject.FindGameObjectsWithTag("Star");
            foreach (GameObject i in saobien)
            {
                i.Recycle();
            }
            consua = GameObject.FindGameObjectsWithTag("s");
            foreach (GameObject i in consua)
            {
                i.Recycle();
            }
            // Empties CaControler's listInt from the end.
            for (int i = CaControler.ins.listInt.Count - 1; i >= 0; i--)
            {
                CaControler.ins.listInt.RemoveAt(i);
            }
            PopupLose.SetActive(false);
            PopupWin.SetActive(false);
            // At levels 11 and 21, the round is not restarted here. The dialogue panel opens, and
            // idSkip is set for whatever handles that panel.
            if (PlayerPrefs.GetFloat("_level") == 11)
            {
                PanelHoiThoai.SetActive(true);
                TextHoithoai.text = "Congratulation! You are the king of sea, go further to find the new challenges and more treasures!";
                idSkip = 5;
            }
            else if (PlayerPrefs.GetFloat("_level") == 21)
            {
                idSkip = 6;
                PanelHoiThoai.SetActive(true);
                TextHoithoai.text = "You are very strong now, you could go to the dead ocean where there are the most violent fishes!";
            }
            else
            {
                // Reruns the round setup by hand. CaControler.ins.Start restarts spawning after
                // the timers were cancelled above.
                Start();
                CaControler.ins.Start();
            }
        }
        else
        {
            Cacontroler.SetActive(true);
            CaControler.ins.CancelInvoke("CountTime");
            CaControler.ins.CancelInvoke("SinhCa");
            CaControler.ins.CancelInvoke("SaoBien");
            fish = GameObject.FindGameObjectsWithTag("ca");
            foreach (GameObject i in fish)
            {
                i.Recycle();
            }
            bomb = GameObject.FindGameObjectsWithTag("b");
            foreach (GameObject i in bomb)
            {
                i.Recycle();
            }
            coin_tien = GameObject.FindGameObjectsWithTag("x");
            foreach (GameObject i in coin_tien)
            {
                i.Recycle();
            }
            saobien = GameObject.FindGameObjectsWithTag("Star");
            foreach (GameObject i in saobien)
            {
                i.Recycle();
            }
            consua = GameObject.FindGameObjectsWithTag("s");
            foreach (GameObject i in consua)
            {
                i.Recycle();
            }
            for (int i = CaControler.ins.listInt.Count - 1; i >= 0; i--)
            {
                CaControler.ins.listInt.RemoveAt(i);
            }
            PopupLose.SetActive(false);
            PopupWin.SetActive(false);
            PanelHoiThoai.SetActive(true);
            TextHoithoai.text = "Nothing can stop you right now. The new lands, new enemies, new equipment will be come in the next stages!";
        }
    }
    public void ContinuePlayAds()
    {
        // Revives in place. Unlike LoadSeenPlay, it does not clear the board or call Start, so
        // scores, size and level carry over.
        if (PlayerPrefs.GetFloat("_level") < 31)
        {
            SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
            HoiSinh();
            // Clearing ischecklose lets Escape pause again.
            ischecklose = false;
            Cacontroler.SetActive(true);
            CaControler.ins.CancelInvoke("CountTime");
            CaControler.ins.CancelInvoke("SinhCa");
            CaControler.ins.CancelInvoke("SaoBien");
            PopupLose.SetActive(false);
            PopupWin.SetActive(false);
            CaControler.ins.Start();
        }
        else
        {
            PopupLose.SetActive(false);
            PopupWin.SetActive(false);
            PanelHoiThoai.SetActive(true);
            TextHoithoai.text = "Nothing can stop you right now. The new lands, new enemies, new equipment will be come in the next stages!";
        }
    }
    // play again
    public void RestartPlay()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);

        // CheckWin already advanced the level, so replaying after a win first steps it back.
        // Winning level 3 and restarting replays level 3.
        if (ischeckwin)
        {
            PlayerPrefs.SetFloat("_level", _level -= 1);
        }
        CameraObject.transform.position = vitricamera;
        HoiSinh();
        Cacontroler.SetActive(true);
        CaControler.ins.CancelInvoke("CountTime");
        CaControler.ins.CancelInvoke("SinhCa");
        CaControler.ins.CancelInvoke("SaoBien");
        fish = GameObject.FindGameObjectsWithTag("ca");
        foreach (GameObject i in fish)
        {
            i.Recycle();
        }
        bomb = GameObject.FindGameObjectsWithTag("b");
        foreach (GameObject i in bomb)
        {
            i.Recycle();
        }
        coin_tien = GameObject.FindGameObjectsWithTag("x");
        foreach (GameObject i in coin_tien)
        {
            i.Recycle();
        }
        saobien = GameObject.FindGameObjectsWithTag("Star");
        foreach (GameObject i in saobien)
        {
            i.Recycle();
        }
        consua = GameObject.FindGameObjectsWithTag("s");
        foreach (GameObject i in consua)
        {
            i.Recycle();
        }
        for (int i = CaControler.ins.listInt.Count - 1; i >= 0; i--)
        {
            CaControler.ins.listInt.RemoveAt(i);
        }
        PopupLose.SetActive(false);
        PopupWin.SetActive(false);
        // Start resets somang, scores and size after HoiSinh has repositioned the player.
        Start();
        CaControler.ins.Start();

    }
    // hut ca
    public void HutEnemy()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Spends one "itemhut" from PlayerPrefs. checkhut stays true for 8 seconds, and a second
        // use restarts the full 8 seconds.
        if (PlayerPrefs.GetInt("itemhut", 0) > 0)
        {
            speedup = PlayerPrefs.GetInt("itemhut", 0);
            PlayerPrefs.SetInt("itemhut", speedup -= 1);
            checkhut = true;
            EffectHutItem.SetActive(true);
            CancelInvoke("TatHut");
            Invoke("TatHut", 8f);
            SoluongItem();
        }
        else
        {
            ThongbaohetItem.SetActive(true);
            ThongbaohetItem.GetComponent<Text>().text = "You have not this item!";
            // Replays the notice animation from normalized time 0, even if it is already showing.
            ThongbaohetItem.GetComponent<Animator>().Play(0, -1, 0);
        }
    }
    void TatHut()
    {
        checkhut = false;
        EffectHutItem.SetActive(false);
    }
    // go to home
    public void BackHome()
    {
        // Loads another scene. Time.timeScale is not reset here.
        SceneManager.LoadScene("MainPlay");
    }
    public void ShowPopupPause()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Shows a full-screen ad when the pause popup opens.
        API.ShowFull();
        isPause = true;
        PopupPause.SetActive(true);
        txtCoinPause.text = "x" + PlayerPrefs.GetInt("_coin", 0);
        txtLevelPause.text = "Level" + _level;
        Time.timeScale = 0;
    }
    public void ClosePause()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        isPause = false;
        PopupPause.SetActive(false);
        Time.timeScale = 1;
    }
    // lam dung ca
    public void GiatDien()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Freezes every active "ca" fish for 3 seconds by disabling its LoaiCaControler and
        // showing its child at index 1. With no fish found, the item is still spent and no timer
        // is set.
        if (PlayerPrefs.GetInt("lightning", 0) > 0)
        {
            lightning = PlayerPrefs.GetInt("lightning", 0);
            PlayerPrefs.SetInt("lightning", lightning -= 1);
            stopCa = GameObject.FindGameObjectsWithTag("ca");
            foreach (GameObject i in stopCa)
            {
                // Cancel then Invoke on each pass leaves exactly one pending TatGiatDien, 3
                // seconds after the loop.
                CancelInvoke("TatGiatDien");
                i.GetComponent<LoaiCaControler>().enabled = false;
                i.transform.GetChild(1).gameObject.SetActive(true);
                Invoke("TatGiatDien", 3);
            }
            SoluongItem();
        }
        else
        {
            ThongbaohetItem.SetActive(true);
            ThongbaohetItem.GetComponent<Text>().text = "You have not this item!";
            ThongbaohetItem.GetComponent<Animator>().Play(0, -1, 0);
        }
    }
    // tat dung ca
    private void TatGiatDien()
    {
        // Restores the fish found by the last GiatDien. The null check skips any that were
        // destroyed in the meantime.
        foreach (GameObject i in stopCa)
        {
            if (i != null)
            {
                i.GetComponent<LoaiCaControler>().enabled = true;
                i.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }
    public void BatBaove()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Spends one "protect" for 5 seconds of vongbaove, replacing any protection timer already
        // running.
        if (PlayerPrefs.GetInt("protect", 0) > 0)
        {
            protect = PlayerPrefs.GetInt("protect", 0);
            PlayerPrefs.SetInt("protect", protect -= 1);
            CancelInvoke("Tatbaove");
            vongbaove = true;
            Baove.SetActive(true);
            Invoke("Tatbaove", 5);
            SoluongItem();
        }
        else
        {
            ThongbaohetItem.SetActive(true);
            ThongbaohetItem.GetComponent<Text>().text = "You have not this item!";
            ThongbaohetItem.GetComponent<Animator>().Play(0, -1, 0);
        }
    }
    // go to shop
    public void BatShop()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);

        PanelShop.SetActive(true);
        // Calls ShopManager.Start directly so the shop refreshes each time it opens, then freezes
        // time behind it.
        PanelShop.GetComponent<ShopManager>().Start();
        isPause = true;
        Time.timeScale = 0;

    }
    //hoisinh lose ve
    public void btnHoiSinh()
    {
        int _coind = PlayerPrefs.GetInt("_coin", 0);
        // Costs 50 coins, so 120 becomes 70. Setting somang to 2 makes XuLyMang take the respawn
        // branch and leave 1, unless vongbaove is true.
        if (PlayerPrefs.GetInt("_coin", 0) >= 50)
        {
            PlayerPrefs.SetInt("_coin", _coind - 50);
            somang = 2;
            XuLyMang();
            txtCoin.text = PlayerPrefs.GetInt("_coin", 0) + "";
            PopupLose.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetUpdate(true).OnComplete(delegate
            {
                PopupLose.SetActive(false);
                PopupLose.transform.localScale = Vector3.one;
            });
            // Then resets the board. LoadSeenPlay may call Start, which sets somang back to 4.
            LoadSeenPlay();

        }
        else
        {
            ThongbaohetItem.SetActive(true);
            ThongbaohetItem.GetComponent<Text>().text = "You have not enough coin!";
            ThongbaohetItem.GetComponent<Animator>().Play(0, -1, 0);
        }
    }


    public void btnLeaderBoard()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        GPS.Ins.ShowLeaderboardUI();
    }
    public void btnAtrischment()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        GPS.Ins.ShowAchievementsUI();
    }

    // videos ads
    public void btnVideoAdsHoiSinh()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        // Passes the revive callback to API.ShowAdmobVideo.
        API.ShowAdmobVideo(HoiSinhADS);
    }
    public void btnVideoAdsCongCoin()
    {
        SoundManagerController.Instance.PlaySound(SoundTypes.TouchBtn);
        API.ShowAdmobVideo(CongCoinADS);
    }

    public void HoiSinhADS()
    {
        // A zero-delay Invoke runs the revive in this component's own invoke pass instead of
        // inside the ad callback.
        Invoke("ThucThiHoiSinh", 0);
    }
    void ThucThiHoiSinh()
    {
        // Setting somang to 4 sends XuLyMang down the respawn branch, leaving 3 before
        // ContinuePlayAds resumes the round.
        somang = 4;
        XuLyMang();
        PopupLose.transform.DOScale(new Vector3(1, 0, 1), 0.3f).SetUpdate(true).OnComplete(delegate
            {
                PopupLose.SetActive(false);
                PopupLose.transform.localScale = Vector3.one;
            });

            ContinuePlayAds();

    }
    // ads cong coin
    public void CongCoinADS()
    {
        Invoke("ThucThiCongCoin", 0);
    }
    void ThucThiCongCoin()
    {
        // Adds 50 coins and refreshes every coin label that may be on screen.
        int _coind = PlayerPrefs.GetInt("_coin", 0);
        PlayerPrefs.SetInt("_coin", _coind + 50);
        SetTextCoin();
        SoundManagerController.Instance.PlaySound(SoundTypes.eat_coin);
    }
    void SetTextCoin()
    {
        txtCoin.text = PlayerPrefs.GetInt("_coin", 0) + "";
        txtCoinWin.text = PlayerPrefs.GetInt("_coin", 0) + "";
        txtCoinLose.text = PlayerPrefs.GetInt("_coin", 0) + "";
    }

    public void TestCongCoin()
    {
        // Overwrites the coin pref with 40000 instead of adding to it.
        PlayerPrefs.SetInt("_coin", 40000);
    }

}

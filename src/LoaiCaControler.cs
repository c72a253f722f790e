/*
 * Swims an enemy fish and settles its contacts. Start sets a level-scaled speed and schedules
 * Randomboi, which re-rolls speed, a target point and one of four movement patterns held in
 * cachdichuyen. Update, skipped while the player is paused, runs that pattern or pulls the fish
 * toward the player. Trigger contacts let it eat smaller fish, turn away from a bigger layer-10
 * object, and freeze for four seconds on an "s" tag.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Enemy fish. Instance holds the last instance that ran Awake.
/// </summary>
public class LoaiCaControler : MonoBehaviour
{
    public bool isLeft;
    public float speed;
    public int size;
    public float scoreca;
    private int cachdichuyen;
    private int random;
    private Vector3 target;
    public static LoaiCaControler Instance;
    private GameObject EffectStar;
    [SpineAnimation]
    public string swing;
    [SpineAnimation]
    public string eat;
    private SkeletonAnimation skeleton;
    private void OnEnable()
    {
        if(EffectStar!=null)
        {
            EffectStar.SetActive(false);
        }
    }
    private void Awake()
    {
        Instance = this;
    }
   
    void Start()
    {
        // Speed scales with the saved level: level 1 gives about 1.17 to 4.17, level 6 gives 2 to
        // 5.
        speed = Random.Range(1 + PlayerPrefs.GetFloat("_level", 1) / 6, 4 + PlayerPrefs.GetFloat("_level", 1) / 6);
        // The integer Range yields 3 or 4, so Randomboi runs at once and then every 3 or 4
        // seconds.
        InvokeRepeating("Randomboi", 0, Random.Range(3,5));
         cachdichuyen = Random.Range(1, 5);
        skeleton = transform.GetChild(0).GetComponent<SkeletonAnimation>();
        // Only fish below size 7 read their second child as the star effect; for larger ones
        // EffectStar stays null.
        if (size < 7)
        {
        EffectStar = transform.GetChild(1).gameObject;
        EffectStar.SetActive(false);
        }
    }

   
    void Update()
    {
        if (Game_PlayerControl.Instance != null)
            if (Game_PlayerControl.Instance.isPause == false)
            {                               
                float dis = Vector3.Distance(transform.position, Game_PlayerControl.Instance.transform.position);
             

                // Pulling toward the player at 8 units per second overrides every movement
                // pattern.
                if (Game_PlayerControl.Instance.checkhut && dis<=4 && size <Game_PlayerControl.Instance.size&&Game_PlayerControl.Instance.checkset==false)
                {
                    transform.position = Vector3.MoveTowards(transform.position, Game_PlayerControl.Instance.transform.position, 8 * Time.deltaTime);
                        
                }
              else if (PlayerPrefs.GetInt("chedochoi", 0) == 0) {
                    // With chedochoi at 0, every fish swims pattern 2 whatever cachdichuyen holds.
                    CachDichuyen2();
                   
                }
                else if (cachdichuyen == 1)
                {                  
                     CachDichuyen1();
                   
                }
                else if (cachdichuyen == 2)
                {
                   
                    CachDichuyen2();
                }
                else if (cachdichuyen == 3)
                {
                    CachDichuyen3();
                }
                else if (cachdichuyen == 4)
                {
                    CachDichuyen4();
                }

            }

           
        
    }


    void Randomboi()
    {
       
            random = Random.Range(0, 10);
        // A re-rolled speed uses level/8, so level 1 gives about 1.13 to 3.13; target coordinates
        // are integers from -50 to 49.
        speed = Random.Range(1 + PlayerPrefs.GetFloat("_level", 1) /8, 3 + PlayerPrefs.GetFloat("_level", 1) / 8);
        target = new Vector3(Random.Range(-50, 50), Random.Range(-50, 50));
            cachdichuyen = Random.Range(1,5);
        
    }
    private void CachDichuyen1()
    {
        // random runs 0 to 9: below 4 swims left, above 4 right, and exactly 4 matches neither
        // branch, so the fish holds still until the next roll.
        if (random < 4 )
        {
            this.transform.Translate(Vector3.left * speed * Time.deltaTime);
          
           this.transform.localScale = new Vector3(isLeft ? 1 : -1, 1, 0);
           
        }
        else if(random > 4 )
        {
                this.transform.Translate(Vector3.right * speed * Time.deltaTime);
           this.transform.localScale = new Vector3(isLeft ? -1 : 1, 1, 0);
           
        }
    }
    private void CachDichuyen2()
    {
        this.transform.Translate(Vector3.left * speed * Time.deltaTime);
        this.transform.localScale = new Vector3(isLeft ? 1 : -1, 1, 0);
    }
    private void CachDichuyen3()
    {       
            this.transform.Translate(Vector3.right * speed * Time.deltaTime);
        this.transform.localScale = new Vector3(isLeft ? -1 : 1, 1, 0);                          
    }
    private void CachDichuyen4()
    {
        // Moves 0.1% of the remaining distance each frame, so at 50 units away it steps 0.05
        // units.
        this.transform.position = Vector3.Lerp(transform.position, target, 0.001f);
        if (target.x < transform.position.x)
        {
            this.transform.localScale = new Vector3(isLeft ? 1 : -1, 1, 0);
        }
        else
        {
            this.transform.localScale = new Vector3(isLeft ? -1 : 1, 1, 0);
        }
    }
  
    private void enableLoaiCaControler()
    {
        // Invoke still fires on a disabled component, so this ends the freeze set in
        // OnTriggerEnter2D.
        GetComponent<LoaiCaControler>().enabled = true;
        EffectStar.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ca")
        {
            if(size > other.gameObject.GetComponent<LoaiCaControler>().size)
            {
                other.Recycle();
                if (skeleton != null)
                {
                    skeleton.AnimationName = eat;
                    // Cancelling first means each new catch restarts the 0.2 s before returning to
                    // swing.
                    CancelInvoke("SetAnimationIdle");
                    Invoke("SetAnimationIdle", 0.2f);
                }

            }
        }

        if (other.gameObject.layer == 10)
        {
            if(size < Game_PlayerControl.Instance.size)
            {
                // Turns away: pattern 1 swaps random to the other side of 4, patterns 2 and 3
                // swap, and pattern 4 becomes 2.
                if (cachdichuyen == 1)
                {
                    if (random < 4)
                    {
                        random = 5;
                    }
                    else
                    {
                        random = 3;
                    }
                }
                else if (cachdichuyen == 2)
                {
                    cachdichuyen = 3;
                }
                else if (cachdichuyen == 3)
                {
                    cachdichuyen = 2;
                }
                else if (cachdichuyen == 4)
                {
                    cachdichuyen = 2;
                }
            }
        }

        if(other.gameObject.tag=="s")
        {
            if(size < 6)
            {
                // Disabling stops Update; fish below size 6 always had EffectStar assigned in
                // Start.
                gameObject.GetComponent<LoaiCaControler>().enabled = false;
                if(EffectStar!=null)
                {
                    EffectStar.SetActive(true);
                }
                // A repeat hit restarts the full 4 seconds.
                CancelInvoke("enableLoaiCaControler");
                Invoke("enableLoaiCaControler", 4f);

            }
        }
    }

    private void SetAnimationIdle()
    {
        skeleton.AnimationName = swing;
    }
}

/*
 * Each frame this boss walks straight toward the player at a speed set from the saved level,
 * flipping to face them. Touching the player plays the eat animation briefly, then returns to
 * idle, and calls the player's XuLyMang.
 */
using Spine.Unity;
using UnityEngine;
using DG.Tweening;

public class BossController : MonoBehaviour
{
    private SkeletonAnimation skeleton;
    [SpineAnimation] 
    public string idle; 
    [SpineAnimation] 
    public string eat;
    [SerializeField]
    private float speed = 1f;
    
    void Start()
    {
        skeleton = GetComponent<SkeletonAnimation>();
        // Overrides the inspector value; level 3 gives 0.3 units per second, and a missing key
        // gives 0.1.
        speed = 0.1f * PlayerPrefs.GetFloat("_level", 1);
    }

    void Update()
    {
        // Flip quái theo mặt player 
        if (transform.position.x > Game_PlayerControl.Instance.transform.position.x - 0.5f )
        {
            // Within half a unit of the player this first branch wins, so the boss keeps scale 1
            // there.
            transform.localScale = new Vector3(1, 1, 1); 
        }
        else if (transform.position.x < Game_PlayerControl.Instance.transform.position.x + 0.5f )
        {
            transform.localScale = new Vector3(-1, 1, 1); 
        }


        transform.position =
            Vector3.MoveTowards(transform.position, Game_PlayerControl.Instance.transform.position,
                speed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == 14)
        {
            // player
            if (skeleton != null)
            {
                skeleton.AnimationName = eat;
                // Clearing any pending call means repeated hits restart the 0.2-second timer.
                CancelInvoke("SetAnimationIdle");
                Invoke("SetAnimationIdle", 0.2f);
            }

            // Runs on every layer-14 contact, even when no skeleton was found.
            Game_PlayerControl.Instance.XuLyMang();
        }
    }

    void SetAnimationIdle()
    {
        skeleton.AnimationName =  idle;
    }
    
}

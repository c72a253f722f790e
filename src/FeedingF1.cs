/*
 * Switches the Spine animation to run once the timer passes 9 seconds, then back to idle after 11
 * seconds, and restarts the count.
 */
using UnityEngine;
using Spine.Unity;
public class FeedingF1 : MonoBehaviour
{
    float time;
    SkeletonAnimation skeleton;
    [SpineAnimation]
    public string idle, attack, run;

    void Start()
    {
        skeleton = GetComponent<SkeletonAnimation>();
    }
    void Update()
    {
        time += Time.deltaTime;
        if (time > 11)
        {
            skeleton.AnimationName = idle;
            time = 0;
        }
        else if (time > 9)
        {
            skeleton.AnimationName = run;
        }
    }
}

/*
 * While enabled, doubles Game_PlayerControl's speedMode2 on each touch start when the Chonkieuchoi
 * preference is nonzero and play is not paused or lost, then resets it to 1.5 after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EasyTouch2Figer : MonoBehaviour
{

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }
    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
    public void On_TouchStart(Gesture gesture)
    {
        if (PlayerPrefs.GetInt("Chonkieuchoi", 0) == 0 || Game_PlayerControl.Instance.isPause || Game_PlayerControl.Instance.ischecklose) return;
        Game_PlayerControl.Instance.speedMode2 *= 2;
        // Restarting the coroutine cancels the pending reset, so quick taps keep doubling: from
        // 1.5, two quick taps give 6.
        StopCoroutine("SetSpeedMode2");
        StartCoroutine("SetSpeedMode2");
    }
    IEnumerator SetSpeedMode2()
    {
        yield return new WaitForSeconds(0.3f);
        Game_PlayerControl.Instance.speedMode2 = 1.5f;
    }
}

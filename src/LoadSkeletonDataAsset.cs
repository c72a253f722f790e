/*
 * Loads the Spine skeleton picked by the saved skinplayer index into this UI graphic, and reloads
 * it when the object is enabled again after that index changed.
 */
using Spine.Unity;
using UnityEngine;

public class LoadSkeletonDataAsset : MonoBehaviour
{
    public SkeletonDataAsset[] SkeletonDataAssets;
    [SpineAnimation]
    public string idle;
    private SkeletonGraphic skeleton;
    private int skinplayer;
    // Start is called before the first frame update
    void Start()
    {
        skeleton = GetComponent<SkeletonGraphic>();
        // The saved index must lie within SkeletonDataAssets.
        skeleton.skeletonDataAsset = SkeletonDataAssets[PlayerPrefs.GetInt("skinplayer", 0)];
        skeleton.Initialize(true);
        skeleton.startingAnimation = idle;
        skinplayer = PlayerPrefs.GetInt("skinplayer", 0);
    }

    private void OnEnable()
    {
        // Rebuilds only when the saved skin differs from the one last applied.
        if(skinplayer != PlayerPrefs.GetInt("skinplayer",0))
        {
            Start();
        }
    }
}

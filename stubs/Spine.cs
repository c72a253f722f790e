// Stand-in for the Spine runtime (Spine.Unity), a skeleton animation renderer: it keeps the chosen animation and asset and draws nothing. Not the add-on's code.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public string AnimationName;
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation;

        // The asset loaded by the last Initialize call.
        internal SkeletonDataAsset loadedAsset;

        public void Initialize(bool overwrite)
        {
            if (overwrite || loadedAsset == null)
            {
                loadedAsset = skeletonDataAsset;
            }
        }
    }

    public class SkeletonDataAsset : ScriptableObject
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAnimation : Attribute
    {
    }
}

// Stand-in for the StartApp ad SDK (StartApp): loading an ad only logs, and no ad ever takes the back press. Not the add-on's code.
using UnityEngine;

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd()
        {
            Debug.Log("StartApp ad loaded");
        }

        public static bool onBackPressed(string gameObjectName)
        {
            return false;
        }
    }
}

/*
 * Shares a link through the Facebook SDK and passes its result to callback.
 */
using System;
using Facebook.Unity;

public static class FacebookController
{
    public static void ShareAppLink(string url, FacebookDelegate<IShareResult> callback)
    {
        FB.ShareLink(new Uri(url), callback: callback);
    }
}

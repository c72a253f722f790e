// Stand-in for the Facebook SDK (Facebook.Unity), the sharing service: a share only logs its link and reports it posted. Not the add-on's code.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    public static class FB
    {
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("Facebook share: " + contentURL);
            callback?.Invoke(new ShareResult());
        }

        class ShareResult : IShareResult
        {
            public string PostId => "local-post";
            public bool Cancelled => false;
            public string Error => null;
        }
    }
}

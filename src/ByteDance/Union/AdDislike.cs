/*
 * Wraps an ad object held on the Android side and forwards two calls to it through
 * AndroidJavaObject: showing the dislike dialog, and registering a listener wrapped in a
 * DislikeInteractionCallback that carries the main-thread flag.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener, bool callbackOnMainThread)
        {
            var callback = new DislikeInteractionCallback(listener, callbackOnMainThread);
            ad.Call("setDislikeInteractionCallback", callback);
        }
    }
}

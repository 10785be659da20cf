// Stand-in for the ad network's SDK (namespace ByteDance.Union); it is not the SDK and shows no ad. It holds
// only what Manager.Example calls: an ad loads at once and, when it is shown, reports itself watched and
// rewarded.
using System;
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdNative
    {
        /// <summary>Loads a reward video ad for the ad slot codeId and hands it to onLoaded.</summary>
        public void LoadRewardVideoAd(string codeId, Action<RewardVideoAd> onLoaded)
        {
            Debug.Log("ad: reward video loaded for " + codeId);
            onLoaded(new RewardVideoAd());
        }
    }

    public sealed class RewardVideoAd
    {
        /// <summary>Shows the ad and calls onRewardVerify once it is watched and the reward is granted.</summary>
        public void ShowRewardVideoAd(Action onRewardVerify)
        {
            Debug.Log("ad: reward video shown and watched");
            onRewardVerify();
        }
    }
}

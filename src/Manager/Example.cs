/*
 * Holds at most one loaded rewarded video from the ad SDK: LoadRewardAd fills it through the SDK's
 * callback, and showReward uses it once.
 */
using ByteDance.Union;
using System;

namespace AcientSoldier.Manager
{
    /// <summary>
    /// 广告管理：通过广告SDK加载激励视频，需要时展示，SDK报告奖励后回调
    /// </summary>
    public class Example
    {
        private static Example instance = null;
        public static Example Instance
        {
            get
            {
                if (instance == null) instance = new Example();
                return instance;
            }
        }

        private const string rewardAdCodeId = "adverTreasure";
        private AdNative adNative = new AdNative();
        private RewardVideoAd rewardAd = null;

        /// <summary>
        /// 加载激励视频
        /// </summary>
        public void LoadRewardAd()
        {
            // The callback replaces any ad already held.
            adNative.LoadRewardVideoAd(rewardAdCodeId, (RewardVideoAd ad) => { rewardAd = ad; });
        }

        /// <summary>
        /// 展示已加载的激励视频，看完得到奖励后调用onReward；展示会用掉这条广告
        /// </summary>
        public void showReward(Action onReward)
        {
            // With no loaded ad, nothing is shown and onReward is never called.
            if (rewardAd == null) return;
            RewardVideoAd ad = rewardAd;
            // Cleared before showing, so another show needs another LoadRewardAd.
            rewardAd = null;
            ad.ShowRewardVideoAd(onReward);
        }
    }
}

// Stand-in for the Heyzap ad network's rewarded videos: no video is served; the host or a test says whether one is ready and whether it is watched to the end.
using UnityEngine;

namespace Heyzap
{
    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string state, string tag);
        public static bool Ready = true;
        public static bool Completes = true;
        private static AdDisplayListener listener;

        public static void SetDisplayListener(AdDisplayListener l) { listener = l; }
        public static bool IsAvailable() { return Ready; }

        // The result arrives on a later frame, as the network answers once the video closes.
        public static void Show()
        {
            bool complete = Ready && Completes;
            Host.Print("[ad] rewarded video " + (complete ? "watched" : "not watched"));
            Host.Later(() => listener?.Invoke(complete ? "incentivized_result_complete" : "incentivized_result_incomplete", string.Empty));
        }
    }
}

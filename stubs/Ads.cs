// Stand-in for the ad bridge and Google Mobile Ads: shows no ad, prints each request, and reports a
// rewarded video as watched unless videoWatched says otherwise.
using System;

public class PRISATORGameJUCall
{
    static PRISATORGameJUCall instance = new PRISATORGameJUCall();
    public bool videoWatched = true;
    Action<bool> onRewardVideo;

    public static PRISATORGameJUCall GetInstance()
    {
        return instance;
    }

    public void logi(string message)
    {
        Console.WriteLine(message);
    }

    public void setRewardVideoAdSuccessEvent(Action<bool> onResult)
    {
        onRewardVideo = onResult;
    }

    public void showads(string type, string from)
    {
        Console.WriteLine("Ad " + type + " from " + from);
        if (type == "videorewardads")
            onRewardVideo(videoWatched);
    }
}

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
    }

    public class RewardBasedVideoAd
    {
    }

    public class Reward
    {
    }
}

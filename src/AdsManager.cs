/*
 * Shows a rewarded video for bonus stars, trying Unity Ads first and falling through to
 * Chartboost, Vungle and then AdMob when a network has nothing ready or fails. Start registers the
 * AdMob handlers, preloads an AdMob video, initialises the other networks and keeps the object
 * alive across scenes as Instance. ShowVideoAds arms flag before the chain starts. Reward, reached
 * from any network's completion callback, spends flag, so stars are added at most once per
 * request.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;
using ChartboostSDK;

public class AdsManager : MonoBehaviour
{
    static public AdsManager Instance { get; set; }

    private bool flag;
    private string InterstitialID;
	private string VideoID = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

    private RewardBasedVideoAd rewardBasedVideo;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;

        RequestRewardedVideoadmob();

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		Chartboost.cacheRewardedVideo(CBLocation.Default);

        Vungle.init("YOUR_VUNGLE_APP_ID", "", "");
    }

    void RequestRewardedVideoadmob()
    {
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, VideoID);

    }

    public void ShowVideoAdmob()
    {
        // Shows nothing when no AdMob video has finished loading; AdMob is the last network in the
        // chain, so the player then sees no video.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            // Starts loading the next video straight away so a later request can show it;
            // HandleRewardBasedVideoClosed requests again when the video closes.
            RequestRewardedVideoadmob();
        }
    }

    #region admob

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardedVideoadmob();
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Reward();
    }
    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
    #endregion

    public void ShowVideoUnity()
    {
        ShowOptions op = new ShowOptions();
        op.resultCallback = HandleShowResult;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", op);
        }
        else
        {
            ShowVideoChartboost();

        }
    }

    /// <summary>
    /// Only a finished view rewards; a skip ends the chain with no reward, while a failure moves on
    /// to Chartboost.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Reward();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
			ShowVideoChartboost();
        }
    }

    public void ShowVideoChartboost()
    {
		// Falls through to Vungle when no rewarded video is cached for the default location.
		if (Chartboost.hasRewardedVideo(CBLocation.Default))
		{
			Chartboost.showRewardedVideo(CBLocation.Default);

		}
		else
		{
            ShowVideoVungle();
		}

		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didFailToLoadInPlay += didFailToLoadInPlay;
    }

    void didFailToLoadInPlay(CBLocation arg1, CBImpressionError arg2)
    {
        ShowVideoVungle();
    }

    void didCompleteRewardedVideo(CBLocation location, int reward)
	{
        Reward();
	}

    public void ShowVideoVungle()
    {
        Vungle.playAd(false,"", 6);
        // A completed view rewards; any other finish moves on to AdMob.
        Vungle.onAdFinishedEvent += (args) => {
            if (args.IsCompletedView)
            {
                Reward();
            }
            else
            {
                ShowVideoAdmob();
            }
        };
    }

    private void Reward()
    {
        // flag is set only by ShowVideoAds and cleared here, so a second completion for the same
        // request adds no stars but still shows the panel.
        if (flag)
        {
            flag = false;

            // With no saved count the player starts from 30, so the first reward stores 40.
            int star = PlayerPrefs.GetInt("star", 30);
            star += 10;
            PlayerPrefs.SetInt("star", star);
        }

        // Needs an object named Canvas with a child GiftStarWin in the loaded scene; the panel is
        // shown on every call, whether or not stars were added.
        GameObject canvas = GameObject.Find("Canvas");
        canvas.transform.Find("GiftStarWin").gameObject.SetActive(true);
    }

    public void ShowVideoAds()
    {
        flag = true;
        ShowVideoUnity();
    }

}

/*
 * Stand-ins for the game's plug-ins: the VoodooSauce ads and analytics SDK (prints what it is
 * asked; a rewarded video is always watched to the end; no purchase, so never premium), the
 * CrossPromo delegate interface and asset model, and PaperPlaneTools' rating dialog, which never
 * asks.
 */
using System;
using System.Collections.Generic;

public static class VoodooSauce
{
    public static void ShowBanner(Action<float> _OnDisplayed)
    {
        Console.WriteLine("[ads] banner");
        _OnDisplayed(0f);
    }

    public static void TrackCustomEvent(string _Name, Dictionary<string, object> _Params = null)
    {
        Console.WriteLine("[analytics] " + _Name);
    }

    public static void OnGameStarted() { Console.WriteLine("[analytics] game started"); }

    public static void OnGameFinished(bool _Success, int _Score)
    {
        Console.WriteLine("[analytics] game finished, success " + _Success + ", score " + _Score);
    }

    public static bool IsRewardedVideoAvailable() { return true; }

    public static void ShowRewardedVideo(Action<bool> _OnDone)
    {
        Console.WriteLine("[ads] rewarded video");
        _OnDone(true);
    }

    public static void ShowInterstitial(Action _OnDone)
    {
        Console.WriteLine("[ads] interstitial");
        _OnDone();
    }

    public static bool IsPremium() { return false; }
}

namespace CrossPromo.Unity
{
    using CrossPromo.Unity.Models;

    public interface ICrossPromoDelegate
    {
        void OnInitComplete(string _Format);
        void OnCrossPromoShown(AssetModel _Asset);
        void OnCrossPromoClick(AssetModel _Asset);
        void OnCrossPromoError(string _Message);
        void OnDownloadComplete(AssetModel _Asset);
    }
}

namespace CrossPromo.Unity.Models
{
    public class AssetModel { }
}

namespace PaperPlaneTools
{
    public class RateBox
    {
        public static RateBox Instance { get; } = new RateBox();

        public bool CheckConditionsAreMet() { return false; }

        public void Show(string _Title, string _Message, string _Rate, string _Later, string _Never)
        {
            Console.WriteLine("[rate] " + _Title);
        }
    }
}

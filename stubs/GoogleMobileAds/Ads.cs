// Stand-in for Google Mobile Ads: a plain ad service stand-in that prints what it is asked to do.
// LoadAd makes an ad ready, and an interstitial shown is used up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        Banner,
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public enum Gender
    {
        Male,
        Female
    }

    public class AdRequest
    {
        public Gender? gender;
        public List<string> keywords = new List<string>();
        public Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder SetGender(Gender gender)
            {
                request.gender = gender;
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                request.keywords.Add(keyword);
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class BannerView
    {
        public bool loaded;
        public bool shown;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            shown = true;
            Debug.Log("Ad: banner shown");
        }

        public void Hide()
        {
            shown = false;
            Debug.Log("Ad: banner hidden");
        }
    }

    public class InterstitialAd
    {
        public int shown;
        bool loaded;
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<EventArgs> AdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// In this stub, LoadAd always succeeds at once and raises AdLoaded before returning, and
        /// AdFailedToLoad is never raised; Google Mobile Ads loads over the network and can fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (AdLoaded != null)
            {
                AdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            shown++;
            Debug.Log("Ad: interstitial shown");
        }
    }
}

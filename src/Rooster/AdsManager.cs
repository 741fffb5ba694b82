namespace Rooster
{
    /// <summary>
    /// The game's ad calls, carried out by ServerConfig's ad rules.
    /// </summary>
    public class AdsManager : SingletonGame<AdsManager>
    {
        public void ShowBanner()
        {
            ServerConfig.showBannerAd();
        }

        public void HideBanner()
        {
            ServerConfig.hideBannerView();
        }

        public void RequestInterstitial()
        {
            ServerConfig.loadInterAds();
        }

        public void ShowInterstitial()
        {
            ServerConfig.showInterstitialAd("over");
        }
    }
}

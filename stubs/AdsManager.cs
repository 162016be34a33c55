// A plain stand-in for the game's ad networks, not a real ad service: each call prints the ad it
// would show.
using System;

public class AdsManager
{
    public static AdsManager Instance;

    void Show(string ad) => Console.WriteLine("Ad: " + ad);

    public void ShowInterstitial() => Show("interstitial");
    public void ShowHeyzappUnityAndAdmob() => Show("Heyzap, Unity and AdMob");
    public void ShowHeyzappAmob() => Show("Heyzap and AdMob");
    public void ShowUnityAdd() => Show("Unity");
    public void ShowUnityAddAndAdmob() => Show("Unity and AdMob");
    public void nativeaddsmall() => Show("small native");
    public void nativeaddLarge() => Show("large native");
    public void NativeaSmalldestroy() => Show("small native closed");
    public void Nativealargedestroy() => Show("large native closed");
}

// Plain stand-in for the AdMob ad service: no ad is loaded or shown; each call prints what the
// game asked of it.
using System;

public class AdmobScript
{
    public static AdmobScript Instance = new AdmobScript();

    public void RequestInt() => Console.WriteLine("ad: interstitial requested");
    public void ShowI() => Console.WriteLine("ad: interstitial shown");
    public void ShowB() => Console.WriteLine("ad: banner shown");
}

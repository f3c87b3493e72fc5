// A plain stand-in for the ad service's front, not the service: each call prints its name and
// argument, so a run shows what each step asked of the ads.
using System;

public static class ADManager
{
    public static bool showInterstitial;

    public static void ShowBanner(int position) => Say("ShowBanner", position);
    public static void HideBanner() => Say("HideBanner", "");
    public static void ShowNativeBanner_Small(int position) => Say("ShowNativeBanner_Small", position);
    public static void ShowNativeBanner_Medium(int position) => Say("ShowNativeBanner_Medium", position);
    public static void ShowNativeBanner_Large(int position) => Say("ShowNativeBanner_Large", position);
    public static void HideNativeBanner(string size) => Say("HideNativeBanner", size);
    public static void Failed() => Say("Failed", "");
    public static void Cleared() => Say("Cleared", "");
    public static void Paused() => Say("Paused", "");
    public static void BackPress() => Say("BackPress", "");

    static void Say(string call, object argument) => Console.WriteLine($"ADManager.{call}({argument})");
}

// Stand-in for the publisher's Android SDK bridge (ads, more games, customer service, quit), not the
// SDK itself: nothing is shown or sold. An interstitial prints a line; a rewarded video prints a
// line and then calls the game back, as a watched video does.
using System;
using UnityEngine;

public enum AndroidToolEnum
{
    video
}

public class AndroidTool
{
    public static AndroidTool single = new AndroidTool();

    public void InsertFunc()
    {
        Console.WriteLine("Ad: interstitial");
    }

    public void CallAdEvent(AndroidToolEnum type, Action callback)
    {
        Console.WriteLine("Ad: " + type + " watched");
        callback();
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void MoreGame()
    {
        Console.WriteLine("Ad bridge: more games");
    }

    public void KeFu()
    {
        Console.WriteLine("Ad bridge: customer service");
    }
}

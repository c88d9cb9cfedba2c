// Stand-in for the Google Analytics v4 plugin: logging a screen prints its name.
using UnityEngine;

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public static GoogleAnalyticsV4 getInstance() { return instance; }

    public void LogScreen(string title) { Player.Print("analytics: screen " + title); }
}

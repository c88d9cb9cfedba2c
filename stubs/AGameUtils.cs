// Stand-in for the maker's store-links plugin: each link opens through Application.OpenURL.
using UnityEngine;

public static class AGameUtils
{
    public static void moreAppsLink() { Application.OpenURL("market://search?q=pub:developer"); }

    public static void rateUsLink() { Application.OpenURL("market://details?id=game"); }
}

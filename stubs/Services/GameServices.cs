// Stand-ins for Google Play Games and the share sheet plug-in (not the services themselves): no game
// service or share sheet exists here, so each call is logged; game services answer false.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("[Play Games] score " + score + " to " + board + ": no service here");
            callback?.Invoke(false);
        }
        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            Debug.Log("[Play Games] achievement " + achievementId + " " + progress + ": no service here");
            callback?.Invoke(false);
        }
    }
}

public class ShareBunch
{
    static readonly ShareBunch instance = new ShareBunch();
    public static ShareBunch GetInstance() { return instance; }
    public void ShareText(string text) { Debug.Log("[Share] " + text); }
}

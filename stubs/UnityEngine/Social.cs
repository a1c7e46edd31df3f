// Stand-in for Unity's Social API (no Game Center here: every report fails).
using System;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Answers false at once.</summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null) callback(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>Only so that "using UnityEngine.SocialPlatforms.GameCenter;" compiles; nothing calls it.</summary>
    public class GameCenterPlatform
    {
    }
}

// Stand-in for Unity's social API (UnityEngine.SocialPlatforms): Social.Active defaults to a platform nobody signs in to.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    internal class OfflinePlatform : ISocialPlatform, ILocalUser
    {
        public ILocalUser localUser { get { return this; } }
        public void ReportScore(long score, string board, Action<bool> callback) { callback?.Invoke(false); }
        public void ShowLeaderboardUI() { }
        /// <summary>
        /// Authenticate always reports false and authenticated stays false, while Unity's default
        /// local platform signs its local user in.
        /// </summary>
        public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
        public bool authenticated { get { return false; } }
        public string userName { get { return "Lerpz"; } }
        public string id { get { return "0"; } }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;
    public static class Social
    {
        static ISocialPlatform active;
        public static ISocialPlatform Active { get { return active ?? (active = new OfflinePlatform()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}

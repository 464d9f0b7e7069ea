// Engine stand-in: Unity's Social; no platform behind it: the local user stays signed out and every request fails.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static readonly ILocalUser signedOutUser = new SignedOutUser();

        public static ILocalUser localUser
        {
            get { return signedOutUser; }
        }

        /// <summary>
        /// Unity passes requests to the active social platform; here callbacks get false and no UI
        /// shows.
        /// </summary>
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        public static void ShowAchievementsUI()
        {
        }

        private sealed class SignedOutUser : ILocalUser
        {
            public bool authenticated
            {
                get { return false; }
            }

            public void Authenticate(Action<bool> callback)
            {
                if (callback != null)
                {
                    callback(false);
                }
            }
        }
    }
}

// Stand-in for the Google Play Games plugin (not here): only the members the game calls; sign-in always succeeds.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        private static PlayGamesPlatform instance;
        private bool signedIn;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>
        /// Sign-in here always succeeds at once and calls back true, unlike the plugin, where it
        /// can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("Play Games: local player signed in");
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return signedIn;
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}

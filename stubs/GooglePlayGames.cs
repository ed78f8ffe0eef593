// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): there is
// no Play Games service here; sign-in and achievements go through the Social stand-in.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform _instance;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform();
        }

        // Makes this the Social platform; the Social stand-in already answers for it.
        public static PlayGamesPlatform Activate()
        {
            if (_instance == null)
                _instance = new PlayGamesPlatform();
            return _instance;
        }
    }
}

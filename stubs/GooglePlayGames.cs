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

    // Nothing to set up: the Social stand-in already answers for Play Games.
    public static class PlayGamesPlatform
    {
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static void Activate() { }
    }
}

/*
 * Stores relative content paths for music tracks under a Music folder. The escaped backslashes
 * mean each value holds single backslashes, as in Music\lose.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class MusicNames
    {
        public const string Lose = "Music\\lose";

        public const string Win = "Music\\win";

        public const string Gilgalad = "Music\\gilgalad";

        public const string AgeOfKings = "Music\\aok2";

        public const string MandolinIntro = "Music\\mandolinIntro";

        public const string Renaissance = "Music\\renaissance";


        public const string Ponthus = "Music\\ponthus";
    }
}

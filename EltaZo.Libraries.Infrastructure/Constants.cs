/*
 * Holds fixed strings shared by the program: a placeholder nickname, a remote and a local server
 * hub address, and the client version string.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class Constants
    {
        public const string NoNickname = "noNickname";

        public const string ServerUrlEurope = "https://game-server.example/eltazoserver/api/v1/hubs/EltaZoServer";

        public const string ServerUrlLocal = "ws://localhost:30347/api/v1/hubs/EltaZoServer";


        public const string ClientVersion = "5.0.1";
    }
}

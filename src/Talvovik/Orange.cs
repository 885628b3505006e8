/*
 * Holds login and game state in public static fields with default values; Init ignores its
 * arguments and always returns false, leaving those fields unchanged.
 */
namespace Talvovik
{
    public sealed class Orange
    {
        public static bool IsLoggedIn = false;
        public static string LoggedInType = null;
        public static long MemberNo = 0;
        public static string Ticket = null;
        public static string GameInfoString = null;
        public static int GameNo = 0;
        public static string GameId = null;
        public static string GameVersion = null;
        public static string ServiceZone = null;

        /// <summary>
        /// A static SocialPlatform instance, created during the class's static initialization.
        /// </summary>
        static Social.SocialPlatform sp = new Social.SocialPlatform();

        public static bool Init(int gameNo, string gameId, string gameVersion)
        {
            return false;
        }
    }
}

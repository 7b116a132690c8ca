/*
 * Checks how two players relate: IsEnemy is false for null or a Gaia first player, and IsFriend is
 * true for null or Gaia on either side. Otherwise both compare Team.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class PlayerExtensions
    {
        public static bool IsEnemy(this Player player1, Player player2)
        {
            if (player1 == null || player2 == null)
                return false;

            if (player1.Gaia)
                return false;

            return player1.Team != player2.Team;
        }

        public static bool IsFriend(this Player player1, Player player2)
        {
            if (player1 == null || player2 == null)
                return true;

            if (player1.Gaia || player2.Gaia)
                return true;

            return player1.Team == player2.Team;
        }
    }
}

/*
 * Enumerates six collision-calculation modes, from None through All to single groups.
 */
namespace EltaZo.Libraries.WorldModel
{
	public enum CollisionCalculation
	{
		None,
		JustEnemies,
		JustEnemiesAndFriends,
		All,
		JustGaia,
		JustProjectiles
	}
}

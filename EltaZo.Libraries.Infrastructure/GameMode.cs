/*
 * Names the three kinds of match; their values follow declaration order, 0 to 2.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum GameMode
    {
        Battle,
        Deathmatch,
        Multiplayer
    }
}

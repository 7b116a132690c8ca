/*
 * Lists the screens and phases the game can be in, covering menus, play, results and server
 * replies. None is first, so it is 0, the value of any unset field of this type.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public enum GameStates
    {
        None,

        Saving,
        Loading,

        MainMenu,
        SinglePlayerMenu,
        BattleMenu,
        TryShowMultiplayerMenu,
        MultiplayerMenu,
        SettingsMenu,
        AboutMenu,
        TryShowHighScoreMenu,
        HighScoreMenu,
        CrowdFoundingMenu,
        Running,
        Paused,
        InAppPurchase,
        GameLost,
        GameWon,

        Statistics,

        TutorialGoal,

        MultiplayerLeaveRequest,

        ConnectionFailed,
        UploadHighScores,
        ServerResponseWrongVersion,

        ServerResponseServerIsUpdating,

        ServerResponseWaitingForEnemy,
    }
}

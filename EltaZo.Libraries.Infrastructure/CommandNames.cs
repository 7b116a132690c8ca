/*
 * Holds the string identifiers for user commands: menu navigation, settings, saving and loading,
 * building, research, unit training and unit selection. Many commands are built from a family
 * head, an underscore and an item name. This lets the same set of constants serve both exact
 * matches and prefix checks. All members are const, so their values are compiled into every
 * assembly that uses them, and changing one means rebuilding those assemblies too.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class CommandNames
    {
        /// <summary>
        /// Each Prefix value is the leading text of a family below. For example, Retrain_Archer
        /// begins with Retrain, and Select_Archer begins with Select. PrefixRetrain, PrefixDevelop
        /// and PrefixBuild hold the same strings as Retrain, Develop and Build further down, so
        /// those pairs cannot be told apart by value.
        /// </summary>
        public const string PrefixRetrain = "Retrain";
        public const string PrefixSelect = "Select";
        public const string PrefixDevelop = "Develop";
        /// <summary>
        /// The GameSpeed family has no separator: SetSpeed1 is GameSpeed1, which is the prefix
        /// followed directly by the digit.
        /// </summary>
        public const string PrefixGameSpeed = "GameSpeed";
        public const string PrefixBuild = "Build";

        public const string PrefixSlider = "Slider";

        /// <summary>
        /// The value spells the word Prefix out and uses a lower-case p in player. Start1V1 to
        /// Start2V2Coop all begin with exactly this text, then an underscore and the team layout,
        /// for example PrefixCreateMultiplayerGame_2v2coop.
        /// </summary>
        public const string PrefixCreateMultiPlayerGame = "PrefixCreateMultiplayerGame";

        public const string PrefixStartLevelSinglePlayer = "PrefixStartLevelSinglePlayer";

        public const string SetSpeed1 = "GameSpeed1";
        public const string SetSpeed2 = "GameSpeed2";
        public const string SetSpeed3 = "GameSpeed3";

        public const string ZoomIn = "ZoomIn";
        public const string ZoomOut = "ZoomOut";

        public const string ShowMap = "ShowMap";

        public const string CollisionDetectionOnOff = "CollisionDetection";
        public const string Continue = "Continue";
        public const string Cancel = "Cancel";

        public const string RemoveWaitingButton = "RemoveWaitingButton";

        public const string Pause = "Pause";
        /// <summary>
        /// The string is OpenBook, not LoadGame. ImageNames.OpenBook in turn holds Loading, so
        /// neither name matches its own value.
        /// </summary>
        public const string LoadGame = "OpenBook";
        public const string SaveGame = "SaveGame";
        public const string DeleteSaveGame = "DeleteSaveGame";

        public const string ShowMainMenu = "ShowMainMenu";
        public const string ShowSinglePlayerMenu = "ShowSinglePlayerMenu";
        public const string ShowBattleMenu = "ShowBattleMenu";
        public const string StartDeathMatch = "StartDeathMatch";
        public const string ShowSettings = "ShowSettings";
        public const string ShowAbout = "ShowAbout";
        public const string ShowMultiPlayerMenu = "ShowMultiPlayerMenu";
        public const string ShowHighScoreMenu = "ShowHighScoreMenu";
        public const string CrowdFoundingMenu = "CrowdFoundingMenu";

        public const string UploadHighScore = "UploadHighScore";

        public const string ShowHighScoresBattle = "ShowHighScoresBattle";
        public const string ShowHighScoresDeathMatch = "ShowHighScoresDeathMatch";
        public const string ShowHighScoresMultiplayer = "ShowHighScoresMultiplayer";
        public const string ShowHighScoreLevel = "ShowHighScoreLevel";

        public const string Donate01 = "Donate01";
        public const string Donate02 = "Donate02";
        public const string Donate03 = "Donate03";
        public const string Donate04 = "Donate04";
        public const string Donate05 = "Donate05";
        /// <summary>
        /// These values, ArrowUp and ArrowDown, are the same strings as ImageNames.ArrowUp and
        /// ImageNames.ArrowDown.
        /// </summary>
        public const string ScrollUp = "ArrowUp";
        public const string ScrollDown = "ArrowDown";

        public const string Start1V1 = "PrefixCreateMultiplayerGame_1v1";
        public const string Start1V1V1 = "PrefixCreateMultiplayerGame_1v1v1";

        public const string Start1V1V1V1 = "PrefixCreateMultiplayerGame_1v1v1v1";
        public const string Start2V2 = "PrefixCreateMultiplayerGame_2v2";
        public const string Start2V2Coop = "PrefixCreateMultiplayerGame_2v2coop";

        public const string Destroy = "Destroy";

        /// <summary>
        /// Build heads its group the same way Develop and Retrain do: each item is the head, an
        /// underscore and a suffix. BuildCancel also begins with Build but has no underscore, so a
        /// check for the Build prefix alone matches it as well.
        /// </summary>
        public const string Build = "Build";
        public const string BuildCancel = "BuildCancel";

        public const string BuildDefense = "Build_Defense";
        public const string BuildGround = "Build_Ground";
        public const string BuildWall = "Build_Wall";
        public const string BuildMerlon = "Build_Merlon";
        public const string BuildBattlements = "Build_Battlements";
        public const string BuildStair = "Build_Stair";
        public const string BuildGate = "Build_Gate";
        public const string BuildDrawBridge = "Build_DrawBridge";
        public const string BuildRoof = "Build_Roof";
        public const string BuildWater = "Build_Water";
        public const string BuildEconomy = "Build_Economy";
        public const string BuildStoragePit = "Build_StoragePit";
        public const string BuildWell = "Build_Well";
        public const string BuildSpawnFlag = "Build_SpawnFlag";

        public const string Develop = "Develop";

        public const string DevelopLongRangeUnit = "Develop_LongRangeUnit";
        public const string DevelopLongBow = "Develop_LongBow";
        public const string DevelopFletching = "Develop_Fletching";

        public const string DevelopShortRangeUnit = "Develop_ShortRangeUnit";
        public const string DevelopHalberd = "Develop_Halberd";

        /// <summary>
        /// Suffixes repeat across families. Economy appears under Build, Develop and Retrain,
        /// Defense under Build and Develop, and Siege under Develop and Retrain.
        /// </summary>
        public const string DevelopEconomy = "Develop_Economy";
        public const string DevelopDefense = "Develop_Defense";
        public const string DevelopCoinage = "Develop_Coinage";
        public const string DevelopGeology = "Develop_Geology";

        public const string DevelopPlummet = "Develop_Plummet";
        public const string DevelopMortar = "Develop_Mortar";

        public const string DevelopSiege = "Develop_Siege";

        public const string Retrain = "Retrain";

        public const string RetrainEconomy = "Retrain_Economy";
        public const string RetrainVillager = "Retrain_Villager";
        public const string RetrainStorageCart = "Retrain_StorageCart";


        public const string RetrainLongRangeUnit = "Retrain_LongRangeUnit";
        public const string RetrainArcher = "Retrain_Archer";
        public const string RetrainStoneThrower = "Retrain_StoneThrower";

        public const string RetrainShortRangeUnit = "Retrain_ShortRangeUnit";
        public const string RetrainSwordFighter = "Retrain_SwordFighter";
        public const string RetrainMiliz = "Retrain_Miliz";
        public const string RetrainKnight = "Retrain_Knight";

        public const string RetrainSiege = "Retrain_Siege";
        public const string RetrainRam = "Retrain_Ram";
        public const string RetrainSiegeTower = "Retrain_SiegeTower";
        public const string RetrainCatapult = "Retrain_Catapult";
        public const string RetrainTrebuchet = "Retrain_Trebuchet";

        public const string RemoveUnitClassSelection = "RemoveUnitClassSelection";

        /// <summary>
        /// Every Retrain unit suffix also appears as a Select suffix, so swapping the head turns
        /// Retrain_Archer into Select_Archer. Select_AllUnits and Select_King have no Retrain
        /// counterpart.
        /// </summary>
        public const string SelectAll = "Select_AllUnits";
        public const string SelectArchers = "Select_Archer";
        public const string SelectMiliz = "Select_Miliz";
        public const string SelectStoneThrowers = "Select_StoneThrower";
        public const string SelectVillagers = "Select_Villager";
        public const string SelectSwordFighter = "Select_SwordFighter";
        public const string SelectKnight = "Select_Knight";
        public const string SelectKing = "Select_King";
        public const string SelectRam = "Select_Ram";
        public const string SelectSiegeTower = "Select_SiegeTower";
        public const string SelectStorageCart = "Select_StorageCart";
        public const string SelectCatapult = "Select_Catapult";
        public const string SelectTrebuchet = "Select_Trebuchet";

        /// <summary>
        /// All settings commands begin with Settings and have no underscore.
        /// </summary>
        public const string SettingsUiSize = "SettingsUiSize";
        public const string SettingsMusicVolume = "SettingsMusicVolume";
        public const string SettingsSoundEffectVolume = "SettingsSoundEffectVolume";
        public const string SettingsGroundWidthMode = "SettingsGroundWidthMode";
        public const string SettingsAnimatedMapFlip = "SettingsAnimatedMapFlip";
        public const string SettingsShowGamePlayTips = "SettingsShowGamePlayTips";
        public const string SettingsEditNickName = "SettingsEditNickName";
        public const string SettingsEditServerUrl = "SettingsEditServerUrl";
        public const string SettingsResetServerUrl = "SettingsResetServerUrl";

        public const string SettingsFullScreen = "SettingsFullScreen";
        public const string SettingsOpenGameData = "SettingsOpenGameData";

        /// <summary>
        /// Both slider commands are PrefixSlider plus an underscore and a name, for example
        /// Slider_Villager.
        /// </summary>
        public const string VillagerSlider = "Slider_Villager";
        public const string StagingAreaSlider = "Slider_StagingArea";
        public const string Chat = "Chat";

        /// <summary>
        /// These four values start in lower case. C# string equality is case-sensitive, so a value
        /// spelled Repair or TouchPointBuild will not match.
        /// </summary>
        public const string TouchPointBuild = "touchPointBuild";
        public const string TouchPointMove = "touchPointMove";
        public const string TouchPointAttack = "touchPointAttack";
        public const string Repair = "repair";

        public const string RateGame = "RateGame";

        /// <summary>
        /// Forum and LAN-Mode differ from their member names, and LAN-Mode uses a hyphen rather
        /// than an underscore.
        /// </summary>
        public const string OpenForum = "Forum";

        public const string OpenLanMode = "LAN-Mode";

        public const string SetPrivateGameKey = "SetPrivateGameKey";

        public const string TextBoxCancel = "TextBoxCancel";
        public const string TextBoxOk = "TextBoxOk";
    }
}

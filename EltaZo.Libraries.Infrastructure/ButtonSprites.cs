/*
 * Holds the string names that identify button sprites and commands for menus and controls, grouped
 * by purpose: game speed, zoom, map, saving, pause, button shapes, building, developing,
 * retraining, unit selection, sliders, chat and touch points. Submenu items join their category
 * and item with an underscore, as in Build_Wall and Retrain_Archer. Several of these strings also
 * appear as values in the ShortCuts key map, and ShortCuts filters commands with StartsWith.
 * Renaming a value here without changing it there breaks the shortcut lookup, and the category
 * prefix decides which filter a command passes.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class ButtonSprites
    {
        public const string SetSpeed1 = "GameSpeed1";
        public const string SetSpeed2 = "GameSpeed2";
        public const string SetSpeed3 = "GameSpeed3";

        public const string ZoomIn = "ZoomIn";
        public const string ZoomOut = "ZoomOut";

        public const string ShowMap = "ShowMap";

        public const string SaveGame = "SaveGame";
        public const string DeleteSaveGame = "DeleteSaveGame";

        public const string Pause = "Pause";
        public const string ShowMainMenu = "ShowMainMenu";

        /// <summary>
        /// The sprite names differ from the identifiers; for example, ButtonLarge holds
        /// MenuButtonWide. Lookups must use the value.
        /// </summary>
        public const string ButtonLarge = "MenuButtonWide";
        public const string ButtonMedium = "MenuButtonMedium";
        public const string ButtonSquare = "Square";

        public const string Destroy = "Destroy";

        /// <summary>
        /// BuildCancel has no underscore, so a prefix filter of "Build_" excludes it, while a
        /// filter of "Build" includes it.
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

        /// <summary>
        /// Every develop entry shares the single Develop_ prefix, so a prefix match on Develop_
        /// returns all of them, from Develop_LongRangeUnit to Develop_Siege.
        /// </summary>
        public const string Develop = "Develop";
        public const string DevelopLongRangeUnit = "Develop_LongRangeUnit";
        public const string DevelopLongBow = "Develop_LongBow";
        public const string DevelopFletching = "Develop_Fletching";
        public const string DevelopShortRangeUnit = "Develop_ShortRangeUnit";
        public const string DevelopHalberd = "Develop_Halberd";
        public const string DevelopEconomy = "Develop_Economy";
        public const string DevelopDefense = "Develop_Defense";
        public const string DevelopCoinage = "Develop_Coinage";
        public const string DevelopGeology = "Develop_Geology";
        public const string DevelopPlummet = "Develop_Plummet";
        public const string DevelopMortar = "Develop_Mortar";
        public const string DevelopSiege = "Develop_Siege";

        /// <summary>
        /// The ShortCuts map returns seven of these exact strings, for the keys v, a, t, m, s, k
        /// and r.
        /// </summary>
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
        /// SelectAll holds Select_AllUnits, which differs from its identifier.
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

        public const string VillagerSlider = "Slider_Villager";
        public const string StagingAreaSlider = "Slider_StagingArea";

        public const string Chat = "Chat";

        /// <summary>
        /// These values start with a lowercase letter, unlike the rest, so a case-sensitive
        /// comparison must match them exactly.
        /// </summary>
        public const string TouchPointBuild = "touchPointBuild";
        public const string TouchPointMove = "touchPointMove";
        public const string TouchPointAttack = "touchPointAttack";
        public const string Repair = "repair";
    }
}

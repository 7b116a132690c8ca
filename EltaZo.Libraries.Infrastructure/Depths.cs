/*
 * Gives each kind of drawn item a depth value between 0 and .71. Most menu, overlay and text
 * entries lie below .06. Ground, water, units, buildings and projectiles lie between .2 and .54,
 * and ScrollBar and DefaultButton sit above them at .7 and .71. The numbers only order items
 * against each other. Gate and Stairs share .51, and MessageText and ChatText share 0. The fields
 * are static but not readonly, so they can be changed at runtime.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class Depths
    {
        public static float MessageText = 0;
        public static float ChatText = 0;
        public static float ChatLine = .001f;
        public static float Statistics = .0015f;
        public static float OverlayText = .0024f;
        public static float OverlayButton = .0026f;
        public static float OverlayMenuBackground = .0028f;
        public static float MainMenuTextDefault = .005f;
        /// <summary>
        /// The historical map layers run in reverse: bounds layer 2 and tile layer 4 have the
        /// smaller values, and layer 1 of each has the larger.
        /// </summary>
        public static float HistoricalMapBoundsLayer2 = .0061f;
        public static float HistoricalMapBoundsLayer1 = .0062f;
        public static float HistoricalMapTileLayer4 = .0063f;
        public static float HistoricalMapTileLayer3 = .0064f;
        public static float HistoricalMapTileLayer2 = .0065f;
        public static float HistoricalMapTileLayer1 = .0066f;
        public static float MenuDefaultButtonOverlay = .0072f;
        public static float MenuDefaultButton = .0073f;
        public static float ScrollMenuCoverLine = .01f;
        public static float ScrollMenuItemOverlay = .011f;
        public static float ScrollMenuItem = .012f;
        public static float MenuBackground = .013f;
        public static float InGameButtons = .032f;
        public static float InGameText = .035f;
        public static float Nicknames = .037f;
        public static float MapOverlayUnit = .042f;
        public static float MapPathRect = .043f;
        public static float MapOverlayBuilding = .044f;
        public static float MapTiles = .045f;
        public static float PointingArrow = .051f;
        public static float StagingAreaSlider = .052f;
        public static float VillagerSlider = .053f;
        public static float SideRectangle = .06f;
        public static float TemporaryBuilding = .09f;
        public static float BuildOverlayFront = .1f;
        public static float Ground = .2f;
        public static float Water = .25f;
        public static float Wheat = .3f;
        public static float UnitsDefault = .4f;
        public static float UnitRam = .41f;
        public static float SelectionRectangle = .42f;
        public static float DrawBridge = .5f;
        public static float Gate = .51f;
        public static float Stairs = .51f;
        public static float Building = .52f;
        public static float StoragePit = .53f;
        public static float Projectiles = .54f;
        public static float BuildOverlayBack = .61f;
        public static float ScrollBar = .7f;
        public static float DefaultButton = .71f;
    }
}

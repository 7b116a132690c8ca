/*
 * Maps image member names to the string keys used to look them up; the value equals the member
 * name for every member except OpenBook.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class ImageNames
    {
        public const string Key = "Key";
        public const string Knife = "Knife";
        public const string SwordAndShield = "SwordAndShield";
        public const string Shield = "Shield";
        public const string ArrowUp = "ArrowUp";
        public const string ArrowDown = "ArrowDown";
        public const string ArrowLeft = "ArrowLeft";

        public const string GraveStoneWhite = "GraveStoneWhite";

        public const string SpawnedUnits = "SpawnedUnits";
        public const string GatheredResources = "GatheredResources";

        public const string Helmet = "Helmet";

        public const string Sword = "Sword";

        public const string SwordsCrossed = "SwordsCrossed";

        /// <summary>
        /// This key is Loading, not OpenBook, so code that derives keys from member names will not
        /// find this image.
        /// </summary>
        public const string OpenBook = "Loading";

        public const string Beer = "Beer";

        public const string Ambos = "Ambos";

        public const string Crown = "Crown";

        public const string Star = "Star";

        public const string Flag = "Flag";
        public const string Plant = "Plant";
        public const string Halberd = "Halberd";
        public const string Pitchfork = "Pitchfork";
        public const string CatapultArm = "CatapultArm";
        public const string TrebuchetArm = "TrebuchetArm";
        public const string Bar = "Bar";
    }
}

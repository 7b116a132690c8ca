/*
 * Stores relative content paths for sound effects under a SoundEffects folder, with subfolders
 * Building, Common, Unit and Weapon. The escaped backslashes mean each value holds single
 * backslashes. Gate sounds come in numbered variants 2 and 3 for opening and closing.
 */
namespace EltaZo.Libraries.Infrastructure
{
    public static class SoundEffectNames
    {
        public const string GateOpen2 = "SoundEffects\\Building\\gateOpen2";
        public const string GateOpen3 = "SoundEffects\\Building\\gateOpen3";
        public const string GateClose2 = "SoundEffects\\Building\\gateClose2";
        public const string GateClose3 = "SoundEffects\\Building\\gateClose3";

        public const string Build = "SoundEffects\\Building\\build";
        public const string Destroy = "SoundEffects\\Building\\destroy";
        /// <summary>
        /// This is the same path as Build, so a repair plays the very same file as building.
        /// </summary>
        public const string Repair= "SoundEffects\\Building\\build";

        public const string BaDoc = "SoundEffects\\Common\\baDoc";

        public const string Blubb = "SoundEffects\\Common\\blubb";

        public const string CantPay = "SoundEffects\\Common\\cantPay";
        public const string Click = "SoundEffects\\Common\\click";

        public const string Close = "SoundEffects\\Common\\close";
        public const string Ding = "SoundEffects\\Common\\ding";

        public const string Drrrd = "SoundEffects\\Common\\drrrd";
        public const string FallingWood = "SoundEffects\\Common\\fallingWood";

        public const string Lock = "SoundEffects\\Common\\lock";
        public const string Steps = "SoundEffects\\Common\\steps";
        /// <summary>
        /// SwordLong points to Common\sword, while Sword below points to Weapon\sword. These are
        /// two different files that share a file name.
        /// </summary>
        public const string SwordLong = "SoundEffects\\Common\\sword";
        public const string Tug = "SoundEffects\\Common\\tug";
        public const string TugTug = "SoundEffects\\Common\\tugtug";

        public const string Die = "SoundEffects\\Unit\\die";
        public const string Spawn = "SoundEffects\\Unit\\spawn";

        public const string ArrowHit = "SoundEffects\\Weapon\\arrowHit";

        public const string ArrowStart = "SoundEffects\\Weapon\\arrowStart";

        public const string Sense = "SoundEffects\\Weapon\\sense";

        public const string Sword = "SoundEffects\\Weapon\\sword";

        public const string Ram = "SoundEffects\\Weapon\\ram";

        public const string Catapult = "SoundEffects\\Weapon\\catapult";
    }
}

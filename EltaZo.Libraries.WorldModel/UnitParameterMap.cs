/*
 * Holds one static table of base stats keyed by runtime type, which unit, building and projectile
 * constructors read through GetType() or typeof(...). Each UnitParameter holds hit points, damage,
 * speed, price, a reload-time dictionary keyed by animation, and a sighting delay. The table is
 * built once by a static initializer. Map returns that same dictionary, so any change to it, or
 * through a UnitParameter's public setters, affects every later lookup. A type with no entry makes
 * the Dictionary indexer throw KeyNotFoundException when its constructor reads its stats.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using Infrastructure;

    public static class UnitParameterMap
    {
        /// <summary>
        /// A mutable record; ReloadTime is null in the entries that list no reload times.
        /// </summary>
        public class UnitParameter
        {
            public UnitParameter(float hitPoints, float damage, float speed, int price,
                Dictionary<Animation, int> reloadTime, int sightenTime)
            {
                HitPoints = hitPoints;
                Damage = damage;
                Speed = speed;
                Price = price;
                ReloadTime = reloadTime;
                SightenTime = sightenTime;
            }

            public float HitPoints { get; set; }
            public float Damage { get; set; }
            public float Speed { get; set; }
            public int Price { get; set; }
            /// <summary>
            /// Several entries share one dictionary instance, so changing a reload time here
            /// changes it for every type that shares it.
            /// </summary>
            public Dictionary<Animation, int> ReloadTime { get; set; }
            /// <summary>
            /// Aiming delay in milliseconds; constructors copy it into SightingTime.
            /// </summary>
            public int SightenTime { get; set; }
        }

        #region ConfigConstants

        /// <summary>
        /// Every villager attack animation listed, both melee and ranged, reloads in 1200.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeVillager = new Dictionary<Animation, int>
            {
                { Animation.MeleeAttackTarget , 1200},
                { Animation.RangedAttackTarget, 1200},
                { Animation.MeleeAttackLeft   , 1200},
                { Animation.MeleeAttackRight  , 1200},
                { Animation.MeleeAttackTop    , 1200}
            };

        /// <summary>
        /// The ranged attack reloads in 2000, twice the 1000 of the melee attack at a target.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeMiliz = new Dictionary<Animation, int>
            {
                { Animation.MeleeAttackTarget  , 1000},
                { Animation.RangedAttackTarget  , 2000},
            };

        /// <summary>
        /// A melee attack at a target reloads in 1800; a ranged attack reloads in 2000.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeStoneThrower = new Dictionary<Animation, int>
            {
                {Animation.MeleeAttackTarget , 1800},
                {Animation.RangedAttackTarget  , 2000},
            };

        /// <summary>
        /// Lists only the melee-at-target animation, at 1600.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeArcher = new Dictionary<Animation, int>
            {
                {Animation.MeleeAttackTarget  , 1600}
            };

        /// <summary>
        /// This one instance is used by both the Catapult2D and Trebuchet2D entries.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeCatapult = new Dictionary<Animation, int>
            {
                {Animation.MeleeAttackTarget  , 5000}
            };

        private static readonly Dictionary<Animation, int> ReloadTimeSwordFighter = new Dictionary<Animation, int>
            {
                {Animation.MeleeAttackTarget  , 1500},
            };

        private static readonly Dictionary<Animation, int> ReloadTimeKnight = new Dictionary<Animation, int>
            {
                {Animation.MeleeAttackTarget  , 1500},
            };

        /// <summary>
        /// Its single entry of 3000 is below only the catapult's 5000.
        /// </summary>
        private static readonly Dictionary<Animation, int> ReloadTimeRam = new Dictionary<Animation, int>
            {
                { Animation.MeleeAttackTarget  , 3000}
            };

        private static readonly Dictionary<Animation, int> ReloadTimeKing = new Dictionary<Animation, int>
            {
                { Animation.MeleeAttackTarget  , 1500},
            };

        /// <summary>
        /// These feed the projectile entries below; StoneThrower2D and Trebuchet2D read the Stone2D
        /// damage for themselves.
        /// </summary>
        private const float ArrowDamage = 3;
        private const float StoneDamage = 3;
        private const float BigStoneDamage = 60;
        #endregion ConfigConstants

        /// <summary>
        /// Columns follow the UnitParameter constructor, as the header comment names them. For
        /// example, Villager2D has 20 hit points, damage 1, speed 0.024, price 2 and no sighting
        /// delay. Projectiles and Horse2D have 0 hit points and price 0. Water2D, Stair2D and
        /// Ground2D use float.NaN hit points. Unit2D's SpeedAbsolute setter divides by the Speed
        /// column of a unit's entry.
        /// </summary>
        private static readonly Dictionary<System.Type, UnitParameter> _map = new Dictionary
            <System.Type, UnitParameter>
            {
                //                                          hitPoints  damage speed Price, ReloadTime,        SightenTime,
                {typeof (Villager2D), new UnitParameter (20,        1,     0.024f,  2,     ReloadTimeVillager, 0)},
                {typeof (StorageCart2D), new UnitParameter(20,       0,     0.024f,  5,     null,               0)},
                {typeof (Miliz2D), new UnitParameter(20,             2,     0.072f,  3,     ReloadTimeMiliz,    0)},
                {typeof (StoneThrower2D), new UnitParameter(5,       3,     0.06f,   2,     ReloadTimeStoneThrower, 0)},
                {typeof (Archer2D), new UnitParameter(6,             3,     0.03f,   4,     ReloadTimeArcher,     400)},
                {typeof (SwordFighter2D), new UnitParameter(150,     4,     0.02f,  7,      ReloadTimeSwordFighter, 0)},
                {typeof (Knight2D), new UnitParameter(100,           3,     0.1f,   5,      ReloadTimeKnight,      0)},
                {typeof (Ram2D), new UnitParameter(30,               0.1f,  0.024f, 4,      ReloadTimeRam,         0)},
                {typeof (Catapult2D), new UnitParameter(20,          60,    0.024f, 10,     ReloadTimeCatapult,   1000)},
                {typeof (Trebuchet2D), new UnitParameter(20,         60,    0.024f, 18,     ReloadTimeCatapult,    1000)},
                {typeof (SiegeTower2D), new UnitParameter(200,       0,     0.024f, 3,      null,                   0)},
                {typeof (King2D), new UnitParameter(80,              4,     0.02f,  6,      ReloadTimeKing,         0)},
                {typeof (Horse2D), new UnitParameter(0,              0,   0.11f, 0,         null,                   0)},
                {typeof (Arrow2D), new UnitParameter(0,            ArrowDamage, 0.5f,0,       null,                   0)},
                {typeof (Stone2D), new UnitParameter(0,            StoneDamage,   0.3f,0,       null,                   0)},
                {typeof (BigStone2D), new UnitParameter (0,       BigStoneDamage,0.4f,0,       null, 0)},
                {typeof (SpawnFlag2D), new UnitParameter(100,        0,     0,      1,      null,   0)},
                {typeof (Wall2D), new UnitParameter(200,            0,     0,      1,      null,   0)},
                {typeof (Gate2D), new UnitParameter(180,           0,     0,      1,      null,    0)},
                {typeof (DrawBridge2D), new UnitParameter(50,       0,     0,      1,      null,     0)},
                {typeof (Water2D), new UnitParameter(float.NaN,     0,     0,      5,      null,    0)},
                {typeof (Stair2D), new UnitParameter(float.NaN,     0,     0,      0,      null,    0)},
                {typeof (Ground2D), new UnitParameter(float.NaN,    0,     0,      1,      null,    0)},
                {typeof (Merlon2D), new UnitParameter(100,          0,     0,      1,      null,    0)},
                {typeof (Battlement2D), new UnitParameter(60,       0,     0,      1,      null,     0)},
                {typeof (Roof2D), new UnitParameter(60,             0,     0,      1,      null,     0)},
                {typeof (StoragePit2D), new UnitParameter(10,       0,     0,      4,      null,      0)},
                {typeof (Well2D), new UnitParameter(10,             0,     0,      3,      null,      0)},
            }; // map

        /// <summary>
        /// Returns the live dictionary itself, not a copy.
        /// </summary>
        public static Dictionary<System.Type, UnitParameter> Map
        {
            get { return _map; }
        }
    }
}

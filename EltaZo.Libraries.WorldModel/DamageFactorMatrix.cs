/*
 * DamageFactorMatrix is a static table of damage multipliers keyed by attacker type and defender
 * type. GetFactor first maps launching units to their projectile types. It then looks up the pair
 * and uses 1 when the pair is absent. Finally it multiplies Miliz2D attacks by 1.5 when the
 * attacking player has the "Develop_Halberd" development.
 */
using System;
using System.Collections.Generic;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public static class DamageFactorMatrix
    {
        /// <summary>
        /// The collection initializer adds entries with Add, so a duplicate key would throw the
        /// first time the class is used. A factor of 0 cancels damage outright, as in every pairing
        /// with Water2D.
        /// </summary>
        private static readonly Dictionary<string, float> Matrix = new Dictionary<string, float>
        {
            {GetKey(typeof(Miliz2D), typeof(Knight2D)), 3.5f}, 
            //stone
            {GetKey(typeof(Stone2D), typeof(Wall2D)), 0.6f},
            {GetKey(typeof(Stone2D), typeof(Gate2D)), 0.6f},
            {GetKey(typeof(Stone2D), typeof(Roof2D)), 0.6f},
            {GetKey(typeof(Stone2D), typeof(Merlon2D)), 0.6f},
            {GetKey(typeof(Stone2D), typeof(Battlement2D)), 0.6f},
            {GetKey(typeof(Stone2D), typeof(Ram2D)), 0.02f},
            {GetKey(typeof(Stone2D), typeof(Miliz2D)), 2.0f},
            {GetKey(typeof(Stone2D), typeof(SiegeTower2D)),  0.6f},
            {GetKey(typeof(Stone2D), typeof(Catapult2D)),  0.1f},

            //big stone
            {GetKey(typeof(BigStone2D), typeof(Wall2D)), 2f}, 
            {GetKey(typeof(BigStone2D), typeof(Gate2D)), 2f}, 
            {GetKey(typeof(BigStone2D), typeof(SpawnFlag2D)), 2f}, 
            {GetKey(typeof(BigStone2D), typeof(Merlon2D)), 2f}, 
            {GetKey(typeof(BigStone2D), typeof(Roof2D)), 2f},
            {GetKey(typeof(BigStone2D), typeof(Battlement2D)), 2f},
            {GetKey(typeof(BigStone2D), typeof(StoragePit2D)), 2f},
            {GetKey(typeof(BigStone2D), typeof(Water2D)), 0f}, 
            {GetKey(typeof(BigStone2D), typeof(SiegeTower2D)),  2f},
            {GetKey(typeof(BigStone2D), typeof(Ram2D)), 0.14f},
            {GetKey(typeof(BigStone2D), typeof(Catapult2D)), 0.9f},

            {GetKey(typeof(Catapult2D), typeof(Water2D)), 0f},
            
            //arrow
            {GetKey(typeof(Arrow2D), typeof(Wall2D)), 0.4f}, 
            {GetKey(typeof(Arrow2D), typeof(Gate2D)), 0.4f}, 
            {GetKey(typeof(Arrow2D), typeof(Roof2D)), 0.4f},
            {GetKey(typeof(Arrow2D), typeof(Merlon2D)), 0.4f},
            {GetKey(typeof(Arrow2D), typeof(Battlement2D)), 0.4f},
            {GetKey(typeof(Arrow2D), typeof(Ram2D)), 0.01f},
            {GetKey(typeof(Arrow2D), typeof(SwordFighter2D)), 1.5f},
            {GetKey(typeof(Arrow2D), typeof(Water2D)), 0f},
            {GetKey(typeof(Arrow2D), typeof(SiegeTower2D)), 0.4f}, 
            {GetKey(typeof(Arrow2D), typeof(Catapult2D)), 0.08f},
            
            //Knight
            {GetKey(typeof(Knight2D), typeof(Archer2D)), 2f}, 
            {GetKey(typeof(Knight2D), typeof(StoneThrower2D)), 2f}, 
            {GetKey(typeof(Knight2D), typeof(Water2D)), 0f}, 
            
            //King
            {GetKey(typeof(King2D), typeof(Water2D)), 0f},

            //SwordFighter
            {GetKey(typeof(SwordFighter2D), typeof(Water2D)), 0f},

            //Ram
            {GetKey(typeof(Ram2D), typeof(Wall2D)), 1000f}, 
            {GetKey(typeof(Ram2D), typeof(Gate2D)), 1000f}, 
            {GetKey(typeof(Ram2D), typeof(SpawnFlag2D)), 800f}, 
            {GetKey(typeof(Ram2D), typeof(Merlon2D)), 800f}, 
            {GetKey(typeof(Ram2D), typeof(Roof2D)), 800f},
            {GetKey(typeof(Ram2D), typeof(Battlement2D)), 800f},
            {GetKey(typeof(Ram2D), typeof(StoragePit2D)), 800f},
            {GetKey(typeof(Ram2D), typeof(StorageCart2D)), 200f},
            {GetKey(typeof(Ram2D), typeof(Water2D)), 0f}, 
            {GetKey(typeof(Ram2D), typeof(SiegeTower2D)),  200f},
            {GetKey(typeof(Ram2D), typeof(Well2D)), 20f}
        };

        public static float GetFactor(Type attacker, Type defender, Player attackerPlayer, DevelopmentMap developments)
        {
            // Example: Archer2D against Wall2D becomes Arrow2D against Wall2D, which gives 0.4.
            attacker = MapProjectile(attacker);
            var key = GetKey(attacker, defender);
            // Pairs not in the table deal unchanged damage.
            float factor = 1;
            if (Matrix.ContainsKey(key))
            {
                factor = Matrix[key];
            }

            // Miliz2D against Knight2D with the halberd gives 3.5 × 1.5 = 5.25; against a defender
            // not in the table it gives 1.5.
            if (attacker == typeof(Miliz2D) && developments.Contains(attackerPlayer, "Develop_Halberd"))
            {
                factor *= 1.5f;
            }

            return factor;
        }

        private static string GetKey(Type attacker, Type defender)
        {
            // Uses only the short type names without namespace, so Arrow2D and Wall2D give the key
            // "Arrow2DWall2D".
            return attacker.Name + defender.Name;
        }

        private static Type MapProjectile(Type type)
        {
            // Only these three launchers are mapped to their projectiles; every other type passes
            // through unchanged.
            if (type == typeof(Archer2D))
            {
                return typeof(Arrow2D);
            }
            if (type == typeof(StoneThrower2D))
            {
                return typeof(Stone2D);
            }
            if (type == typeof(Catapult2D))
            {
                return typeof(BigStone2D);
            }
            return type;
        }
    }
}

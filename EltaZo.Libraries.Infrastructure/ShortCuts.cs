/*
 * Translates keyboard keys into command names, and command names back into keys for display. The
 * key map is fixed, and its inverse is built on first use.
 */
using System.Collections.Generic;

namespace EltaZo.Libraries.Infrastructure
{
    public class ShortCuts
    {
        /// <summary>
        /// Keys are lowercase, with a ctrl+ prefix for control combinations. Values must be unique,
        /// or building the inverse throws on the duplicate.
        /// </summary>
        private static readonly Dictionary<string, string> Map = new Dictionary<string, string>
        {
            { "c", "Pause" },
            { "space", "ShowMap" },
            { "ctrl+s", "SaveGame" },
            { "ctrl+l", "OpenBook" },
            { "enter", "Chat" },
            { "w", "Build_Wall" },
            { "d", "Build_DrawBridge" },
            { "n", "Build_Merlon" },
            { "b", "Build_Battlements" },
            { "i", "Build_Stair" },
            { "g", "Build_Gate" },
            { "o", "Build_Roof" },
            { "p", "Build_StoragePit" },
            { "f", "Build_Well" },
            { "escape", "BuildCancel" },
            { "v", "Retrain_Villager" },
            { "a", "Retrain_Archer" },
            { "t", "Retrain_StoneThrower" },
            { "m", "Retrain_Miliz" },
            { "s", "Retrain_SwordFighter" },
            { "k", "Retrain_Knight" },
            { "r", "Retrain_Ram" },
        };

        private static Dictionary<string, string> _mapInverse;

        private static Dictionary<string, string> MapInverse
        {
            get
            {
                if (_mapInverse == null)
                {
                    _mapInverse = new Dictionary<string, string>();
                    foreach (var pair in Map)
                    {
                        _mapInverse.Add(pair.Value, pair.Key);
                    }
                }

                return _mapInverse;
            }
        }

        /// <summary>
        /// Returns null while chat is active or for an unmapped key. The ctrl prefix is added
        /// before lowercasing, so ctrl with "S" becomes "ctrl+s" and yields SaveGame. A prefix
        /// limits the results: with "Retrain", the key "v" gives Retrain_Villager, but "w" gives
        /// null.
        /// </summary>
        public static string GetCommand(bool ctrlDown, string key, bool chatActive, string prefix = null)
        {
            if (chatActive)
                return null;

            if (ctrlDown)
                key = "ctrl+" + key;

            key = key.ToLower();

            if (!Map.ContainsKey(key))
                return null;

            var result = Map[key];

            if (string.IsNullOrEmpty(prefix))
                return result;

            if (result.StartsWith(prefix))
                return result;

            return null;
        }

        /// <summary>
        /// Returns the key text for a command, such as "a" for Retrain_Archer, or null when the
        /// command has no shortcut.
        /// </summary>
        public static string GetShortCutDisplayText(string commandName)
        {
            if (!MapInverse.ContainsKey(commandName))
                return null;

            return MapInverse[commandName];
        }
    }
}

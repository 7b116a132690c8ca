/*
 * Records the names of the developments made by each player number and persists them through the
 * Serialize contract. A new map, or one after Clear, holds empty lists for numbers 0 to 7, so
 * Contains works for those numbers without a prior Add. Contains throws KeyNotFoundException for
 * any other number that was never added.
 */
using System.Collections.Generic;
using System.Linq;
using EltaZo.Libraries.Common.Persistence;

namespace EltaZo.Libraries.Infrastructure
{
    public class DevelopmentMap : ISerializable
    {
        private Dictionary<int, List<string>> _developments;

        public DevelopmentMap()
        {
            _developments = new Dictionary<int, List<string>>();
            FillEmpty();
        }

        private DevelopmentMap(Dictionary<int, List<string>> developments)
        {
            _developments = developments;
        }

        public void Clear()
        {
            _developments.Clear();
            FillEmpty();
        }

        /// <summary>
        /// Appends to the player's existing list, and a number without a list, such as 8, gets a
        /// new one. Duplicates are not checked, so the same name can be stored twice.
        /// </summary>
        public void Add(Player player, string develoment)
        {
            List<string> devs;

            if (_developments.TryGetValue(player.Number, out devs))
            {
                devs.Add(develoment);
                return;
            }

            _developments.Add(player.Number, new List<string>
            {
                develoment
            });
        }

        public bool Contains(Player player, string development)
        {
            return _developments[player.Number].Contains(development);
        }

        public bool Contains(int playerNumber, string development)
        {
            return _developments[playerNumber].Contains(development);
        }

        public DevelopmentMap Clone()
        {
            return new DevelopmentMap(_developments.ToDictionary(d => d.Key, d => d.Value));
        }

        /// <summary>
        /// Replaces all entries, player numbers included, with those of the given map rather than
        /// merging them.
        /// </summary>
        public void ApplyData(DevelopmentMap developments)
        {
            _developments.Clear();
            foreach (var development in developments._developments)
            {
                _developments.Add(development.Key, development.Value);
            }
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("Developments", ref _developments);
        }

        private void FillEmpty()
        {
            for (var i = 0; i < 8; i++)
            {
                _developments.Add(i, new List<string>());
            }
        }
    }
}

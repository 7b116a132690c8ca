/*
 * Describes a game participant by name, number, team, AI and Gaia flags and color, and saves or
 * loads these through the Serialize contract.
 */
using System;
using EltaZo.Libraries.Common.Persistence;

namespace EltaZo.Libraries.Infrastructure
{
    public class Player : ISerializable
    {
        private string _name;
        private int _number;
        private bool _ai;
        private int _team;
        private bool _gaia;
        private WorldColor _color;

        public Player()
        {
        }

        /// <summary>
        /// The argument order is number, team, gaia, ai, name, color, which differs from the
        /// property order, so the two booleans are easy to swap.
        /// </summary>
        public Player(int number, int team, bool gaia, bool ai, string name, WorldColor color)
        {
            Name = name;
            Number = number;
            Team = team;
            AI = ai;
            Gaia = gaia;
            Color = color;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public int Number
        {
            get => _number;
            set => _number = value;
        }

        public bool AI
        {
            get => _ai;
            set => _ai = value;
        }

        public int Team
        {
            get => _team;
            set => _team = value;
        }

        public bool Gaia
        {
            get => _gaia;
            set => _gaia = value;
        }

        public WorldColor Color
        {
            get => _color;
            set => _color = value;
        }

        /// <summary>
        /// Maps player indices -1 to 7 to fixed colors, with -1 giving white. Any other index
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static WorldColor GetDefaultColor(int playerIndex)
        {
            switch (playerIndex)
            {
                case -1: return WorldColor.White;
                case 0: return WorldColor.DeepSkyBlue;
                case 1: return WorldColor.LightCoral;
                case 2: return WorldColor.LawnGreen;
                case 3: return WorldColor.Yellow;
                case 4: return WorldColor.Orange;
                case 5: return WorldColor.Violet;
                case 6: return WorldColor.LightGray;
                case 7: return WorldColor.Brown;
                default: throw new ArgumentOutOfRangeException("playerIndex");
            }
        }

        public void Serialize(ISerializingContext context)
        {
            // The color passes through an int local. When saving, the local holds the current
            // color. When loading, it receives the stored number, which is then cast back to the
            // enum.
            var color = (int)_color;

            context.Serialize("Name", ref _name);
            context.Serialize("Number", ref _number);
            context.Serialize("AI", ref _ai);
            context.Serialize("Team", ref _team);
            context.Serialize("Gaia", ref _gaia);
            context.Serialize("Color", ref color);

            if (context.IsLoading)
                _color = (WorldColor)color;
        }
    }
}

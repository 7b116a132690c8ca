/*
 * GameButton2D is a user-interface button item owned by no player. It holds a command name, a
 * sprite name and a tooltip flag. It is drawn in user-interface zoom mode at the default button
 * depth. Serialize saves only the command name, the sprite and the tooltip flag on top of the base
 * data.
 */
using System.Collections.Generic;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class GameButton2D : ImageItem2D
    {
        private string _commandName;

        private bool _allowToolTip;

        private string _sprite;

        public GameButton2D() { }

        /// <summary>
        /// Passes a null player to the base, so the button belongs to no side.
        /// </summary>
        public GameButton2D(PointF2D position, string commandName, string sprite, SizeF2D dimension, int layer) : base(position, layer, null)
        {
            Dimension = dimension;
            CommandName = commandName;
            Sprite = sprite;
            // With an origin at 0% of the width and the height, the position refers to the
            // button's top-left corner.
            OriginPercentage = new SizeF2D(0, 0);
            // Zoom is handled in user-interface mode rather than world mode.
            ZoomMode = ZoomMode.UserInterface;
            // Tooltips are on by default for each new button.
            AllowToolTip = true;
            Depth = Depths.DefaultButton;
        }

        public string CommandName
        {
            get
            {
                return _commandName;
            }
            set
            {
                _commandName = value; 
            }
        }

        public string Sprite
        {
            get
            {
                return _sprite;
            }
            set
            {
                _sprite = value;
            }
        }

        public bool AllowToolTip
        {
            get
            {
                return _allowToolTip;
            }
            set
            {
                _allowToolTip = value; 
            }
        }

        /// <summary>
        /// Units is not written by Serialize, so it is not restored on load.
        /// </summary>
        public List<Unit2D> Units { get; set; }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // Keys must match when loading: "CommandName", "Sprite" and "AllowToolTip".
            context.Serialize("CommandName", ref _commandName);
            context.Serialize("Sprite", ref _sprite);
            context.Serialize("AllowToolTip", ref _allowToolTip);
        }
    }
}

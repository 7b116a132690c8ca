/*
 * A wheel attached to a parent item. It takes the parent's orientation and animation type, spins
 * about its centre while the WheelRoll animation plays, and is removed with its parent. It starts
 * at a random angle and is reset to 0 when killed.
 */
using System;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Wheel2D : AnimatedImageItem2D
    {
        private static readonly Random Rand = new Random();
        private SizeF2D _offset;

        public Wheel2D()
        { }

        public Wheel2D(
            PointF2D position,
            int layer)
            : base(position, layer, null)
        {
            InheritOrientation = true;
            ParentRemoveAction = ParentRemoveAction.Remove;
            Destroyable = false;
            DieTime = 4000;
            InheritAnimationType = true;
            OriginPercentage = new SizeF2D(0.5f, 0.5f);
            Orientation = Orientation.Right;
            AngleRad = Rand.Next(0, 360);
        }

        /// <summary>
        /// Stored and persisted here, but not read in this class.
        /// </summary>
        public SizeF2D Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            if (Animation == Animation.WheelRoll)
            {
                // Turns 0.0014 per unit of simulation time, increasing for Right and decreasing
                // otherwise: a step of 16 changes the angle by 0.0224.
                if (Orientation == Orientation.Right)
                    AngleRad += (simulationTime * 0.0014f);
                else
                    AngleRad -= simulationTime * 0.0014f;
            }
        }

        public override void Kill(Player killer)
        {
            base.Kill(killer);
            AngleRad = 0;
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize("Offset", ref _offset);
        }
    }
}

/*
 * Builds a 30×30 ground tile that has no owner, can't be destroyed and can be walked on. Enemies
 * and friends collide with it, but it checks nothing itself. Setting Orientation to Right or Left
 * replaces its hittable lines with one diagonal across the tile, and None removes them; the left
 * and right neighbor links are saved with it.
 */
using System.Collections.Generic;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Ground2D : Building2D
    {
        #region Felder

        private static readonly SizeF2D _dimension = new SizeF2D(30, 30);
        private Ground2D _neighborLeft;

        private Ground2D _neighborRight;

        #endregion

        #region Konstruktoren

        public Ground2D()
        { }

        public Ground2D(PointF2D position, int layer)
            : base(position, layer, null)
        {
            // Together with the null player passed to the base, this makes the tile a fixed part
            // of the terrain rather than a unit.
            Destroyable = false;
            Dimension = _dimension;
            IsWalkOnBlock = true;
            Price = UnitParameterMap.Map[GetType()].Price;
            Depth = Depths.Ground;
            OtherItemsCanCollide = CollisionCalculation.JustEnemiesAndFriends;
            ThisItemCanCollideWith = CollisionCalculation.None;
        }

        #endregion

        #region Properties

        public Ground2D NeighborLeft
        {
            get { return _neighborLeft; }
            set { _neighborLeft = value; }
        }

        public Ground2D NeighborRight
        {
            get { return _neighborRight; }
            set { _neighborRight = value; }
        }

        public override Orientation Orientation
        {
            get { return base.Orientation; }
            set
            {
                // The base setter runs first, mirroring any old lines and raising
                // OrientationChanged, and only then are the lines rebuilt for the new side.
                if (base.Orientation == value)
                    return;
                base.Orientation = value;
                switch (Orientation)
                {
                    case Orientation.None:
                        HittableLines = null;
                        return;
                    case Orientation.Right:
                        var rightHittableLines = new List<Line2D>();
                        // Relative line from (-15, 0) to (15, 30); InitHittableLines shifts it by
                        // Position, so at (100, 200) it becomes (85, 200)-(115, 230).
                        rightHittableLines.Add(new Line2D(-Dimension.X / 2, 0, Dimension.X / 2, Dimension.Y));
                        InitHittableLines(rightHittableLines);
                        return;
                    case Orientation.Left:
                        var leftHittableLines = new List<Line2D>();
                        // The mirror image, (-15, 30) to (15, 0) relative to Position.
                        leftHittableLines.Add(new Line2D(-Dimension.X / 2, Dimension.Y, Dimension.X / 2, 0));
                        InitHittableLines(leftHittableLines);
                        return;
                }
            }
        }

        #endregion

        #region Methoden

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // Both links go through the context like the base fields, so they survive a save.
            context.Serialize("NeighborLeft", ref _neighborLeft);
            context.Serialize("NeighborRight", ref _neighborRight);
        }

        #endregion
    }
}

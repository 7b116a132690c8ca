/*
 * Flag2D is a 20×20 animated item whose price comes from UnitParameterMap. Its hit area is a
 * single vertical line at x = 5, running from y = 0 to y = 20.
 */
using System.Collections.Generic;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Flag2D : AnimatedImageItem2D
    {

        public Flag2D() { }

        public Flag2D(PointF2D position, int layer, Player player) : base(position, layer, player)
        {
            Price = UnitParameterMap.Map[this.GetType()].Price;
            Dimension = new SizeF2D(20, 20);
            InitHittableLines(new List<Line2D>
            {
                new Line2D(5, 0, 5, 20)
            });
        }
    }
}

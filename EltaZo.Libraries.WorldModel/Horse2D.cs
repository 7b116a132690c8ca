/*
 * Configures a horse that takes its animation type, origin and orientation from its parent, starts
 * facing left, and reads its speed from the parameter map by runtime type.
 */
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Horse2D : AnimatedImageItem2D
    {
        #region Constructor

        public Horse2D()
        { }

        public Horse2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            InheritAnimationType = true;
            InheritOriginPercentage = true;
            InheritOrientation = true;
            Orientation = Orientation.Left;
            // Removal from its parent detaches it and starts its death; the parent beginning to
            // die does nothing to it.
            ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
            ParentBeginKillAction = ParentBeginKillAction.DoNothing;
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
        }
        #endregion
    }
}

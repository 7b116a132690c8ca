using System;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel 
{
    public abstract class DistanceWeapon2D : AnimatedImageItem2D, IDistanceItem2D
    {
        private float _shootAngle;

        public event Action AngleChanged;

        protected DistanceWeapon2D() { }

        protected DistanceWeapon2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            // When the parent is removed, the weapon detaches and begins to die. It inherits the
            // parent's animation, and nothing collides with it.
            ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
            InheritAnimationType = true;
            ThisItemCanCollideWith = CollisionCalculation.None;
            OtherItemsCanCollide = CollisionCalculation.None;
        }

        /// <summary>
        /// angle from world x axis to weapon part
        /// </summary>
        public float ShootAngle
        {
            get
            {
                return _shootAngle;
            }
            set
            {
                // AngleChanged is raised on every set, even when the value is unchanged.
                _shootAngle = value;
                if (AngleChanged != null) AngleChanged();
            }
        }
        /// <summary>
        /// Gets the power factor in percent (100% factor = 1)
        /// </summary>
        /// <returns></returns>
        public abstract float GetProjectileSpeedFactor();

        /// <summary>
        /// Serialize or deserialize object by using the context object
        /// </summary>
        /// <param name="context">Defines direction of serialization</param>
        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            // Saved so the weapon keeps its aim after loading.
            context.Serialize("ShootAngle", ref _shootAngle);
        }
    }
}

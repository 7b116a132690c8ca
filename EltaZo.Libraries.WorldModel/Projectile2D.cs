/*
 * Base for fired projectiles that fly on a parabolic path. The constructor splits the absolute
 * speed into initial velocity components from the angle. Each Update adds the elapsed simulation
 * time to a running Time, so the vertical speed becomes V0.Y + Time × AccelerationY while the
 * horizontal speed stays V0.X. Once attached to another item, its speed is zero and it stops
 * colliding. LiveTimeElapsed is raised when a 30-second removal timer elapses, and on every update
 * with Y below zero. The removal timer is not among the serialized fields and is created anew on
 * load, starting the full interval again.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System;
    using System.Collections.Generic;
    using GeometryModel;
    using Common;
    using Common.Persistence;
    using Infrastructure;

    public abstract class Projectile2D : RotatableImage2D
    {
        /// <summary>
        /// Created only in RegisterRemoveTimer, so an instance from the parameterless constructor
        /// has none until OnGameLoaded; Update checks for null.
        /// </summary>
        private XnaTimer _removeTimer;
        /// <summary>
        /// Simulation time summed since firing; it stops growing once the projectile has a parent.
        /// </summary>
        private int _time;
        private PointF2D _initPos;
        private SizeF2D _v0;

        private float _projectileInitialSpeed;
        private Unit2D _firingUnit;
        private float _accelerationY;

        public event Action<Projectile2D> LiveTimeElapsed;

        public int Time
        {
            get
            {
                return this._time;
            }

            set
            {
                this._time = value;
            }
        }

        public PointF2D InitPos
        {
            get
            {
                return this._initPos;
            }
            set
            {
                this._initPos = value;
            }
        }

        public SizeF2D V0
        {
            get
            {
                return this._v0;
            }

            set
            {
                this._v0 = value;
            }
        }

        public float ProjectileInitialSpeed
        {
            get
            {
                return this._projectileInitialSpeed;
            }
            set
            {
                this._projectileInitialSpeed = value;
            }
        }

        public Unit2D FiringUnit
        {
            get
            {
                return this._firingUnit;
            }
        }

        public float AccelerationY
        {
            get
            {
                return this._accelerationY;
            }
            set
            {
                this._accelerationY = value;
            }
        }

        protected Projectile2D()
        {
        }

        /// <summary>
        /// The firing unit must be a LongRangeUnit2D, but it is stored and saved as a Unit2D.
        /// </summary>
        protected Projectile2D(PointF2D position, LongRangeUnit2D firingUnit, Player player, float accelerationY, float angle, float speedAbsolute, int layer)
            : base(position, layer, player)
        {
            this.AccelerationY = accelerationY;
            this.ThisItemCanCollideWith = CollisionCalculation.All;
            this.InitHitPoints(3);
            this.InheritOrientation = false;

            List<Line2D> lines = new()
            {
                new Line2D(0, 1, 10, 1),
            };

            this.InitHittableLines(lines);
            this.Depth = Depths.Projectiles;
            this.ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
            // SpeedAbsolute must be set before InitSpeedComponents, which reads it; in the other
            // order the components would use the old speed.
            this.SpeedAbsolute = speedAbsolute;
            this._firingUnit = firingUnit;
            this.AngleRad = angle;
            this.InitSpeedComponents(angle);
            // This records the firing point; the speed formula uses V0 and Time, not this
            // position.
            this.InitPos = position;
            this.RegisterRemoveTimer();
        }

        protected override void AttachedToAnOtherItem(WorldItem2D item)
        {
            base.AttachedToAnOtherItem(item);
            // A projectile stuck in another item no longer hits anything.
            this.ThisItemCanCollideWith = CollisionCalculation.None;
        }

        public override void Update(int simulationTime, int gameTime)
        {
            if (this._removeTimer != null)
            {
                this._removeTimer.Update(simulationTime);
            }
            
            // The speed for this tick is set before base.Update runs, and the below-zero check
            // after it sees the updated position.
            this.UpdateSpeedcomponents(simulationTime);
            base.Update(simulationTime, gameTime);
            this.RemoveProjectilesBelowScreen();
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize(nameof(this.Time), ref this._time);
            context.Serialize(nameof(this.InitPos), ref this._initPos);
            context.Serialize(nameof(this.V0), ref this._v0);
            context.Serialize(nameof(this.ProjectileInitialSpeed), ref this._projectileInitialSpeed);
            context.Serialize(nameof(this.FiringUnit), ref this._firingUnit);
            context.Serialize(nameof(this.AccelerationY), ref this._accelerationY);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            this.RegisterRemoveTimer();
        }

        protected void InitSpeedComponents(double angle)
        {
            float x = (float)System.Math.Cos(angle) * this.SpeedAbsolute;
            float y = (float)System.Math.Sin(angle) * this.SpeedAbsolute;
            this.V0 = new SizeF2D(x, y);
            this.SpeedComponents = new SizeF2D(x, y);
            // Angles below π/2 face right, negative ones included. Example: speed 2 at angle 0
            // gives V0 (2,0) facing right; at π it gives about (-2,0) facing left.
            this.Orientation = angle < System.Math.PI / 2 ? Orientation.Right : Orientation.Left;
        }

        private void RemoveTimerElapsed()
        {
            if (this.LiveTimeElapsed != null)
            {
                this.LiveTimeElapsed(this);
            }
        }

        private void RegisterRemoveTimer()
        {
            this._removeTimer = new XnaTimer()
            {
                Interval = 30 * 1000
            };
            this._removeTimer.Elapsed += this.RemoveTimerElapsed;
            this._removeTimer.ResetAndStart();
        }

        private void UpdateSpeedcomponents(int simulationTime)
        {
            if (this.ParentItem != null)
            {
                this.SpeedComponents = SizeF2D.Zero;
                return;
            }

            this.Time += simulationTime;
            // Example: V0 (3,4), AccelerationY -0.01 and Time 200 give components (3, 4 - 2) =
            // (3,2).
            this.SpeedComponents = new SizeF2D(this.V0.X, this.V0.Y + (this.Time * this.AccelerationY));
        }

        private void RemoveProjectilesBelowScreen()
        {
            // This check runs on every update, so the handler is called on each tick while Y stays
            // negative.
            if (this.Position.Y < 0)
            {
                if (this.LiveTimeElapsed != null)
                {
                    this.LiveTimeElapsed(this);
                }
            }
        }
    }
}

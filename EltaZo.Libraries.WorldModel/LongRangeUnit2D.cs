/*
 * Base for units that fire projectiles. It holds the shoot angle, the start offset of the
 * projectile and whether the lower angle is preferred, and it runs two timers, sighting and
 * projectile start delay, on simulation time. Update advances both timers after the base update.
 * When either timer elapses, it stops itself and then raises its event with this unit. Kill stops
 * both timers. The elapsed handlers are attached in the positioned constructor and again in
 * OnGameLoaded. Derived classes supply projectile speed, vertical acceleration, maximum angle
 * distortion and the projectile factory.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System;
    using GeometryModel;
    using Common;
    using Common.Persistence;
    using Infrastructure;

    public abstract class LongRangeUnit2D : Unit2D, IDistanceItem2D
    {
        private float _shootAngle;
        private SizeF2D _relativeProjectileStartPoint;
        private bool _preferLowerAngle;
        /// <summary>
        /// Both timers exist from field initialization, so either constructor has them; Serialize
        /// passes them by ref, and OnGameLoaded attaches the handlers to whatever instances are
        /// present after loading.
        /// </summary>
        private XnaTimer _timerSighting = new XnaTimer();
        private XnaTimer _timerProjectileStartDelay = new XnaTimer();

        protected LongRangeUnit2D()
        {
        }

        protected LongRangeUnit2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            this.RegisterEvents();
        }

        public event Action AngleChanged;

        public event Action<LongRangeUnit2D> SightingTimerElapsed;

        public event Action<LongRangeUnit2D> ProjectileStartDelayElapsed;

        public virtual float ShootAngle
        {
            get
            {
                return this._shootAngle;
            }

            set
            {
                // AngleChanged is raised on every assignment, including one that stores the same
                // value.
                this._shootAngle = value;
                if (this.AngleChanged != null)
                {
                    this.AngleChanged();
                }
            }
        }

        /// <summary>
        /// The delay is stored directly as the timer interval, so its unit is whatever
        /// simulationTime passed to Update uses.
        /// </summary>
        public int ProjectileStartDelay
        {
            get
            {
                return this._timerProjectileStartDelay.Interval;
            }

            set
            {
                this._timerProjectileStartDelay.Interval = value;
            }
        }

        public virtual SizeF2D RelativeProjectileStartPoint
        {
            get
            {
                return this._relativeProjectileStartPoint;
            }

            set
            {
                this._relativeProjectileStartPoint = value;
            }
        }

        public PointF2D ProjectileStartPoint
        {
            get
            {
                // When the unit does not face right, the X offset is mirrored. Example: position
                // (100,50) with relative (10,20) gives (110,70) facing right and (90,70)
                // otherwise.
                return this.Orientation == Orientation.Right ? PointF2D.Add(this.Position, this.RelativeProjectileStartPoint) : PointF2D.Add(this.Position, new SizeF2D(-this.RelativeProjectileStartPoint.X, this.RelativeProjectileStartPoint.Y));
            }
        }

        public int SightingTime
        {
            get
            {
                return this._timerSighting.Interval;
            }

            set
            {
                this._timerSighting.Interval = value;
            }
        }

        /// <summary>
        /// The timer object itself is exposed, because this class has no method that starts the
        /// sighting timer.
        /// </summary>
        public XnaTimer TimerSighting
        {
            get
            {
                return this._timerSighting;
            }
        }

        public bool PreferLowerAngle
        {
            get
            {
                return this._preferLowerAngle;
            }
            set
            {
                this._preferLowerAngle = value;
            }
        }

        public abstract float ProjectileSpeed
        {
            get;
        }

        public abstract float ProjectileAccelerationY
        {
            get;
        }

        public abstract float GetMaxAngleDistortion(bool fletching);

        public abstract Projectile2D CreateProjectile(PointF2D position, float shootAngle, Player player, bool fletching);

        public void StartProjectileStartDelay()
        {
            // ResetAndStart restarts the delay from zero, even while it is already running.
            this._timerProjectileStartDelay.ResetAndStart();
        }

        public void StopTimerProjectileStartDelay()
        {
            this._timerProjectileStartDelay.Stop();
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);

            // Timer events are raised inside this call, after the base update for the same tick.
            this._timerSighting.Update(simulationTime);
            this._timerProjectileStartDelay.Update(simulationTime);
        }

        public override void Kill(Player killer)
        {
            base.Kill(killer);
            // Stopping both timers after the base kill keeps a pending sighting or shot from
            // elapsing later.
            this._timerSighting.Stop();
            this._timerProjectileStartDelay.Stop();
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            context.Serialize(nameof(this.ShootAngle), ref this._shootAngle);

            context.Serialize(nameof(this.TimerSighting), ref this._timerSighting);
            // A literal key is used here because no property has this name; the stored names must
            // stay the same for saved data to be read back by name.
            context.Serialize("TimerProjectileStartDelay", ref this._timerProjectileStartDelay);

            context.Serialize(nameof(this.RelativeProjectileStartPoint), ref this._relativeProjectileStartPoint);

            context.Serialize(nameof(this.PreferLowerAngle), ref this._preferLowerAngle);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            this.RegisterEvents();
        }

        protected virtual void OnTimerSightingElapsed()
        {
            // Stopping before raising the event lets a handler restart the timer without the
            // restart being undone.
            this._timerSighting.Stop();

            if (this.SightingTimerElapsed != null)
            {
                this.SightingTimerElapsed(this);
            }
        }

        private void OnTimerProjectileStartDelayElapsed()
        {
            this._timerProjectileStartDelay.Stop();

            if (this.ProjectileStartDelayElapsed != null)
            {
                this.ProjectileStartDelayElapsed(this);
            }
        }

        private void RegisterEvents()
        {
            // These are += subscriptions, so a second call on the same timer instances would raise
            // each event twice per elapse.
            this._timerSighting.Elapsed += this.OnTimerSightingElapsed;
            this._timerProjectileStartDelay.Elapsed += this.OnTimerProjectileStartDelayElapsed;
        }
    }
}

/*
 * Provides the shared base for units: collision rules, default depth and orientation, and three
 * XnaTimers for reloading, hit freeze and short-range hurt delay. Update advances all three with
 * simulation time. Each timer's elapsed handler stops its timer and then raises Reloaded,
 * HitFreezeEnded or HurtDelayElapsed. Subclass constructors set the intervals through ReloadTime,
 * HitFreezeTime and ShortRangeHurtDelayTime. Handlers are hooked in the positional constructor, or
 * in OnGameLoaded for units built by the loading constructor. Serialize writes or reads the
 * timers, the attacked item, the weapon, the behavior, the death-match stage and the pre-block
 * target under fixed keys.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System;
    using Common;
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public abstract class Unit2D : AnimatedImageItem2D, IReloadingItem2D
    {
        /// <summary>
        /// Each timer is exposed both as an interval property and as the timer object, so callers
        /// can start or enable it directly.
        /// </summary>
        private XnaTimer _timerReloadTime = new XnaTimer();
        private XnaTimer _timerHitFreeze = new XnaTimer();
        private XnaTimer _timerShortRangeHurtDelay = new XnaTimer();
        private ImageItem2D _shortRangeAttackedItem;
        private AnimatedImageItem2D _weapon;
        /// <summary>
        /// Stored as an int when serialized.
        /// </summary>
        private UnitBehavior _behavior;
        private int _deathMatchStage;
        private ImageItem2D _targetBeforeBlocked;

        #region [ Loading / Serializing ]

        protected Unit2D() //used for loading
        {
        }

        protected Unit2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            ThisItemCanCollideWith = CollisionCalculation.JustEnemiesAndFriends;
            OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            Orientation = Orientation.Bottom;
            Depth = Depths.UnitsDefault;
            // Every unit gets a DieTime of 4000; it is not read from UnitParameterMap.
            DieTime = 4000;

            // Handlers are hooked here only for newly created units; the loading constructor hooks
            // none and relies on OnGameLoaded.
            RegisterEvents();
        }

        #endregion Loading / Serializing

        #region Events

        public event Action<Unit2D> Reloaded;
        public event Action<IReloadingItem2D> StartReloading;
        public event Action<Unit2D> HitFreezeEnded;
        public event Action<Unit2D> Spawned;
        public event Action<Unit2D, ImageItem2D> PathAssigned;

        public int ReloadTime
        {
            get { return _timerReloadTime.Interval; }
            set { _timerReloadTime.Interval = value; }
        }

        public int HitFreezeTime
        {
            get { return _timerHitFreeze.Interval; }
            set { _timerHitFreeze.Interval = value; }
        }

        public XnaTimer TimerReloadTime { get { return _timerReloadTime; } }
        public XnaTimer TimerHitFreeze { get { return _timerHitFreeze; } }

        public int ShortRangeHurtDelayTime
        {
            get { return _timerShortRangeHurtDelay.Interval; }
            set { _timerShortRangeHurtDelay.Interval = value; }
        }
        public XnaTimer TimerShortRangeHurtDelay { get { return _timerShortRangeHurtDelay; } }

        public ImageItem2D ShortRangeAttackedItem { get { return _shortRangeAttackedItem; } set { _shortRangeAttackedItem = value; } }
        public AnimatedImageItem2D Weapon { get { return _weapon; } set { _weapon = value; } }
        public UnitBehavior Behavior { get { return _behavior; } set { _behavior = value; } }
        public int DeathMatchStage { get { return _deathMatchStage; } set { _deathMatchStage = value; } }
        public ImageItem2D TargetBeforeBlocked { get { return _targetBeforeBlocked; } set { _targetBeforeBlocked = value; } }
        #endregion Events

        #region [ Events ]

        public event Action<Unit2D> HurtDelayElapsed;

        #endregion Events
        /// <summary>
        /// Shifts left by half the width and leaves Y unchanged. With a width of 50, center (100,
        /// 200) gives (75, 200).
        /// </summary>
        public PointF2D CenterToPosition(PointF2D center)
        {
            var size =  new SizeF2D(Dimension.X / 2, 0);

          return PointF2D.Subtract(center, size);
        }

        public void FireOnStartReloading()
        {
            if (StartReloading != null)
            {
                StartReloading(this);
            }
        }

        public void FireOnSpawned()
        {
            if (Spawned != null)
            {
                Spawned(this);
            }
        }

        public void UserPathAssigned(ImageItem2D target)
        {
            if (PathAssigned != null)
            {
                PathAssigned(this, target);
            }
        }

        /// <summary>
        /// After the base kill, disables the hit-freeze and reload timers.
        /// </summary>
        public override void Kill(Player killer)
        {
            base.Kill(killer);
            _timerHitFreeze.Enabled = false;
            _timerReloadTime.Enabled = false;
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            // All three timers use simulationTime, not gameTime.
            _timerReloadTime.Update(simulationTime);
            _timerHitFreeze.Update(simulationTime);

            _timerShortRangeHurtDelay.Update(simulationTime);
        }

        public override float SpeedAbsolute
        {
            get { return base.SpeedAbsolute; }
            set
            {
                base.SpeedAbsolute = value;
                // Sets the animation speed as the ratio of the current speed to this type's base
                // speed in UnitParameterMap. A SwordFighter2D set to 0.01 against its base of 0.02
                // animates at 0.5. The concrete type needs a map entry, or the dictionary lookup
                // throws.
                AnimationSpeedPercentage = SpeedAbsolute / (UnitParameterMap.Map[GetType()].Speed);
            }
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();

            // Units in the sword-fighter and spear animation groups have their reload timer
            // enabled again after loading; other groups keep the loaded state.
            switch (AnimatedImageItem2D.GetAnimationTypeGroup(this.Animation))
            {
                case AnimationGroup.SwordFighter:
                    this.TimerReloadTime.Enabled = true;
                    break;
                case AnimationGroup.Spear:
                    this.TimerReloadTime.Enabled = true;
                    break;
            }
            // Hooks the timer handlers for units created by the loading constructor.
            RegisterEvents();
        }

        #region [ Loading / Serializing ]

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // Behavior goes through an int local because of the ref parameter, and is cast back
            // only when loading.
            var intBehavior = (int)_behavior;
            context.Serialize("TimerReloadTime", ref _timerReloadTime);
            context.Serialize("TimerHitFreeze", ref _timerHitFreeze);
            context.Serialize("TimerShortRangeHurtDelay", ref _timerShortRangeHurtDelay);
            context.Serialize("ShortRangeAttackedItem", ref _shortRangeAttackedItem);
            context.Serialize("Weapon", ref _weapon);
            context.Serialize("Behavior", ref intBehavior);
            context.Serialize("DeathMatchStage", ref _deathMatchStage);
            context.Serialize("TargetBeforeBlocked", ref _targetBeforeBlocked);

            if (context.IsLoading)
            {
                _behavior = (UnitBehavior)intBehavior;
            }
        }

        /// <summary>
        /// Stopping first makes each reload a single event, and a Reloaded handler that restarts
        /// the timer is not undone afterwards. Subclasses may override this handler.
        /// </summary>
        protected virtual void ReloadTimerElapsed()
        {
            _timerReloadTime.Stop();

            if (Reloaded != null)
            {
                Reloaded(this);
            }
        }

        /// <summary>
        /// Follows the same pattern as the reload handler: stop the timer, then raise
        /// HitFreezeEnded.
        /// </summary>
        private void HitFreezeTimerElapsed()
        {
            _timerHitFreeze.Stop();

            if (HitFreezeEnded != null)
            {
                HitFreezeEnded(this);
            }
        }

        private void ShortRangeHurtDelayTimerElapsed()
        {
            _timerShortRangeHurtDelay.Stop();

            if (HurtDelayElapsed != null)
            {
                HurtDelayElapsed(this);
            }
        }

        private void RegisterEvents()
        {
            _timerReloadTime.Elapsed += ReloadTimerElapsed;
            _timerHitFreeze.Elapsed += HitFreezeTimerElapsed;
            _timerShortRangeHurtDelay.Elapsed += ShortRangeHurtDelayTimerElapsed;
        }

        #endregion Loading / Serializing

    }
}

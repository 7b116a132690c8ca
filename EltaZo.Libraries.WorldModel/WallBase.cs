/*
 * Base for destructible walls whose strength grows with a level. Changing Level rescales maximum
 * and current hit points and selects the image index. A destroy timer is started from outside with
 * a chosen interval, advanced in Update, and raises DestroyStepElapsed each time it elapses.
 * Level, the timer, DestroyedSize and the move flag are persisted, and the timer handler is
 * attached again after loading.
 */
using System;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public abstract class WallBase : Building2D
    {
        private bool _moveAttachedItemsOnDestroy;
        private float _destroyedSize;
        private int _level;
        private XnaTimer _destroyTimer = new XnaTimer();

        protected WallBase()
        { }

        protected WallBase(
            PointF2D position,
            int layer,
            bool moveAttachedItemsOnDestroy,
            Player player,
            int level)
            : base(position, layer, player)
        {
            MoveAttachedItemsOnDestroy = moveAttachedItemsOnDestroy;
            // A wall takes 2000 to die and does nothing when its parent begins dying; when its
            // parent is removed, it is attached to the parent's own parent.
            DieTime = 2000;
            ParentBeginKillAction = ParentBeginKillAction.DoNothing;
            ParentRemoveAction = ParentRemoveAction.AttachToParentsParent;
            // This goes through the Level setter. _level starts at 0, so level 0 changes nothing,
            // while any other level rescales hit points from the level-0 maximum.
            Level = level;
            RegisterEvents();
        }

        public bool MoveAttachedItemsOnDestroy
        {
            get { return _moveAttachedItemsOnDestroy; }
            set { _moveAttachedItemsOnDestroy = value; }
        }

        public event Action<WallBase> DestroyStepElapsed;

        public float DestroyedSize
        {
            get { return _destroyedSize; }
            set { _destroyedSize = value; }
        }

        public int Level
        {
            get { return _level; }
            set
            {
                if (_level == value)
                    return;
                // Hit points are rescaled before _level is overwritten, because the scaling needs
                // the previous level.
                UpdateHitPointsByLevelChange(_level, value);
                _level = value;
                // The level doubles as the image index, so each level selects its own image.
                ImageIndex = _level;
            }
        }

        /// <summary>
        /// Sets the interval first, then restarts the timer.
        /// </summary>
        public void StartDestroyTimer(int interval)
        {
            _destroyTimer.Interval = interval;
            _destroyTimer.ResetAndStart();
        }

        public void StopDestroyTimer()
        {
            _destroyTimer.Stop();
        }

        /// <summary>
        /// Each level adds 80% of the base value: with a base of 100, level 0 gives 100, level 1
        /// gives 180 and level 2 gives 260.
        /// </summary>
        protected float GetInitialHitPoints(int level)
        {
            float factor = 1 + (level * 0.8f);
            return UnitParameterMap.Map[GetType()].HitPoints * factor;
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            _destroyTimer.Update(simulationTime);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize("DestroyTimer", ref _destroyTimer);
            context.Serialize("MoveAttachedItemsOnDestroy", ref _moveAttachedItemsOnDestroy);
            context.Serialize("DestroyedSize", ref _destroyedSize);
            context.Serialize("Level", ref _level);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            RegisterEvents();
        }

        private void DestroyTimerElapsed()
        {
            if (DestroyStepElapsed != null)
                DestroyStepElapsed(this);
        }

        private void RegisterEvents()
        {
            _destroyTimer.Elapsed += DestroyTimerElapsed;
        }

        private void UpdateHitPointsByLevelChange(int previousLevel, int newLevel)
        {
            // Keeps the same fraction of health across a level change. A level-0 wall at 50 of
            // 100, raised to level 1, gets a maximum of 180 and 180 × 0.5 = 90 hit points.
            float newMaxHitPoints = GetInitialHitPoints(newLevel);
            InitialHitPoints = newMaxHitPoints;

            float previousMaxHitPoints = GetInitialHitPoints(previousLevel);
            float percentOfRemainingHitPoints = 1 / previousMaxHitPoints * HitPoints;
            HitPoints = newMaxHitPoints * percentOfRemainingHitPoints;
        }        
    }
}

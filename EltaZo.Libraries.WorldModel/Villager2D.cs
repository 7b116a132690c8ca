/*
 * Models a villager unit that farms: four timers (sow, gathering water, spill, sleep) are advanced
 * in Update, and each raises its own event when its interval runs out so outside code can react.
 * The spill timer also marks the wheat attached to the villager's parent item as irrigated and
 * clears the water-carrying flag. Timer state and carrying flags are persisted. The timer
 * intervals and Elapsed handlers are wired by RegisterEvents, both at construction and after a
 * game is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Villager2D : ShortRangeUnit2D
    {
        /// <summary>
        /// Durations for the four timers, applied as their intervals in RegisterEvents, in the same
        /// units as the simulationTime passed to Update. SleepTime also serves as the hit freeze
        /// time.
        /// </summary>
        public const int SowTime = 5000;
        public const int GatheringWatherTime = 2000;
        public const int SpillTime = 2400;
        public const int SleepTime = 1000;
        private static  readonly SizeF2D OriginalDimension = new SizeF2D(28, 50);

        private bool _carryingGoods;
        private bool _carryingWather;
        private XnaTimer _timerSleep = new XnaTimer();
        private XnaTimer _timerSow = new XnaTimer();
        private XnaTimer _timerGatheringWather = new XnaTimer();
        private XnaTimer _timerSpill = new XnaTimer();

        /// <summary>
        /// Reset to 0 by the Position setter whenever the villager actually moves; nothing else in
        /// this class sets it.
        /// </summary>
        public int StackLength { get; set; }

        public bool CarryingGoods
        {
            get { return _carryingGoods; }
            set { _carryingGoods = value; }
        }

        public bool CarryingWather
        {
            get { return _carryingWather; }
            set { _carryingWather = value; }
        }

        public XnaTimer TimerSow
        {
            get { return _timerSow; }
        }

        public XnaTimer TimerSpill
        {
            get { return _timerSpill; }
        }

        public XnaTimer TimerGatheringWather
        {
            get { return _timerGatheringWather; }
        }

        public XnaTimer TimerSleep
        {
            get { return _timerSleep; }
        }

        /// <summary>
        /// Leaves the timers without intervals or handlers; they get both only when OnGameLoaded
        /// calls RegisterEvents.
        /// </summary>
        public Villager2D()
        { }

        public Villager2D(
            PointF2D position,
            int layer,
            Player player)
            : base(position, layer, player)
        {
            // Price, speed, hit points and damage all come from the UnitParameterMap entry for the
            // runtime type.
            Price = UnitParameterMap.Map[GetType()].Price;
            SpeedAbsolute = UnitParameterMap.Map[GetType()].Speed;
            Dimension = OriginalDimension;
            InitHitPoints(UnitParameterMap.Map[GetType()].HitPoints);
            HitFreezeTime = SleepTime;
            this.ShortRangeHurtDelayTime = 300;
            InitHittableLines(new List<Line2D>() { new Line2D(0, 10, 2, 42), new Line2D(-6, 30, 8, 30) });
            Damage = UnitParameterMap.Map[GetType()].Damage;
            // Runs after HitFreezeTime and the other values are set; OnGameLoaded calls it again,
            // so these are the two places the timers are wired.
            RegisterEvents();
        }

        public event Action<Villager2D> GatheringWaterElapsed;
        public event Action<Villager2D> SowElapsed;
        public event Action<Villager2D> SleepElapsed;
        public event Action<Villager2D> OutWaterElapsed;

        public override void Kill(Player killer)
        {
            base.Kill(killer);
            _timerSow.Stop();
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            // Each timer gets the same simulation step, after the base unit has updated.
            _timerSow.Update(simulationTime);
            _timerGatheringWather.Update(simulationTime);
            _timerSpill.Update(simulationTime);
            _timerSleep.Update(simulationTime);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // Elapsed handlers are delegates on this object and are attached again in OnGameLoaded
            // rather than read back here.
            context.Serialize("TimerSleep", ref _timerSleep);
            context.Serialize("TimerSow", ref _timerSow);
            context.Serialize("TimerGatheringWather", ref _timerGatheringWather);
            context.Serialize("TimerSpill", ref _timerSpill);
            context.Serialize("CarryingGoods", ref _carryingGoods);
            context.Serialize("CarryingWather", ref _carryingWather);
        }

        public override PointF2D Position
        {
            get
            {
                return base.Position;
            }
            protected set
            {
                // Assigning the current position changes nothing, so StackLength survives; any
                // real move sets it back to 0.
                if (base.Position == value)
                    return;
                base.Position = value;
                StackLength = 0;
            }
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            RegisterEvents();
        }

        private void SowTimerTick()
        {
            _timerSow.Stop();
            if (SowElapsed != null)
                SowElapsed(this);
        }

        private void GatheringWatherTimerElapsed()
        {
            _timerGatheringWather.Stop();
            if (GatheringWaterElapsed != null)
                GatheringWaterElapsed(this);
        }

        /// <summary>
        /// Stops the timer, marks the first Wheat2D attached to the parent item as irrigated if
        /// there is one, and drops the water. Only then does it raise OutWaterElapsed, so handlers
        /// already see CarryingWather as false.
        /// </summary>
        private void SpillTimerElapsed()
        {
            _timerSpill.Stop();
            Wheat2D wheat = ParentItem.AttachedItems.OfType<Wheat2D>().FirstOrDefault();
            if (wheat != null)
            {
                wheat.Irrigated = true;
            }
            CarryingWather = false;
            if (OutWaterElapsed != null)
                OutWaterElapsed(this);
        }

        private void TimerSleepElapsed()
        {
            if (SleepElapsed != null)
                SleepElapsed(this);
        }

        /// <summary>
        /// Sets each timer's interval from its constant and subscribes its handler, one pair per
        /// timer.
        /// </summary>
        private void RegisterEvents()
        {
            _timerSow.Interval = SowTime;
            _timerSow.Elapsed += SowTimerTick;

            _timerGatheringWather.Interval = GatheringWatherTime;
            _timerGatheringWather.Elapsed += GatheringWatherTimerElapsed;

            _timerSpill.Interval = SpillTime;
            _timerSpill.Elapsed += SpillTimerElapsed;

            _timerSleep.Interval = SleepTime;
            _timerSleep.Elapsed += TimerSleepElapsed;
        }
    }
}

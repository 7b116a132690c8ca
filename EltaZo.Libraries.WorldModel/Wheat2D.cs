/*
 * A wheat item with growth speed, a grown flag and a destroy timer. Grown fires when IsGrown first
 * turns true. Kill records DestroyEndY and starts the destroy timer, which is advanced in Update
 * and raises Destroyed each time it elapses. State is persisted, and the timer interval and
 * handler are set up again after loading.
 */
using System;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public sealed class Wheat2D : AnimatedImageItem2D
    {
        /// <summary>
        /// Base growth speed, applied as SpeedAbsolute; Irrigated scales it through
        /// SpeedComponents.
        /// </summary>
        public const float OriginalSpeed = 0.0006f;
        public const int DestroyStep = 2;
        private bool _irrigated;
        private bool _isGrown;
        private float _destroyEndY;
        private XnaTimer _destroyTimer = new XnaTimer();

        public event Action<Wheat2D> Grown;
        public event Action<Wheat2D> Destroyed;

        public Wheat2D()
        { }

        public Wheat2D(PointF2D position, Player player, int layer)
            : base(position, layer, player)
        {
            Dimension = new SizeF2D(30, 30);
            InitHitPoints(40);
            DieTime = 200;
            SpeedAbsolute = OriginalSpeed;
            ThisItemCanCollideWith = CollisionCalculation.None;
            OtherItemsCanCollide = CollisionCalculation.None;
            Depth = Depths.Wheat;

            RegisterEvents();
        }

        public XnaTimer DestroyTimer
        {
            get { return _destroyTimer; }
        }

        public float DestroyEndY
        {
            get { return _destroyEndY; }
            private set { _destroyEndY = value; }
        }

        public bool IsGrown
        {
            get { return _isGrown; }
            set
            {
                // Grown is raised only on a change from false to true; setting true again, or
                // setting false, raises nothing.
                if (_isGrown == value)
                    return;
                _isGrown = value;
                if (_isGrown && Grown != null)
                    Grown(this);
            }
        }

        /// <summary>
        /// Assigning the current value returns early, so repeated irrigation does not compound: two
        /// true assignments in a row still give 5x, not 25x.
        /// </summary>
        public bool Irrigated
        {
            get { return _irrigated; }
            set
            {
                // Irrigation makes the wheat grow 5 times faster, and its end slows it down again.
                if (_irrigated == value)
                    return;
                _irrigated = value;
                SpeedComponents = _irrigated ? SpeedComponents * 5 : SpeedComponents / 5;
            }
        }

        public override void Kill(Player killer)
        {
            base.Kill(killer);
            // One height above the current Y: with Y 100 and height 30, DestroyEndY is 70.
            DestroyEndY = Position.Y - Dimension.Y;
            _destroyTimer.ResetAndStart();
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
            context.Serialize("Irrigated", ref _irrigated);
            context.Serialize("IsGrown", ref _isGrown);
            context.Serialize("DestroyEndY", ref _destroyEndY);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            // Sets the timer interval again and reattaches its handler, using the restored DieTime
            // and Dimension.
            RegisterEvents();
        }

        private void DestroyTimerElapsed()
        {
            if (Destroyed != null)
                Destroyed(this);
        }

        private void RegisterEvents()
        {
            // Splits DieTime into steps of DestroyStep units of height: 30 / 2 = 15 steps, and 200
            // / 15 ≈ 13.3, truncated to 13. DieTime and Dimension must already be set, so the
            // constructor calls this last.
            _destroyTimer.Interval = (int)(DieTime / (Dimension.Y / DestroyStep));
            _destroyTimer.Elapsed += DestroyTimerElapsed;
        }
    }
}

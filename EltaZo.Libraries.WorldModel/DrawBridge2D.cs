/*
 * DrawBridge2D is a bridge that swings between closed, at angle 0, and open, at ±π/2. Two 30 ms
 * XnaTimers drive the swing, and they advance only with the simulation time passed to Update. Open
 * and Close set the four state flags, raise Opening or Closing, stop the other timer and restart
 * their own. Each tick steps CurrentAngle, kills projectiles anywhere in the attachment tree and
 * rotates about the centre of the original bounds. When the end angle is reached, the tick sets
 * the final flags and raises Opened or Closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class DrawBridge2D : WallBase, ILockable, ISerializable
    {
        public event Action<ILockable> Opened;
        public event Action<ILockable> Closed;
        public event Action<ILockable> Closing;
        public event Action<ILockable> Opening;

        /// <summary>
        /// BlockedUnits returns this same list instance, so callers change it in place; the list is
        /// also saved with the game.
        /// </summary>
        private List<Unit2D> _blockedUnits = new List<Unit2D>();

        private static readonly SizeF2D DIMENSION = new SizeF2D(30, 30);

        private bool _isOpen;
        private bool _isOpening;
        private bool _isClosed;
        private bool _isClosing;

        /// <summary>
        /// Holds the gate height given to Open.
        /// </summary>
        protected float TotalBuildingSize;

        protected XnaTimer OpenTimer = new XnaTimer();
        protected XnaTimer CloseTimer = new XnaTimer();

        public DrawBridge2D() { }

        public DrawBridge2D(PointF2D position, Player player, int layer, int level) : base(position, layer, true, player, level)
        {
            Price = UnitParameterMap.Map[this.GetType()].Price;
            InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            IsWalkOnBlock = true;
            AlwaysFlat = true;
            ThisItemCanCollideWith = CollisionCalculation.None;
            OtherItemsCanCollide = CollisionCalculation.All;
            ParentBeginKillAction = ParentBeginKillAction.BeginKill;
            Dimension = DIMENSION;
            Depth = Depths.DrawBridge;
            // A new bridge starts closed.
            IsClosed = true;
            // Wires the timer handlers and sets both intervals.
            CreateTimers();
        }

        public bool IsOpen
        {
            get
            {
                return _isOpen;
            }
            set
            {
                _isOpen = value;
            }
        }

        public bool IsOpening
        {
            get
            {
                return _isOpening;
            }
            set
            {
                _isOpening = value;
            }
        }

        public bool IsClosed {
            get
            {
                return _isClosed;
            }
            set
            {
                _isClosed = value; 
            }
        }

        public bool IsClosing
        {
            get
            {
                return _isClosing;
            }
            set
            {
                _isClosing = value;
            }
        }

        public void Open(float totalGateHeight)
        {
            // Calls made while the bridge is already open or opening are ignored. A bridge with no
            // parent item never opens.
            if(IsOpen || IsOpening) { return; }
            if(ParentItem == null) { return; }
            TotalBuildingSize = totalGateHeight;
            IsOpening = true;
            IsClosed = false;
            IsClosing = false;
            if (Opening != null) Opening(this);
            CloseTimer.Stop();
            OpenTimer.ResetAndStart();
            // Takes the first step at once instead of waiting one 30 ms interval.
            OpenTimerElapsed();
        }

        public void Close()
        {
            // Unlike Open, Close needs no parent item, and its first step comes only after the
            // first interval.
            if(IsClosed || IsClosing) { return; }
            IsOpen = false;
            IsOpening = false;
            IsClosing = true;
            if (Closing != null) Closing(this);
            OpenTimer.Stop();
            CloseTimer.ResetAndStart();
        }

        public List<Unit2D> BlockedUnits
        {
            get
            {
                return _blockedUnits;
            }
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            // The timers advance only by this simulation time, so the bridge does not move unless
            // Update is called.
            OpenTimer.Update(simulationTime);
            CloseTimer.Update(simulationTime);
        }

        protected void OpenTimerElapsed()
        {
            // A bridge facing left swings the other way. At 0.03 rad per 30 ms step, π/2 takes
            // about 53 steps, roughly 1.6 s.
            var orientationFactor = Orientation == Orientation.Left ? -1 : 1;
            CurrentAngle += orientationFactor * 0.03f;
            var targetAngle = orientationFactor * (float)(Math.PI/2);
            // The angle can overshoot by up to one step, so it is clamped to exactly ±π/2 before
            // the timer stops.
            if (Orientation == Orientation.Left && CurrentAngle < targetAngle || 
                Orientation != Orientation.Left && CurrentAngle > targetAngle)
            {
                CurrentAngle = targetAngle;
                OpenTimer.Stop();
                IsOpen = true;
                IsOpening = false;
                IsClosed = false;
                if (Opened != null) Opened(this);
            }
            // Runs on every step, including the final one, so nothing stays stuck in a moving
            // bridge.
            RemoveArrows();
            Rotate();
        }

        public override void Kill(Player killer)
        {
            base.Kill(killer);
            // The kill reaches every directly attached ImageItem2D after the bridge's own kill.
            foreach (var attachedItem in AttachedItems.OfType<ImageItem2D>())
            {
                attachedItem.Kill(killer);
            }
        }

        /// <summary>
        /// Serialize or deserialize object by using the context object
        /// </summary>
        /// <param name="context">Defines direction of serialization</param>
        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);

            // Saves the flags, the blocked units and both timers under fixed keys; loading depends
            // on these names.
            context.Serialize("IsOpen", ref _isOpen);
            context.Serialize("IsOpening", ref _isOpening);
            context.Serialize("IsClosed", ref _isClosed);
            context.Serialize("IsClosing", ref _isClosing);
            context.Serialize("BlockedUnits", ref _blockedUnits);
            context.Serialize("OpenTimer", ref OpenTimer);
            context.Serialize("CloseTimer", ref CloseTimer);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            // Timer handlers are wired again after loading so the restored timers call this
            // bridge's step methods.
            CreateTimers();
        }

        protected void CloseTimerElapsed()
        {
            // Closing turns the other way in 0.05 rad steps, so π/2 takes about 32 steps, roughly
            // 0.94 s.
            var orientationFactor = Orientation == Orientation.Left ? 1 : -1;
            CurrentAngle += orientationFactor * 0.05f;
            var angle = 0;
            // Once the angle passes 0, the bridge snaps to angle 0 and its original position and
            // then returns, so that last tick neither removes arrows nor rotates.
            if (Orientation == Orientation.Left && CurrentAngle > angle ||
                Orientation != Orientation.Left && CurrentAngle < angle)
            {
                SetRotationAngle(angle, OriginalBounds.Center, true);
                SetPosition(OriginalPosition, true, false);
                CloseTimer.Stop();
                IsOpen = false;
                IsOpening = false;
                IsClosed = true;
                IsClosing = false;
                if (Closed != null) Closed(this);
                return;
            }
            RemoveArrows();
            Rotate();
        }

        private void Rotate()
        {
            // No rotation is applied while the bridge is being killed.
            if(IsKilling) { return; }
            SetRotationAngle(CurrentAngle, OriginalBounds.Center, true);
        }

        private void CreateTimers()
        {
            // Removing and then adding the handler keeps it attached only once, even when both the
            // constructor and OnGameLoaded run on the same instance.
            OpenTimer.Elapsed -= OpenTimerElapsed;
            OpenTimer.Elapsed += OpenTimerElapsed;
            OpenTimer.Interval = 30;
            CloseTimer.Elapsed -= CloseTimerElapsed;
            CloseTimer.Elapsed += CloseTimerElapsed;
            CloseTimer.Interval = 30;
        }

        private void RemoveArrows()
        {
            // Collects the whole attachment tree, so projectiles stuck in items that sit on the
            // bridge are removed as well.
            var attachedItems = new List<WorldItem2D>();
            GetAllAttachedItemsRecursive(this, attachedItems);

            var arrows = attachedItems.OfType<Projectile2D>();
            foreach (var arrow in arrows)
            {
                // The projectile is killed with a null killer, so no player is credited.
                arrow.Kill(null);
            }
        }

        private static void GetAllAttachedItemsRecursive(WorldItem2D baseItem, List<WorldItem2D> attachedItems)
        {
            // Walks depth first and relies on attachments forming a tree; a cycle would recurse
            // without end.
            attachedItems.AddRange(baseItem.AttachedItems);
            foreach (var childItem in baseItem.AttachedItems)
            {
                GetAllAttachedItemsRecursive(childItem, attachedItems);
            }
        }
    }
}

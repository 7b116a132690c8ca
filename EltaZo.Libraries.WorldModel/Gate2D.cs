/*
 * Models a gate segment that slides along Y on its parent. Open moves it toward larger Y in 2-unit
 * steps until it has travelled the given height past its closed spot. Close moves it back in
 * 4-unit steps and snaps it exactly onto that spot. Two timers with interval 30 drive both
 * motions, and they advance only when Update passes in simulation time. Each step recomputes the
 * closed spot from the parent chain, so a gate stacked under other gates rests below their
 * combined height, and collision is turned off on Open and back on on Close.
 */
using System;
using System.Collections.Generic;
using EltaZo.Libraries.Common;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
    public class Gate2D : WallBase, ILockable
    {
        #region Fields

        /// <summary>
        /// Size each gate gets in its constructor; GetClosedPosition stacks ancestor gates by their
        /// Dimension.Y, so each gate built here adds 30 to the offset.
        /// </summary>
        private static readonly SizeF2D DIMENSION = new SizeF2D(30, 30);
        /// <summary>
        /// Distance travelled from the closed spot when opening, taken from Open's argument and
        /// saved; the opening step finishes at closed Y plus this value.
        /// </summary>
        protected float TotalBuildingSize;
        /// <summary>
        /// Phase flags: Open and Close set the moving pair (IsOpening, IsClosing), and the elapsed
        /// handlers set the resting pair (IsOpen, IsClosed) when a slide finishes.
        /// </summary>
        private bool _isClosed;
        private bool _isClosing;
        private bool _isOpen;
        private bool _isOpening;
        /// <summary>
        /// Both timers advance only through Update; their Elapsed handlers and interval of 30 come
        /// from CreateTimers, not from these initializers.
        /// </summary>
        protected XnaTimer OpenTimer = new XnaTimer();
        protected XnaTimer CloseTimer = new XnaTimer();
        private readonly List<Unit2D> _blockedUnits = new List<Unit2D>();

        #endregion

        #region Constructor

        public Gate2D()
        { }

        public Gate2D(PointF2D position, Player player, int layer, int level)
            : base(position, layer, true, player, level)
        {
            InitHitPoints(GetInitialHitPoints(level));
            Depth = Depths.Gate;
            Price = UnitParameterMap.Map[GetType()].Price;
            // A new gate starts closed, so its first Close is ignored and its first Open proceeds.
            IsClosed = true;
            Dimension = DIMENSION;
            // Enemies and friends collide with a closed gate; Open drops this to None and Close
            // restores it.
            OtherItemsCanCollide = CollisionCalculation.JustEnemiesAndFriends;

            // Hooks the step handlers for a newly built gate; the parameterless constructor leaves
            // that to OnGameLoaded.
            CreateTimers();
        }

        #endregion

        #region Properties

        public bool IsOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        public bool IsOpening
        {
            get { return _isOpening; }
            set { _isOpening = value; }
        }

        public bool IsClosed
        {
            get { return _isClosed; }
            set { _isClosed = value; }
        }

        public bool IsClosing
        {
            get { return _isClosing; }
            set { _isClosing = value; }
        }

        public List<Unit2D> BlockedUnits
        {
            get { return _blockedUnits; }
        }

        #endregion

        #region Events

        public event Action<ILockable> Opened;

        public event Action<ILockable> Closed;

        public event Action<ILockable> Closing;

        public event Action<ILockable> Opening;

        #endregion

        #region Methods

        /// <summary>
        /// Climbs past every ancestor that is itself a gate, summing their heights, then offsets
        /// the first non-gate ancestor's anchor by that sum. Example: two 30-high parent gates
        /// above a building whose top center is (100, 50) give (100, 110). Returns Empty with no
        /// parent or when that ancestor isn't an ImageItem2D, and the step handlers then don't
        /// move.
        /// </summary>
        public PointF2D GetClosedPosition()
        {
            float totalBuildingSize = 0;
            if (ParentItem == null)
                return PointF2D.Empty;
            WorldItem2D parent = ParentItem;
            while (parent is Gate2D)
            {
                totalBuildingSize += ((Gate2D)parent).Dimension.Y;
                parent = parent.ParentItem;
            }
            var parentBuilding = parent as ImageItem2D;
            if (parentBuilding == null)
                return PointF2D.Empty;
            PointF2D parentSite = parentBuilding.Bounds.TopCenter;
            var parentGround = parent as Ground2D;
            // A sloped ground tile anchors at its Position instead of its top center; a flat one
            // (Orientation None) keeps the bounds anchor.
            if (parentGround != null && parentGround.Orientation != Orientation.None)
                parentSite = parentGround.Position;

            var additionalSize = new SizeF2D(0, totalBuildingSize);
            return PointF2D.Add(parentSite, additionalSize);
        }

        /// <summary>
        /// Ignored while already open or opening, and without a parent, since the target is
        /// measured from the parent chain.
        /// </summary>
        public void Open(float totalGateHeight)
        {
            // Runs before the guards, so even an ignored call leaves the gate non-colliding.
            OtherItemsCanCollide = CollisionCalculation.None;
            if (IsOpen || IsOpening)
                return;
            if (ParentItem == null)
                return;
            TotalBuildingSize = totalGateHeight;
            IsOpening = true;
            IsClosed = false;
            IsClosing = false;
            if (Opening != null)
                Opening(this);
            // Stopping the close timer lets Open interrupt a closing slide, which then heads the
            // other way from wherever the gate stands.
            CloseTimer.Stop();
            OpenTimer.ResetAndStart();
            // Takes the first 2-unit step at once instead of waiting one timer interval.
            OpenTimerElapsed();
        }

        /// <summary>
        /// Ignored when already closed or closing; unlike Open it needs no parent, but
        /// CloseTimerElapsed won't move the gate while GetClosedPosition returns Empty.
        /// </summary>
        public void Close()
        {
            // Collision is restored before the guard, so repeated calls still leave it on.
            OtherItemsCanCollide = CollisionCalculation.JustEnemiesAndFriends;
            if (IsClosed || IsClosing)
                return;
            IsOpen = false;
            IsOpening = false;
            IsClosing = true;
            if (Closing != null)
                Closing(this);
            OpenTimer.Stop();
            // No immediate step here: the first 4-unit move waits for the timer's first elapse.
            CloseTimer.ResetAndStart();
        }

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            // Timers run on simulation time, so the gate's speed follows that clock and not
            // gameTime.
            OpenTimer.Update(simulationTime);
            CloseTimer.Update(simulationTime);
        }

        /// <summary>
        /// The flags, the timers and the gate height are saved, so a moving gate goes on moving;
        /// OnGameLoaded rewires the timer handlers that a load leaves unhooked.
        /// </summary>
        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize("IsOpen", ref _isOpen);
            context.Serialize("IsOpening", ref _isOpening);
            context.Serialize("IsClosed", ref _isClosed);
            context.Serialize("IsClosing", ref _isClosing);
            context.Serialize("OpenTimer", ref OpenTimer);
            context.Serialize("CloseTimer", ref CloseTimer);
            context.Serialize("TotalBuildingSize", ref TotalBuildingSize);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            // Hooks the step handlers onto whatever timer objects the load placed in OpenTimer and
            // CloseTimer.
            CreateTimers();
        }

        /// <summary>
        /// Moves the gate alone (moveAttachedItems is false) and then carries only attached
        /// projectiles and line items by hand, so other attachments stay put. Example: closed Y 110
        /// and height 30 finish at Y 140 after 15 steps.
        /// </summary>
        private void OpenTimerElapsed()
        {
            PointF2D closedPosition = GetClosedPosition();
            // Without an anchor the step is skipped but the timer keeps running, so it is tried
            // again on the next elapse.
            if (closedPosition == PointF2D.Empty)
                return;
            var movingVector = new SizeF2D(0, 2);

            MovePosition(movingVector, false, false, false);
            foreach (WorldItem2D child in AttachedItems)
            {
                if (child is Projectile2D || child is LineItem2D)
                    child.MovePosition(movingVector, false, false, false);
            }

            var openedPosition = PointF2D.Add(closedPosition, new SizeF2D(0, TotalBuildingSize));
            // The position isn't snapped here, so when the height isn't a multiple of 2 the gate
            // stops less than 2 units past the target.
            if (Position.Y >= openedPosition.Y)
            {
                OpenTimer.Stop();
                IsOpen = true;
                IsOpening = false;
                if (Opened != null)
                    Opened(this);
            }

        }

        /// <summary>
        /// Closing step of 4 units toward smaller Y, twice the opening speed, carrying projectiles
        /// and line items the same way.
        /// </summary>
        private void CloseTimerElapsed()
        {
            PointF2D closedPosition = GetClosedPosition();
            if (closedPosition == PointF2D.Empty)
                return;
            var movingVector = new SizeF2D(0, -4);

            MovePosition(movingVector, false, false, false);
            foreach (WorldItem2D child in AttachedItems)
            {
                if (child is Projectile2D || child is LineItem2D)
                    child.MovePosition(movingVector, false, false, false);
            }

            // Reaching or passing the closed Y ends the slide; the flags change before the
            // correction move and before Closed is raised.
            if (Position.Y <= closedPosition.Y)
            {
                CloseTimer.Stop();
                IsClosed = true;
                IsClosing = false;
                if (Position.Y < closedPosition.Y)
                {
                    // Moves back by the overshoot: at Y 108 against a closed Y of 110, the gate
                    // and its carried children move by +2.
                    movingVector = new SizeF2D(0, closedPosition.Y - Position.Y);
                    MovePosition(movingVector, false, false, false);
                    foreach (WorldItem2D child in AttachedItems)
                    {
                        if (child is Projectile2D || child is LineItem2D)
                            child.MovePosition(movingVector, false, false, false);
                    }
                }
                if (Closed != null)
                    Closed(this);
            }

        }

        /// <summary>
        /// Each call adds another subscription to the timers present, so it must run once per pair
        /// of timer objects: from the constructor for new gates and from OnGameLoaded for loaded
        /// ones.
        /// </summary>
        private void CreateTimers()
        {
            OpenTimer.Elapsed += OpenTimerElapsed;
            OpenTimer.Interval = 30;
            CloseTimer.Elapsed += CloseTimerElapsed;
            CloseTimer.Interval = 30;
        }

        #endregion
    }
}

/*
 * Base for world items that have a size, hit points, an owner and collision modes. Bounds,
 * hittable lines and the attack path are held in absolute coordinates: InitHittableLines shifts
 * relative lines by Position once. After that, MovePosition shifts bounds, lines and path, plus
 * way points and the attachment subtree when asked, by each move. Dimension and OriginPercentage
 * rebuild Bounds, and the Orientation setter mirrors lines and the attack point. Changes to hit
 * points, collision modes and orientation raise events only on a real change. A die timer advanced
 * in Update raises Killed, and OnGameLoaded rehooks it after Serialize.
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
    public class ImageItem2D : WorldItem2D
    {
        #region Felder

        private SizeF2D _dimension;
        private float _hitPoints;
        private float _angleRad;
        private CollisionCalculation _thisItemCanCollideWith;
        private CollisionCalculation _otherItemsCanCollide;
        private XnaTimer _dieTimer = new XnaTimer();
        private bool _destroyable;
        private Player _player;
        private float _initialHitPoints;
        private List<Line2D> _hittableLines;
        private SizeF2D _relativeAttackPoint;
        private Line2D _attackPath = Line2D.Empty;
        private float _damage;
        /// <summary>
        /// Side the hittable lines currently face; it starts as Left, so lines given to
        /// InitHittableLines count as left-facing, and the Orientation setter toggles it each time
        /// it mirrors them.
        /// </summary>
        private Orientation _hittableLinesOrientation = Orientation.Left;
        /// <summary>
        /// Stays Empty until Dimension or OriginPercentage is set; MovePosition only shifts bounds
        /// that are not Empty.
        /// </summary>
        private Box2D _bounds = Box2D.Empty;
        private LineItem2D _hitPointBarLine;
        private LineItem2D _hitPointBarBorder;
        private int _price;
        private bool _isWalkOnBlock;
        private bool _inheritOrientation;
        private string _imageName;
        private int _additionalPathCost;
        private int _imageIndex;
        /// <summary>
        /// Attack point from just before the latest MovePosition, the start of the rebuilt
        /// AttackPath; saved with the item.
        /// </summary>
        private PointF2D _lastAttackPoint;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Leaves all state at its defaults and only hooks the die timer handler.
        /// </summary>
        public ImageItem2D()
        {
            RegisterEvents();
        }

        public ImageItem2D(PointF2D position, int layer, Player player, string imageName)
            : this(position, layer, player)
        {
            ImageName = imageName;
        }

        public ImageItem2D(PointF2D position, int layer, Player player)
            : base(layer)
        {
            RelativeAttackPoint = SizeF2D.Empty;
            Destroyable = true;
            Player = player;
            Color = WorldColor.None;
            // Dimension is still unset at this point; subclasses assign it afterwards, and that is
            // when UpdateBounds builds Bounds around this Position.
            Position = position;
            RegisterEvents();
        }
        #endregion

        #region Properties

        public bool Destroyable
        {
            get { return _destroyable; }
            set { _destroyable = value; }
        }

        /// <summary>
        /// Reads and writes the die timer's interval; when that timer elapses, DieTimerElapsed
        /// disables it and raises Killed.
        /// </summary>
        public int DieTime
        {
            get { return _dieTimer.Interval; }
            set { _dieTimer.Interval = value; }
        }

        public XnaTimer DieTimer
        {
            get { return _dieTimer; }
        }

        public Player Player
        {
            get { return _player; }
            set { _player = value; }
        }

        public float HitPoints
        {
            get { return _hitPoints; }
            set
            {
                // Writes that Compare.IsEqual judges equal to the current value are dropped, so
                // HitPointsChanged fires only on a change.
                if (Compare.IsEqual(_hitPoints, value))
                    return;
                _hitPoints = value;
                if (HitPointsChanged != null)
                    HitPointsChanged(this);
            }
        }

        public event Action<ImageItem2D> HitPointsChanged;

        public float InitialHitPoints
        {
            get { return _initialHitPoints; }
            set { _initialHitPoints = value; }
        }

        public List<Line2D> HittableLines
        {
            get { return _hittableLines; }
            set { _hittableLines = value; }
        }

        public virtual CollisionCalculation OtherItemsCanCollide
        {
            get { return _otherItemsCanCollide; }
            set
            {
                if (_otherItemsCanCollide == value)
                    return;
                // The event passes the previous mode along with the item; assigning the current
                // mode again raises nothing. ThisItemCanCollideWith follows the same pattern.
                CollisionCalculation oldValue = _otherItemsCanCollide;
                _otherItemsCanCollide = value;
                if (OtherItemsCanCollideChanged != null)
                    OtherItemsCanCollideChanged(this, oldValue);
            }
        }

        public event Action<ImageItem2D, CollisionCalculation> OtherItemsCanCollideChanged;

        public virtual CollisionCalculation ThisItemCanCollideWith
        {
            get { return _thisItemCanCollideWith; }
            set
            {
                if (_thisItemCanCollideWith == value)
                    return;
                CollisionCalculation oldValue = _thisItemCanCollideWith;
                _thisItemCanCollideWith = value;
                if (ThisItemCanCollideWithChanged != null)
                    ThisItemCanCollideWithChanged(this, oldValue);
            }
        }

        public event Action<ImageItem2D, CollisionCalculation> ThisItemCanCollideWithChanged;

        public PointF2D AttackPoint
        {
            get
            {
                // An Empty offset means the item has no attack point. Otherwise the result is
                // Position plus the offset, so Position (100, 50) with offset (20, -10) gives
                // (120, 40).
                if (RelativeAttackPoint == SizeF2D.Empty)
                    return PointF2D.Empty;
                return PointF2D.Add(Position, RelativeAttackPoint);
            }
        }

        public SizeF2D RelativeAttackPoint
        {
            get { return _relativeAttackPoint; }
            set { _relativeAttackPoint = value; }
        }

        public Line2D AttackPath
        {
            get
            {
                // Reading this getter can change state: the first read with an attack point turns
                // an Empty path into a zero-length line at that point, and MovePosition later
                // stretches it from the previous to the current attack point.
                if (_attackPath == Line2D.Empty && AttackPoint != PointF2D.Empty)
                    _attackPath = new Line2D(AttackPoint, AttackPoint);
                return _attackPath;
            }
            set { _attackPath = value; }
        }

        public float Damage
        {
            get { return _damage; }
            set { _damage = value; }
        }

        public SizeF2D Dimension
        {
            get { return _dimension; }
            set
            {
                _dimension = value;
                // Every size change rebuilds Bounds from the current Position and
                // OriginPercentage.
                UpdateBounds();
            }
        }

        public SizeF2D RelativeCenter
        {
            get { return Dimension / 2; }
        }

        public Box2D Bounds
        {
            get { return _bounds; }
            set { _bounds = value; }
        }

        public LineItem2D HitPointBarLine
        {
            get
            {
                return _hitPointBarLine;
            }
            set
            {
                _hitPointBarLine = value;
            }
        }

        public LineItem2D HitPointBarBorder
        {
            get { return _hitPointBarBorder; }
            set { _hitPointBarBorder = value; }
        }

        public int Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public float AngleRad
        {
            get { return _angleRad; }
            set
            {
                _angleRad = value;
            }
        }

        /// <summary>
        /// Gibt an, dass Einheiten auf diesem Item laufen können sollen.
        /// </summary>
        public bool IsWalkOnBlock
        {
            get { return _isWalkOnBlock; }
            set { _isWalkOnBlock = value; }
        }

        public bool InheritOrientation
        {
            get { return _inheritOrientation; }
            set { _inheritOrientation = value; }
        }

        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                _imageName = value;
            }
        }

        public int AdditionalPathCost
        {
            get { return _additionalPathCost; }
            set { _additionalPathCost = value; }
        }

        public int ImageIndex
        {
            get { return _imageIndex; }
            set { _imageIndex = value; }
        }

        #endregion

        #region Methoden

        public event Action<ImageItem2D> Killing;

        public event Action<ImageItem2D> Killed;

        public event Action<ImageItem2D, ImageItem2D> Hurt;

        public event Action<ImageItem2D, ImageItem2D, PointF2D> OnHitAnOtherItem;

        public event Action<ImageItem2D, ImageItem2D, PointF2D> OnHitByAnOtherItem;

        /// <summary>
        /// Virtual hook that receives the item this one hit; the base only raises OnHitAnOtherItem,
        /// just as FireOnHitAnOtherItem does.
        /// </summary>
        public virtual void HitAnOtherItem(ImageItem2D hitItem, PointF2D hitPoint)
        {
            if (OnHitAnOtherItem != null)
                OnHitAnOtherItem(this, hitItem, hitPoint);
        }

        public virtual void HitByAnOtherItem(ImageItem2D otherItem, PointF2D hittingPoint)
        {
            if (OnHitByAnOtherItem != null)
                OnHitByAnOtherItem(this, otherItem, hittingPoint);
        }

        private void ValidateAttach(WorldItem2D child)
        {
            if (!(child is Unit2D))
                return;
            if (child.ParentItem == null)
                throw new Exception();
            try
            {
                float diagonal = (LastPosition - Position).Diagonal + 1;
                if (Math.Abs(Position.X - child.Position.X) > 65 + diagonal && Layer == child.Layer)
                    throw new Exception("Diese Einheit darf nicht attached werden, da sie zu weit weg liegt!");
            }
            catch
            { }
        }

        public override void Update(int elapsedTime, int gameTime)
        {
            base.Update(elapsedTime, gameTime);
            _dieTimer.Update(elapsedTime);
        }

        /// <summary>
        /// Starts dying at most once: the IsKilling guard makes repeat calls do nothing, so the
        /// killer and the Killing event come only from the first call.
        /// </summary>
        public virtual void Kill(Player killer)
        {
            if (IsKilling)
                return;
            IsKilling = true;
            Killer = killer;
            if (Killing != null)
                Killing(this);
        }

        /// <summary>
        /// Raises Killing without setting IsKilling or Killer and without the once-only guard.
        /// </summary>
        public void FireOnBeginKill()
        {
            if (Killing != null)
                Killing(this);
        }

        public void FireOnKilled()
        {
            if (Killed != null)
                Killed(this);
        }

        public void FireOnHitAnOtherItem(ImageItem2D hitItem, PointF2D hittingPoint)
        {
            if (OnHitAnOtherItem != null)
                OnHitAnOtherItem(this, hitItem, hittingPoint);
        }

        /// <summary>
        /// A zero size returns before anything changes and raises no notice. The flags choose
        /// whether way points and attachments follow; the gate passes false for all three and moves
        /// the children it chooses itself.
        /// </summary>
        public override void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems, bool moveWayPoints)
        {
            if (size == SizeF2D.Zero)
                return;
            // Captured before Position changes, because AttackPoint is derived from Position.
            _lastAttackPoint = AttackPoint;
            Position = PointF2D.Add(Position, size);
            //neu berechnen, da sich die OlPosition manchmal nicht aktualisiert und somit falsche Ergebisse auftreten können oder selten sogar Empty-Ergebisse geliefert werden können
            if (Bounds != Box2D.Empty)
            {
                // Example: Position (100, 200), origin (0.5, 1) and a 30×30 box give left 85 and
                // top 170.
                float newLeft = Position.X - (OriginPercentage.X * Bounds.Width);
                float newTop = Position.Y - (OriginPercentage.Y * Bounds.Height);
                Bounds = Bounds.MoveTo(newLeft, newTop);
            }
            if (HittableLines != null)
            {
                for (int i = 0; i < HittableLines.Count; i++)
                {
                    HittableLines[i] = HittableLines[i].Move(size);
                }
            }
            // Reading AttackPath may create it first; it then becomes the segment from the old to
            // the new attack point, so a move of (4, 0) from (120, 40) gives (120, 40)-(124, 40).
            if (AttackPath != Line2D.Empty)
                AttackPath = new Line2D(_lastAttackPoint, AttackPoint);
            if (moveWayPoints)
            {
                foreach (WayPoint wayPoint in WayPoints)
                {
                    wayPoint.Move(size);
                }
            }
            if (moveAttachedItems)
            {
                // Iterates a copy, so changes to AttachedItems during the loop don't break the
                // enumeration; each child gets moveAttachedItems true, so the whole subtree below
                // it moves too.
                foreach (WorldItem2D attachment in AttachedItems.ToList())
                {
                    attachment.MovePosition(size, updateMovingDirection, true, moveWayPoints);
                }
            }
            // Raised last, once bounds, lines, path, way points and attachments are already
            // updated.
            FireOnPositionChanged(size);
        }

        public void FireOnHurt(ImageItem2D attacker)
        {
            if (Hurt != null)
                Hurt(this, attacker);
        }

        /// <summary>
        /// Changing the origin rebuilds Bounds around the same Position.
        /// </summary>
        public override SizeF2D OriginPercentage
        {
            get
            {
                return base.OriginPercentage;
            }
            set
            {
                base.OriginPercentage = value;
                UpdateBounds();
            }
        }

        public override void Attach(WorldItem2D child)
        {
            base.Attach(child);
        }

        public override Orientation Orientation
        {
            get
            {
                return base.Orientation;
            }
            // Hit lines are mirrored about Position.X, and the attack point about the center, only
            // when leaving their recorded side; None leaves them as they are.
            set
            {
                if (Orientation == value)
                    return;
                base.Orientation = value;
                if (HittableLines != null && value != Orientation.None && value != _hittableLinesOrientation)
                {
                    for (int i = 0; i < HittableLines.Count; i++)
                    {
                        HittableLines[i] = HittableLines[i].MirrorAt(Position.X);
                    }
                    _hittableLinesOrientation = _hittableLinesOrientation == Orientation.Left ?
                        Orientation.Right : Orientation.Left;
                    RelativeAttackPoint = RelativeAttackPoint.MirrorAt(RelativeCenter.X);
                }

                // Raised on every real change, including to None, after any mirroring; a subclass
                // setter such as Ground2D's runs its own code only after this returns, so handlers
                // still see the old lines.
                if (OrientationChanged != null)
                    OrientationChanged(this);
            }
        }

        public event Action<ImageItem2D> OrientationChanged;

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // Enum fields go through int copies and are written back only when loading, so saving
            // never changes them.
            int thisItemCanCollideWith = (int)_thisItemCanCollideWith;
            int otherItemsCanCollide = (int)_otherItemsCanCollide;
            int hittableLinesOrientation = (int)_hittableLinesOrientation;
            // Loaded values go straight into the fields, so a load raises none of the change
            // events.
            context.Serialize("AttackPath", ref _attackPath);
            context.Serialize("DieTimer", ref _dieTimer);
            context.Serialize("Dimension", ref _dimension);
            context.Serialize("HitPoints", ref _hitPoints);
            context.Serialize("AngleRad", ref _angleRad);
            context.Serialize("ThisItemCanCollideWith", ref thisItemCanCollideWith);
            context.Serialize("OtherItemsCanCollide", ref otherItemsCanCollide);
            context.Serialize("Destroyable", ref _destroyable, true);
            context.Serialize("Player", ref _player);
            context.Serialize("InitialHitPoints", ref _initialHitPoints);
            context.Serialize("HittableLines", ref _hittableLines);
            context.Serialize("RelativeAttackPoint", ref _relativeAttackPoint);
            context.Serialize("Damage", ref _damage);
            context.Serialize("Bounds", ref _bounds);
            context.Serialize("HitPointBarLine", ref _hitPointBarLine);
            context.Serialize("HitPointBarBorder", ref _hitPointBarBorder);
            context.Serialize("Price", ref _price);
            context.Serialize("ImageIndex", ref _imageIndex);
            context.Serialize("IsWalkOnBlock", ref _isWalkOnBlock);
            context.Serialize("InheritOrientation", ref _inheritOrientation);
            context.Serialize("ImageName", ref _imageName);
            context.Serialize("AdditionalPathCost", ref _additionalPathCost);
            context.Serialize("LastAttackPoint", ref _lastAttackPoint);
            context.Serialize("HittableLinesOrientation", ref hittableLinesOrientation, (int)Orientation.Left);
            if (context.IsLoading)
            {
                _thisItemCanCollideWith = (CollisionCalculation)thisItemCanCollideWith;
                _otherItemsCanCollide = (CollisionCalculation)otherItemsCanCollide;
                _hittableLinesOrientation = (Orientation)hittableLinesOrientation;
            }
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            // Loading can replace _dieTimer through its ref, so the handler is hooked onto
            // whichever timer is there now.
            RegisterEvents();
        }

        private void DieTimerElapsed()
        {
            // Disabled first, so the timer stops after this one elapse.
            _dieTimer.Enabled = false;
            if (Killed != null)
                Killed(this);
        }

        /// <summary>
        /// Takes the given list as its own and overwrites its elements with lines shifted by
        /// Position, so call it after Position is set. At Position (200, 300), the line (0, 10)-(0,
        /// 42) becomes (200, 310)-(200, 342).
        /// </summary>
        protected void InitHittableLines(List<Line2D> relativeHittableLines)
        {
            HittableLines = relativeHittableLines;
            for (int i = 0; i < HittableLines.Count; i++)
            {
                HittableLines[i] = HittableLines[i].Move(new SizeF2D(Position));
            }
        }

        protected void InitHitPoints(float hitPoints)
        {
            // Current and initial hit points get the same value; HitPointsChanged fires only if it
            // differs from the previous current value.
            HitPoints = hitPoints;
            InitialHitPoints = hitPoints;
        }

        public void UpdateBounds()
        {
            // Top-left is Position minus Dimension scaled by OriginPercentage, so origin (0, 0)
            // makes Position the top-left corner and (0.5, 0.5) the center.
            float width = Dimension.X * OriginPercentage.X;
            float height = Dimension.Y * OriginPercentage.Y;
            PointF2D topLeft = PointF2D.Add(Position, new SizeF2D(-width, -height));
            Bounds = new Box2D(topLeft, Dimension);
        }

        private void RegisterEvents()
        {
            _dieTimer.Elapsed += DieTimerElapsed;
        }
        #endregion

    }
}

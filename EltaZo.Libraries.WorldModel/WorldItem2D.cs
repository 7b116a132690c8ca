/*
 * Abstract base for 2D world items that form a tree: each item keeps a list of attached children
 * and a ParentItem back-reference set by Attach and Detach. The setters for OriginPercentage,
 * Layer, Opacity, ShowDisabled, Orientation and ZoomMode push the new value down that tree, some
 * only into children whose Inherit flag is set. Movement goes through the abstract MovePosition,
 * which SetPosition and Update call with a delta rather than a target. Update also lowers opacity
 * while FadeOut is set. Serialize reads and writes every field by name, routing enums through int
 * locals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
	public abstract class WorldItem2D : ISerializable
	{
		private List<WorldItem2D> _attachedItems = new List<WorldItem2D>();
		/// <summary>
		/// Starts at -1, so a first assignment of any layer from 0 upward differs and passes the
		/// equality check in Layer's setter.
		/// </summary>
		private int _layer = -1;
		private bool _positionInViewCoordinates;
		private SizeF2D _originPercentage;
		private SizeF2D _speedComponents;
		/// <summary>
		/// Full opacity; Update subtracts from this during a fade, and Serialize uses 255 as its
		/// default.
		/// </summary>
		private int _opacity = 255;
		private Orientation _orientation;
		private PointF2D _position;
		private bool _showDisabled;
		private int _id;
		private WorldItem2D _parentItem;
		private float _depth;
		private bool _inheritOriginPercentage;
		private bool _inheritPositionInViewCoordinates;
		private Player _killer;
		private PointF2D _lastPosition;
		private bool _clickable = true;
		private List<WayPoint> _wayPoints = new List<WayPoint>();
		private WorldColor _color;
		private bool _loadGameIgnored;
		private bool _rightAligned;
		private bool _isCursor;
		private bool _isMapOverlay;
		private bool _fadeOut;
		private bool _isKilling;
		private bool _alwaysFlat;
		private bool _inheritOpacity = true;
		private float _speedAbsolute;
		private RemoveState _removeState;
		private bool _highLighted;
		private bool _hoverEffect;
		private bool _inheritShowDisabled;
		/// <summary>
		/// Matches the default that Serialize passes for this key.
		/// </summary>
		private ParentRemoveAction _parentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
		private ParentBeginKillAction _parentBeginKillAction;
		private ZoomMode _zoomMode;

		/// <summary>
		/// Sets World explicitly; Layer stays -1 and OriginPercentage stays zero with this
		/// constructor.
		/// </summary>
		protected WorldItem2D()
		{
			this.ZoomMode = ZoomMode.World;
		}
		/// <summary>
		/// Origin (0.5, 0) is set here only; ZoomMode keeps its zero value, World. Attached items
		/// are still empty, so neither setter propagates anything.
		/// </summary>
		protected WorldItem2D(int layer)
		{
			this.OriginPercentage = new SizeF2D(0.5f, 0);
			this.Layer = layer;
		}

		public int Id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		/// <summary>
		/// Assigned only by Attach and Detach, plus directly by Serialize when loading.
		/// </summary>
		public virtual WorldItem2D ParentItem
		{
			get { return this._parentItem; }
			private set { this._parentItem = value; }
		}
		public virtual float Depth
		{
			get { return this._depth; }
			set { this._depth = value; }
		}
		public List<WorldItem2D> AttachedItems
		{
			get { return this._attachedItems; }
		}
		public bool InheritOriginPercentage
		{
			get { return this._inheritOriginPercentage; }
			set { this._inheritOriginPercentage = value; }
		}
		/// <summary>
		/// Has no equality check, so every assignment walks the subtree; inheriting children
		/// recurse into their own inheriting children.
		/// </summary>
		public virtual SizeF2D OriginPercentage
		{
			get { return this._originPercentage; }
			set
			{
				this._originPercentage = value;
				foreach (var attachedItem in this.AttachedItems)
				{
					if (attachedItem.InheritOriginPercentage)
					{
						attachedItem.OriginPercentage = value;
					}
				}
			}
		}
		/// <summary>
		/// The equality check ends the recursion once a subtree already holds the value. Every
		/// child follows regardless of any flag. LayerChanged fires after the children are updated
		/// and carries the old layer; for example, 2 to 5 sets the children to 5 first, then raises
		/// (this, 2).
		/// </summary>
		public int Layer
		{
			get { return this._layer; }
			set
			{
				if (this._layer == value)
				{
					return;
				}
				var oldLayer = this._layer;
				this._layer = value;
				foreach (var attachedItem in this.AttachedItems)
				{
					attachedItem.Layer = value;
				}
				this.LayerChanged?.Invoke(this, oldLayer);
			}
		}
		public ParentBeginKillAction ParentBeginKillAction
		{
			get { return this._parentBeginKillAction; }
			set { this._parentBeginKillAction = value; }
		}
		public ParentRemoveAction ParentRemoveAction
		{
			get { return this._parentRemoveAction; }
			set { this._parentRemoveAction = value; }
		}
		public bool InheritOpacity
		{
			get { return this._inheritOpacity; }
			set { this._inheritOpacity = value; }
		}
		/// <summary>
		/// Only children with InheritOpacity follow; an unchanged value returns early without
		/// touching them.
		/// </summary>
		public int Opacity
		{
			get { return this._opacity; }
			set
			{
				if (this._opacity == value)
				{
					return;
				}
				this._opacity = value;
				foreach (var attachedItem in this.AttachedItems)
				{
					if (attachedItem.InheritOpacity)
					{
						attachedItem.Opacity = value;
					}
				}
			}
		}
		public bool InheritShowDisabled
		{
			get { return this._inheritShowDisabled; }
			set { this._inheritShowDisabled = value; }
		}
		/// <summary>
		/// Has no equality check, so repeated assignments still walk the inheriting children.
		/// </summary>
		public bool ShowDisabled
		{
			get { return this._showDisabled; }
			set
			{
				this._showDisabled = value;
				foreach (var attachedItem in this.AttachedItems)
				{
					if (attachedItem.InheritShowDisabled)
					{
						attachedItem.ShowDisabled = value;
					}
				}
			}
		}
		public bool HighLighted
		{
			get { return this._highLighted; }
			set { this._highLighted = value; }
		}
		public bool HoverEffect
		{
			get { return this._hoverEffect; }
			set { this._hoverEffect = value; }
		}
		/// <summary>
		/// ClickableChanged is raised only when the value actually changes.
		/// </summary>
		public bool Clickable
		{
			get { return this._clickable; }
			set
			{
				if (this._clickable == value)
				{
					return;
				}
				this._clickable = value;
				this.ClickableChanged?.Invoke(this);
			}
		}
		public RemoveState RemoveState
		{
			get { return this._removeState; }
			set { this._removeState = value; }
		}

		public List<WayPoint> WayPoints
		{
			get { return this._wayPoints; }
		}

		public virtual float SpeedAbsolute
		{
			get { return this._speedAbsolute; }
			set { this._speedAbsolute = value; }
		}

		/// <summary>
		/// Compared with Equals; SpeedComponentsChanged receives the previous value. Update
		/// multiplies this by simulationTime to get each step's delta.
		/// </summary>
		public SizeF2D SpeedComponents
		{
			get { return this._speedComponents; }
			set
			{
				if (this._speedComponents.Equals(value))
				{
					return;
				}

				var oldValue = this._speedComponents;
				this._speedComponents = value;
				this.SpeedComponentsChanged?.Invoke(this, oldValue);
			}
		}
		/// <summary>
		/// Only attached ImageItem2D children with InheritOrientation follow; other attached item
		/// types are skipped.
		/// </summary>
		public virtual Orientation Orientation
		{
			get { return this._orientation; }
			set
			{
				if (value == this._orientation)
				{
					return;
				}
				this._orientation = value;
				foreach (var attachedItem in this.AttachedItems.OfType<ImageItem2D>())
				{
					if (attachedItem.InheritOrientation)
					{
						attachedItem.Orientation = value;
					}
				}
			}
		}
		public bool AlwaysFlat
		{
			get { return this._alwaysFlat; }
			set { this._alwaysFlat = value; }
		}
		public bool IsKilling
		{
			get { return this._isKilling; }
			set { this._isKilling = value; }
		}
		public bool FadeOut
		{
			get { return this._fadeOut; }
			set { this._fadeOut = value; }
		}
		public bool IsMapOverlay
		{
			get { return this._isMapOverlay; }
			set { this._isMapOverlay = value; }
		}

		public bool IsCursor
		{
			get { return this._isCursor; }
			set { this._isCursor = value; }
		}
		public bool RightAligned
		{
			get { return this._rightAligned; }
			set { this._rightAligned = value; }
		}
		public bool LoadGameIgnored
		{
			get { return this._loadGameIgnored; }
			set { this._loadGameIgnored = value; }
		}
		public WorldColor Color
		{
			get { return this._color; }
			set { this._color = value; }
		}

		public virtual PointF2D LastPosition
		{
			get { return this._lastPosition; }
			private set { this._lastPosition = value; }
		}

		/// <summary>
		/// LastPosition is updated only on a real change, so it holds the position before the most
		/// recent move, not before the latest assignment.
		/// </summary>
		public virtual PointF2D Position
		{
			get { return this._position; }
			protected set
			{
				if (this._position == value)
				{
					return;
				}

				this.LastPosition = this._position;
				this._position = value;
			}
		}
		public Player Killer
		{
			get { return this._killer; }
			set { this._killer = value; }
		}

		/// <summary>
		/// An item counts as real unless it is a cursor or a map overlay.
		/// </summary>
		public bool IsReal
		{
			get { return !this.IsCursor && !this.IsMapOverlay; }
		}

		public object TransientTag { get; set; }

		/// <summary>
		/// Propagates to every child unconditionally and without an equality check.
		/// </summary>
		public ZoomMode ZoomMode
		{
			get { return this._zoomMode; }
			set
			{
				this._zoomMode = value;
				foreach (var attachedItem in AttachedItems)
				{
					attachedItem.ZoomMode = value;
				}
			}
		}

		public void FireOnWayPointReached()
		{
			this.WayPointReached?.Invoke(this);
		}
		/// <summary>
		/// Raises both events in this fixed order.
		/// </summary>
		public void FireLastWayPointReached()
		{
			this.LastWayPointReached1?.Invoke(this);
			this.LastWayPointReached2?.Invoke(this);
		}
		public event Action<WorldItem2D> FadeOutEnd;
		public event Action<WorldItem2D> ClickableChanged;


		public event Action<WorldItem2D> AttachedToAnItem;

		public event Action<WorldItem2D, WorldItem2D> ItemAttached;
		public event Action<WorldItem2D, WorldItem2D> ItemDetached;
		public event Action<WorldItem2D, int> LayerChanged;
		public event Action<WorldItem2D, PointF2D> StartMove;
		public event Action<WorldItem2D, SizeF2D> PositionChanged1;
		public event Action<WorldItem2D, SizeF2D> PositionChanged2;
		public event Action<WorldItem2D> RememberedToRemove;
		public event Action<WorldItem2D> RememberedToAdd;

		public event Action<WorldItem2D> WayPointReached;
		public event Action<WorldItem2D> LastWayPointReached1;
		public event Action<WorldItem2D> LastWayPointReached2;
		public event Action<WorldItem2D, WayPoint> WayPointAdded;
		public event Action<WorldItem2D, SizeF2D> SpeedComponentsChanged;

		public void NotifyPropertyChanged(string propertyName)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// child.ItemAlreadyAttached(this) checks whether this item already sits in the child's
		/// subtree, which would make a cycle. The hook runs before ParentItem is assigned, so an
		/// override still sees the previous parent. ItemAttached and AttachedToAnItem fire even
		/// when nothing was added, for example on a repeated Attach.
		/// </summary>
		public virtual void Attach(WorldItem2D child)
		{
			if (!child.ItemAlreadyAttached(this))
			{
				if (!this._attachedItems.Contains(child))
				{
					this._attachedItems.Add(child);
					child.AttachedToAnOtherItem(this);
					child.ParentItem = this;
				}
			}
			this.ItemAttached?.Invoke(this, child);
			child.AttachedToAnItem?.Invoke(child);
		}

		protected virtual void AttachedToAnOtherItem(WorldItem2D item)
		{
		}

		/// <summary>
		/// ParentItem is cleared and ItemDetached fires on the item, with the item first and the
		/// former parent second, even if the item was not in this list.
		/// </summary>
		public void Detach(WorldItem2D item)
		{
			if (this._attachedItems.Contains(item))
			{
				this._attachedItems.Remove(item);
			}
			item.ParentItem = null;
			item.ItemDetached?.Invoke(item, this);
		}


		/// <summary>
		/// Turns an absolute target into a delta; Position (10, 5) with target (13, 9) gives (3,
		/// 4). This overload moves attached items but not waypoints, and it leaves the moving
		/// direction alone.
		/// </summary>
		public void SetPosition(PointF2D position)
		{
			this.MovePosition(position - this.Position, false, true, false);
		}

		public void SetPosition(PointF2D position, bool moveAttachedItems, bool moveWayPoints)
		{
			this.MovePosition(position - this.Position, false, moveAttachedItems, moveWayPoints);
		}

		public abstract void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems, bool moveWayPoints);

		/// <summary>
		/// Walks up ParentItem links and returns the first Unit2D, including the item itself, or
		/// null at the root. It ignores the instance it is called on.
		/// </summary>
		public Unit2D GetUnitOf(WorldItem2D item)
		{
			var foundItem = item as Unit2D;
			if (foundItem != null)
			{
				return foundItem;
			}
			if (item.ParentItem == null)
				return null;
			return this.GetUnitOf(item.ParentItem);
		}

		/// <summary>
		/// During a fade, each call subtracts ceil(gameTime / 5); gameTime 16 removes 4. Nothing
		/// clamps the result, so opacity may end below zero. After that, every call while FadeOut
		/// stays set raises FadeOutEnd. Movement passes SpeedComponents times simulationTime; speed
		/// (0.1, 0) over 20 gives (2, 0). It updates the moving direction and moves attached items,
		/// but not waypoints.
		/// </summary>
		public virtual void Update(int simulationTime, int gameTime)
		{
			if (this.FadeOut)
			{
				if (this.Opacity > 0)
				{
					this.Opacity -= (int)Math.Ceiling(gameTime / 5d);
				}
				else
				{
					this.FadeOutEnd?.Invoke(this);
				}
			}
			if (this.SpeedComponents != SizeF2D.Zero)
			{
				this.MovePosition(this.SpeedComponents * simulationTime, true, true, false);
			}
		}

		/// <summary>
		/// An override that skips base never raises RememberedToAdd.
		/// </summary>
		public virtual void OnRememberItemToAdd()
		{
			this.RememberedToAdd?.Invoke(this);
		}
		public virtual void OnRememberItemToRemove()
		{
			this.RememberedToRemove?.Invoke(this);
		}

		public virtual void OnGameLoaded()
		{
		}

		/// <summary>
		/// For subclasses to call after a move; raises both events in this order with the applied
		/// delta.
		/// </summary>
		protected void FireOnPositionChanged(SizeF2D size)
		{
			this.PositionChanged1?.Invoke(this, size);
			this.PositionChanged2?.Invoke(this, size);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void FireOnWayPointAdded(WayPoint wayPoint)
		{
			this.WayPointAdded?.Invoke(this, wayPoint);
		}
		public void FireOnStartMove(PointF2D target)
		{
			this.StartMove?.Invoke(this, target);
		}
		/// <summary>
		/// Depth-first search over the whole subtree; true if the item is a direct or nested child.
		/// </summary>
		private bool ItemAlreadyAttached(WorldItem2D item)
		{
			foreach (var attachedItem in this._attachedItems)
			{
				if (attachedItem == item)
				{
					return true;
				}
				if (attachedItem.ItemAlreadyAttached(item))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// One method serves both saving and loading. Enums are copied into int locals first,
		/// because the context works on refs of the stored type. Fields are written directly, so
		/// loading bypasses the setters: no propagation down the tree and no events.
		/// </summary>
		public virtual void Serialize(ISerializingContext context)
		{
			var orientation = (int)this._orientation;
			var color = (int)this._color;
			var removeState = (int)this._removeState;
			var parentRemoveAction = (int)this._parentRemoveAction;
			var parentBeginKillAction = (int)this._parentBeginKillAction;
			var zoomMode = (int)this._zoomMode;

			context.Serialize("AttachedItems", ref this._attachedItems);
			context.Serialize("Layer", ref this._layer);
			context.Serialize("OriginPercentage", ref this._originPercentage);
			// The defaults passed here (255, true, DetachAndBeginKill, World) match the field
			// initializers.
			context.Serialize("Opacity", ref this._opacity, 255);
			context.Serialize("SpeedComponents", ref this._speedComponents);
			context.Serialize("Orientation", ref orientation);
			context.Serialize("Clickable", ref this._clickable, true);
			context.Serialize("Position", ref this._position);
			context.Serialize("ShowDisabled", ref this._showDisabled);
			context.Serialize("Id", ref this._id);
			context.Serialize("ParentItem", ref this._parentItem);
			context.Serialize("Depth", ref this._depth);
			context.Serialize("InheritOriginPercentage", ref this._inheritOriginPercentage);
			context.Serialize("Killer", ref this._killer);
			context.Serialize("LastPosition", ref this._lastPosition);
			context.Serialize("Color", ref color);
			context.Serialize("LoadGameIgnored", ref this._loadGameIgnored);
			context.Serialize("RightAligned", ref this._rightAligned);
			context.Serialize("IsCursor", ref this._isCursor);
			context.Serialize("IsMapOverlay", ref this._isMapOverlay);
			context.Serialize("FadeOut", ref this._fadeOut);
			context.Serialize("IsKilling", ref this._isKilling);
			context.Serialize("AlwaysFlat", ref this._alwaysFlat);
			context.Serialize("SpeedAbsolute", ref this._speedAbsolute);
			context.Serialize("WayPoints", ref this._wayPoints);
			context.Serialize("RemoveState", ref removeState);
			context.Serialize("HighLighted", ref this._highLighted);
			context.Serialize("HoverEffect", ref this._hoverEffect);
			context.Serialize("InheritShowDisabled", ref this._inheritShowDisabled);
			context.Serialize("InheritOpacity", ref this._inheritOpacity, true);
			context.Serialize("ParentRemoveAction", ref parentRemoveAction, (int)ParentRemoveAction.DetachAndBeginKill);
			context.Serialize("ParentBeginKillAction", ref parentBeginKillAction);
			context.Serialize("ZoomMode", ref zoomMode, (int)ZoomMode.World);

			// Only on load are the int locals cast back into the enum fields; when saving, the
			// fields are left as they were.
			if (context.IsLoading)
			{
				this._orientation = (Orientation)orientation;
				this._color = (WorldColor)color;
				this._removeState = (RemoveState)removeState;
				this._parentRemoveAction = (ParentRemoveAction)parentRemoveAction;
				this._parentBeginKillAction = (ParentBeginKillAction)parentBeginKillAction;
				this._zoomMode = (ZoomMode)zoomMode;
			}
		}

		public const int DefaultSize = 30;
	}
}

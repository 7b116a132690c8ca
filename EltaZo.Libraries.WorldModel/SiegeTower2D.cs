/*
 * A passive unit that walks on blocks, stays flat and takes 2000 to die. A WallBase attached to it
 * becomes collidable by enemies only. The same happens to a WallBase attached to one of its
 * directly attached items, once that item is on the tower. The tower remembers the last waypoint
 * added. When it starts being killed, every building in its attached tree is switched to detach
 * and begin killing when its parent is removed. Event hooks are set in the positioned constructor
 * and set again in OnGameLoaded.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System.Collections.Generic;
    using System.Linq;
    using GeometryModel;
    using Infrastructure;
    using Common.Persistence;

    public class SiegeTower2D : PassiveUnit2D
    {
        private WayPoint _lastWayPoint;

        public SiegeTower2D()
        {
        }

        public SiegeTower2D(PointF2D position, int layer, Player player)
            : base(position, layer, player)
        {
            this.SpeedAbsolute = UnitParameterMap.Map[this.GetType()].Speed;
            this.IsWalkOnBlock = true;
            this.AlwaysFlat = true;
            this.DieTime = 2000;
            this.Dimension = new SizeF2D(30, 30);
            this.InitHitPoints(UnitParameterMap.Map[this.GetType()].HitPoints);
            this.Price = UnitParameterMap.Map[this.GetType()].Price;
            this.Damage = UnitParameterMap.Map[this.GetType()].Damage;
            this.Depth = Depths.UnitRam;
            this.RegisterEvents();
        }

        public WayPoint LastWayPoint
        {
            get
            {
                return this._lastWayPoint;
            }

            set
            {
                this._lastWayPoint = value;
            }
        }

        public override void Attach(WorldItem2D item)
        {
            // The handler runs on the item itself first, so a directly attached WallBase is
            // handled, and it runs before base.Attach.
            this.item_OnItemAttached(this, item);
            // This subscription catches items attached to this item later; it reaches only one
            // level below the tower.
            item.ItemAttached += this.item_OnItemAttached;
            base.Attach(item);
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize(nameof(this.LastWayPoint), ref this._lastWayPoint);
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            this.RegisterEvents();
            // After loading, the ItemAttached subscriptions on directly attached items are
            // restored; the tower's own events are restored by RegisterEvents above.
            foreach (var item in this.AttachedItems)
            {
                item.ItemAttached += this.item_OnItemAttached;
            }
        }

        private void SiegeTower2DWayPointAdded(WorldItem2D item, WayPoint wayPoint)
        {
            this.LastWayPoint = wayPoint;
        }

        private void OnSiegeTower2DKilling(ImageItem2D tower)
        {
            List<Building2D> attachedBuildings = new();
            // The tower argument is the item raised with Killing, and the tree is walked from
            // there.
            this.GetAttachedBuildings(tower, attachedBuildings);
            foreach (Building2D building in attachedBuildings)
            {
                building.ParentRemoveAction = ParentRemoveAction.DetachAndBeginKill;
            }
        }

        private void GetAttachedBuildings(WorldItem2D item, List<Building2D> buildings)
        {
            // The walk is depth-first through Building2D children only; a non-building child and
            // everything under it are skipped.
            foreach (Building2D subItem in item.AttachedItems.OfType<Building2D>())
            {
                buildings.Add(subItem);
                this.GetAttachedBuildings(subItem, buildings);
            }
        }

        private void item_OnItemAttached(WorldItem2D parent, WorldItem2D item)
        {
            if (item is WallBase anchorable)
            {
                anchorable.OtherItemsCanCollide = CollisionCalculation.JustEnemies;
            }
        }

        private void RegisterEvents()
        {
            // These are += subscriptions, so each must run once per instance: in the constructor
            // or after a load.
            this.Killing += this.OnSiegeTower2DKilling;
            this.WayPointAdded += this.SiegeTower2DWayPointAdded;
        }
    }
}

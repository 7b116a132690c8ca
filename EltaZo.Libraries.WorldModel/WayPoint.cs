/*
 * A path target that is either a fixed point on a layer or follows an item. A location equal to
 * PointF2D.Empty counts as unset, and Location then returns the top centre of the item's bounds.
 */
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.GeometryModel;

namespace EltaZo.Libraries.WorldModel
{
    public class WayPoint : ISerializable
    {
        private PointF2D _location;
        private ImageItem2D _item;
        private int _layer;

        public WayPoint()
        { }

        /// <summary>
        /// Takes the layer from the item and leaves the location unset, so Location follows the
        /// item wherever it is.
        /// </summary>
        public WayPoint(ImageItem2D item)
        {
            Item = item;
            Layer = item.Layer;
            _location = PointF2D.Empty;
        }

        public WayPoint(PointF2D location, int layer)
        {
            _location = location;
            Layer = layer;
        }

        public ImageItem2D Item
        {
            get { return _item; }
            set { _item = value; }
        }

        public PointF2D Location
        {
            get
            {
                if (_location != PointF2D.Empty)
                    return _location;
                else
                    return Item.Bounds.TopCenter;
            }
            set { _location = value; }
        }

        public int Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        /// <summary>
        /// Only fixed points are shifted; an item-bound waypoint already follows its item, so it is
        /// left as it is.
        /// </summary>
        public void Move(SizeF2D size)
        {
            if (_location == PointF2D.Empty)
                return;
            _location = PointF2D.Add(_location, size);
        }

        public void Serialize(ISerializingContext context)
        {
            context.Serialize("Location", ref _location);
            context.Serialize("Item", ref _item);
            context.Serialize("Layer", ref _layer);
        }
    }
}

/*
 * A non-destroyable map button that records its grid column, row and layer code. It uses its image
 * index as a two-state selection flag. It is drawn at user-interface zoom and collides with
 * nothing. Saving writes column, layer code and row after the base state, then makes sure
 * CommandName is not null.
 */
namespace EltaZo.Libraries.WorldModel
{
    using GeometryModel;
    using Infrastructure;
    using Common.Persistence;

    public class MapTile2D : GameButton2D
    {
        private int _layerCode;
        private int _row;
        private int _column;

        public MapTile2D()
        {
        }

        public MapTile2D(PointF2D position, int layer, int column, int row, int layerCode, SizeF2D dimension)
            : base(position, "", "", dimension, layer)
        {
            // The origin is the horizontal centre of the top edge.
            this.OriginPercentage = new SizeF2D(0.5f, 0);
            this.Destroyable = false;
            this.Dimension = dimension;
            this.Depth = Depths.MapTiles;
            this.ZoomMode = ZoomMode.UserInterface;
            this.Column = column;
            this.Row = row;
            this.LayerCode = layerCode;
            this.OtherItemsCanCollide = CollisionCalculation.None;
            this.ThisItemCanCollideWith = CollisionCalculation.None;
        }

        public int LayerCode
        {
            get
            {
                return this._layerCode;
            }
            set
            {
                this._layerCode = value;
            }
        }

        public bool Selected
        {
            get
            {
                // Only image index 1 counts as selected. Setting false writes 0, so any other
                // index also reads as not selected.
                return this.ImageIndex == 1;
            }
            set
            {
                this.ImageIndex = value ? 1 : 0;
            }
        }

        public int Row
        {
            get
            {
                return this._row;
            }
            set
            {
                this._row = value;
            }
        }

        public int Column
        {
            get
            {
                return this._column;
            }

            set
            {
                this._column = value;
            }
        }

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            context.Serialize(nameof(this.Column), ref this._column);
            context.Serialize(nameof(this.LayerCode), ref this._layerCode);
            context.Serialize(nameof(this.Row), ref this._row);

            // Whichever way the context runs, the tile leaves Serialize with a non-null
            // CommandName; a null one becomes empty.
            if (this.CommandName == null)
            {
                this.CommandName = string.Empty;
            }
        }
    }
}

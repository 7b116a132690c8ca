/*
 * Defines a text label in the world that can raise an event once after a delay. Callers set Text,
 * Font and AngleRad. The optional appearTime starts an XnaTimer that Update advances with game
 * time, and when it elapses the handler raises AppearTimeElapsed with this label. The handler is
 * hooked again in OnGameLoaded after loading.
 */
namespace EltaZo.Libraries.WorldModel
{
    using System;
    using Common;
    using Common.Persistence;
    using GeometryModel;
    using Infrastructure;

    public class Text2D : WorldItem2D
    {
        /// <summary>
        /// The timer only runs once RegisterEvents has hooked its handler and started it.
        /// </summary>
        private XnaTimer _appearTimer = new XnaTimer();
        private string _text;
        private TextSize _font;
        private float _angleRad;

        #region [ Loading / Serializing ]

        public Text2D() //used for loading
        {
            RegisterEvents();
        }

        /// <summary>
        /// Leave appearTime at int.MaxValue when no AppearTimeElapsed is wanted.
        /// </summary>
        public Text2D(PointF2D position, TextSize font, int layer, int appearTime = int.MaxValue)
            : base(layer)
        {
            Position = position;
            Font = font;
            Color = WorldColor.White;
            ZoomMode = ZoomMode.UserInterface;

            // With the default appearTime, the timer gets no handler and is never started, so
            // AppearTimeElapsed is not raised.
            if (appearTime == int.MaxValue)
            {
                return;
            }
            _appearTimer.Interval = appearTime;
            RegisterEvents();
        }

        #endregion Loading / Serializing

        #region [ Events ]
        public event Action<Text2D> AppearTimeElapsed;
        #endregion Events

        #region [ Properties ]

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public TextSize Font
        {
            get { return _font; }
            set { _font = value; }
        }

        public float AngleRad
        {
            get { return _angleRad; }
            set { _angleRad = value; }
        }

        public SizeF2D StringSize { get; set; }

        #endregion Properties

        /// <summary>
        /// The three flags are not used; the label only shifts by size and reports the shift
        /// through FireOnPositionChanged.
        /// </summary>
        public override void MovePosition(SizeF2D size, bool updateMovingDirection, bool moveAttachedItems,
            bool moveWayPoints)
        {
            Position = PointF2D.Add(Position, size);
            FireOnPositionChanged(size);
        }

        #region [ Update ]

        public override void Update(int simulationTime, int gameTime)
        {
            base.Update(simulationTime, gameTime);
            // This timer is advanced with gameTime, while Unit2D's timers use simulation time.
            _appearTimer.Update(gameTime);
        }

        #endregion

        #region [ Loading / Serializing ]

        public override void Serialize(ISerializingContext context)
        {
            base.Serialize(context);
            // The enum goes through an int local because the context takes a ref. When loading,
            // that local receives the stored value and is cast back below.
            var font = (int) _font;
            context.Serialize("Font", ref font);
            context.Serialize("Text", ref _text);
            context.Serialize("AppearTimer", ref _appearTimer);
            context.Serialize("AngleRad", ref _angleRad);

            if (context.IsLoading)
            {
                _font = (TextSize) font;
            }
        }

        public override void OnGameLoaded()
        {
            base.OnGameLoaded();
            RegisterEvents();
        }

        private void _appearTimer_Elapsed()
        {
            if (AppearTimeElapsed != null)
            {
                AppearTimeElapsed(this);
            }
        }

        private void RegisterEvents()
        {
            _appearTimer.Elapsed += _appearTimer_Elapsed;
            _appearTimer.ResetAndStart();
        }
        #endregion Loading / Serializing
    }
}

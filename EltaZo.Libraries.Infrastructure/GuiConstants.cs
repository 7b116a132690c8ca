/*
 * Computes interface sizes and horizontal positions, scaled by the UiZoomFactor of the injected
 * settings. Every property reads the factor on each access, so a zoom change applies at once
 * without rebuilding this object.
 */
using EltaZo.Libraries.GeometryModel;

namespace EltaZo.Libraries.Infrastructure
{
    public class GuiConstants
    {
        private readonly IGameSettings _gameSettings;

        public GuiConstants(IGameSettings gameSettings)
        {
            _gameSettings = gameSettings;
        }

        public float Step { get { return 80 * _gameSettings.UiZoomFactor; } }
        public float Margin { get { return 20 * _gameSettings.UiZoomFactor; } }
        public float ButtonIconOffset { get { return 20 * _gameSettings.UiZoomFactor; } }
        public float ButtonTextOffset { get { return 120 * _gameSettings.UiZoomFactor; } }

        /// <summary>
        /// Each position is Margin plus a whole number of Steps. With a zoom of 1.5, Step is 120
        /// and Margin is 30, so RetrainX is 150 and ChatX is 630.
        /// </summary>
        public float BuildX { get { return Margin; } }
        public float RetrainX { get { return Margin + 1 * Step; } }
        public float DevelopX { get { return Margin + 2 * Step; } }
        public float LastActionX { get { return Margin + 3 * Step; } }
        public float DestroyX { get { return Margin + 4 * Step; } }
        public float ChatX { get { return Margin + 5 * Step; } }

        /// <summary>
        /// This second set reuses the same slots, so MainMenuX equals RetrainX and SaveX equals
        /// ChatX.
        /// </summary>
        public float MainMenuX { get { return Margin + 1 * Step; } }
        public float PauseX { get { return Margin + 2 * Step; } }
        public float SpeedX { get { return Margin + 3 * Step; } }
        public float ZoomX { get { return Margin + 4 * Step; } }
        public float SaveX { get { return Margin + 5 * Step; } }
        public float MapX { get { return Margin + 6 * Step; } }

        public SizeF2D MapTile { get { return new SizeF2D(120, 60) * _gameSettings.UiZoomFactor; } }
        /// <summary>
        /// ButtonSquareStatic is the only size not scaled by zoom, and ButtonSquare is that size
        /// multiplied by the factor.
        /// </summary>
        public SizeF2D ButtonSquareStatic { get { return new SizeF2D(80, 80); } }
        public SizeF2D ButtonSquare { get { return ButtonSquareStatic * _gameSettings.UiZoomFactor; } }
        public SizeF2D ButtonLarge { get { return new SizeF2D(520, 74) * _gameSettings.UiZoomFactor; } }
        public SizeF2D ButtonMedium { get { return new SizeF2D(326, 74) * _gameSettings.UiZoomFactor; } }
        public SizeF2D ButtonSmall { get { return new SizeF2D(150, 74) * _gameSettings.UiZoomFactor; } }
    }
}

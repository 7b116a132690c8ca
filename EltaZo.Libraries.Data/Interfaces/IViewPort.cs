using System;
using EltaZo.Libraries.GeometryModel;

namespace EltaZo.Libraries.Data.Interfaces
{
    /// <summary>
    /// Interface for calculations on coordinates of view port.
    /// </summary>
    public interface IViewPort
	{
        /// <summary>
        /// The event for zoom factor changed.
        /// </summary>
		event Action<int> ZoomFactorChanged;

        /// <summary>
        /// Moves the camera down into the center.
        /// </summary>
        /// <param name="groundWidthPixel">The ground width pixel.</param>
        void MoveCameraDownCenter(int groundWidthPixel);

        /// <summary>
        /// Moves the camera from the bottom left into the center.
        /// </summary>
        /// <param name="groundWidthPixel">The ground width pixel.</param>
        void CenterCamera(int groundWidthPixel);

        /// <summary>
        /// Moves the camera downward/upward and leftward/rightward.
        /// </summary>
        /// <param name="moveX">The move over X.</param>
        /// <param name="moveY">Move over Y.</param>
        /// <param name="b">if set to <c>true</c> [b].</param>
        /// <param name="groundWidthPixel">The ground width pixel.</param>
        void MoveCamera(int moveX, int moveY, bool b, int groundWidthPixel);

        /// <summary>
        /// Moves the camera left and right.
        /// </summary>
        /// <param name="i">The value 1 to 4, from west to east.</param>
        /// <param name="b">if set to <c>true</c> [b].</param>
        /// <param name="groundWidthPixel">The ground width pixel.</param>
        void MoveCameraX(int i, bool b, int groundWidthPixel);

        /// <summary>
        /// Sets the zoom factor.
        /// </summary>
        /// <param name="zoomFactor">The zoom factor.</param>
        void SetZoomFactor(int zoomFactor);

        /// <summary>
        /// Gets the zoom factor.
        /// </summary>
        int ZoomFactor { get; }

        /// <summary>
        /// Gets the winodw size.
        /// </summary>
        Size2D WindowSize { get; set; }

        /// <summary>
        /// Gets or sets the view port origin x.
        /// </summary>
        float ViewOriginX { get; set; }

        /// <summary>
        /// Gets the view port origin.
        /// </summary>
        PointF2D ViewOrigin { get; }

        /// <summary>
        ///  Gets the value when the camera is exactly at the center.
        /// </summary>
        /// <param name="groundWidthPixel">The ground width pixel.</param>
        int GetXCentered(int groundWidthPixel);

        /// <summary>
        /// Calculates the World coordinates of a visual coordinate.
        /// </summary>
        /// <param name="xVC">The x vc.</param>
        /// <param name="yVC">The y vc.</param>
        PointF2D VCtoWC(int xVC, int yVC);

        /// <summary>
        /// Resizes the window.
        /// </summary>
        /// <param name="clientBounds">The client bounds.</param>
        void ResizeWindow(Rectangle2D clientBounds);

        /// <summary>
        /// Calculates the VC of the size.
        /// </summary>
        /// <param name="size">The size.</param>
        Size2D WCtoVCAbsolute(SizeF2D size);

        /// <summary>
        /// Calculates the VC of the percentage-Size.
        /// </summary>
        /// <param name="originPercentageWC">The origin percentage wc.</param>
        SizeF2D WCtoVCPercentage(SizeF2D originPercentageWC);

        /// <summary>
        /// Calculates the world coordinates of a visual coordinate.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="x">if set to <c>true</c> [x].</param>
        float WCtoVC(float value, bool x);

        /// <summary>
        /// Calculates the world coordinates of a visual coordinate.
        /// </summary>
        /// <param name="worldCoordinates">The world coordinates.</param>
        PointF2D WCtoVC2(PointF2D worldCoordinates);
    }
}

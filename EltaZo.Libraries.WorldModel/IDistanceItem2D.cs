/*
 * Declares a shoot angle, an animation with a change event carrying an AnimatedImageItem2D and two
 * Animation values, and a zoom mode.
 */
using System;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
	public interface IDistanceItem2D
	{
		float ShootAngle { get; set; }
		Animation Animation { get; set; }
		event Action<AnimatedImageItem2D, Animation, Animation> OnAnimationTypeChanged;
		ZoomMode ZoomMode { get; set; }
	}
}

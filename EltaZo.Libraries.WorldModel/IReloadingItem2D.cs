/*
 * Exposes a StartReloading event that FireOnStartReloading raises, plus a settable layer and a
 * Player.
 */
using System;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
	public interface IReloadingItem2D
	{
		event Action<IReloadingItem2D> StartReloading;
		void FireOnStartReloading();
		int Layer { get; set; }
		Player Player { get; }
	}
}

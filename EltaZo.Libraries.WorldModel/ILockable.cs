/*
 * Describes a serializable item with four open and close states and one event for each. It offers
 * Open, which takes a total gate height, and Close, and exposes a Player, a layer and a list of
 * blocked Unit2D items.
 */
using System;
using System.Collections.Generic;
using EltaZo.Libraries.Common.Persistence;
using EltaZo.Libraries.Infrastructure;

namespace EltaZo.Libraries.WorldModel
{
	public interface ILockable : ISerializable
	{
		bool IsOpen { get; }
		bool IsOpening { get; }
		bool IsClosed { get; }
		bool IsClosing { get; }
		event Action<ILockable> Opened;
		event Action<ILockable> Closed;
		event Action<ILockable> Closing;
		event Action<ILockable> Opening;
		void Open(float totalGateHeight);
		void Close();
		Player Player { get; }
		int Layer { get; }
		List<Unit2D> BlockedUnits { get; }
	}
}

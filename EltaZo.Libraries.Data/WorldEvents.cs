/*
 * ItemAdded and ItemRemoved are events raised only through FireItemAdded and FireOnItemRemoved.
 * AddItem, RemoveItem, FireAddItems and FireRemoveItems are public delegate fields that other code
 * assigns and invokes.
 */
using EltaZo.Libraries.WorldModel;
using System;

namespace EltaZo.Libraries.Data
{
	public class WorldEvents
	{
		public event Action<WorldItem2D> ItemAdded;
		public event Action<WorldItem2D> ItemRemoved;

		public Action<WorldItem2D> AddItem;
		public Action<WorldItem2D> RemoveItem;

		public Action FireAddItems;
		public Action FireRemoveItems;

		public void FireItemAdded(WorldItem2D item)
		{
			// The null-conditional call makes firing with no subscribers a no-op.
			ItemAdded?.Invoke(item);
		}

		public void FireOnItemRemoved(WorldItem2D item)
		{
			ItemRemoved?.Invoke(item);
		}
	}
}

/*
 * Feature purchases by name: BuyFeature takes a completion callback, and IsFeatureAvailable checks
 * by the same name.
 */
using System;

namespace EltaZo.Libraries.Data.Interfaces
{
	public interface IAppStore
	{
		void BuyFeature(string name, Action onCompleted);

		bool IsFeatureAvailable(string name);
	}
}

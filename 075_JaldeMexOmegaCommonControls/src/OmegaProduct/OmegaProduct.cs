/*
 * Wraps either a bus device or a power device with a type tag. The constructor chosen sets one
 * device property and leaves the other null. A null device leaves Name null.
 */
using Welsaria.Omega.Core.Model;

namespace JaldeMex.Omega.Common.Controls.OmegaProduct
{
	public class OmegaProduct
	{
		public string Name { get; set; }
		public ProductType Type { get; set; }
		public BusDevice Device { get; set; }
		public PowerDevice Load { get; set; }
		public OmegaProduct(BusDevice busDevice)
		{
			Device = busDevice;
			Type = ProductType.Bus;

			if (Device != null)
			{
				Name = ((AbstractDevice)Device).Name;
			}
		}

		public OmegaProduct(PowerDevice powerDevice)
		{
			Load = powerDevice;
			Type = ProductType.Power;

			if (Load != null)
			{
				Name = ((AbstractDevice)Load).Name;
			}
		}
	}
}

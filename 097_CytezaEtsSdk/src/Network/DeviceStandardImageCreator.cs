/*
 * Builds a device's standard download image through the Hawk layer and returns it as an SDK
 * DownloadProcedure. Create opens a device image over the project's database and converts the load
 * options and access type to Hawk values. It then asks for the standard image and copies the
 * result into fresh image and procedure objects before the final conversion.
 */
using Cyteza.Ets.Hawk.TypeDefinitions;
using Cyteza.Ets.Sdk.PlugIn;
using LoadDeviceOptions = Cyteza.Ets.Sdk.PlugIn.LoadDeviceOptions;
using Cyteza.Ets.Sdk.Project;
using System;
namespace Cyteza.Ets.Sdk.Network
{
	internal class DeviceStandardImageCreator
	{
		public static DownloadProcedure Create(Device device, IDeviceDescriptor deviceDescriptor, DeviceAccessType deviceAccessType, LoadDeviceOptions options)
		{
			Cyteza.Ets.Hawk.Impl.DeviceImage deviceImage = new Cyteza.Ets.Hawk.Impl.DeviceImage(new Cyteza.Ets.Hawk.DeagleImpl.DataProviderDeagle(device.DeagleObject.Root.EtsDatabase));
			int loadOptions = (int)HawkTypeConversion.ToHawk(options);
			ImageAndProcedure imageAndProcedure = deviceImage.CreateStdImage(device.DeagleObject, deviceDescriptor, HawkTypeConversion.ToHawk(deviceAccessType), loadOptions);
			return HawkTypeConversion.ToSdk(device, DeviceStandardImageCreator.Convert(imageAndProcedure));
		}
		private static ImageAndProcedure Convert(ImageAndProcedure imageAndProcedure)
		{
			return new ImageAndProcedure
			{
				Image = imageAndProcedure.Image,
				Procedure = DeviceStandardImageCreator.Convert(imageAndProcedure.Procedure)
			};
		}
		/// <summary>
		/// Only Data and Interpreter are carried into the new procedure.
		/// </summary>
		private static Cyteza.Ets.Hawk.TypeDefinitions.Procedure Convert(Cyteza.Ets.Hawk.TypeDefinitions.Procedure procedure)
		{
			return new Cyteza.Ets.Hawk.TypeDefinitions.Procedure
			{
				Data = procedure.Data,
				Interpreter = procedure.Interpreter
			};
		}
	}
}

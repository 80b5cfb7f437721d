/*
 * Connects the SDK reconstruction interface to the Hawk reconstruction engine. Each public method
 * builds a new HawkReconstructionSupport, a data provider over the object's ETS database and a
 * device descriptor for the target mask version. It then wraps the caller's IReconstructionImpl in
 * a ReconstructionImplAdapter and forwards the call, converting SDK values with ToHawk and results
 * back with ToSdk. While the call runs, Hawk calls back into the adapter, which converts Hawk
 * types to SDK types and hands them to the SDK implementation and its ReconstructionHelper.
 */
using System;
using Cyteza.Ets.Sdk.MasterData;
using Cyteza.Ets.Sdk.Network;
using Cyteza.Ets.Sdk.PlugIn;
using Cyteza.Ets.Sdk.Product;
using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Reconstruction;
using Cyteza.Ets.Hawk;
using DeviceManagement = Cyteza.Ets.Sdk.Network.DeviceManagement;
using DeviceDescriptor = Cyteza.Ets.Sdk.Network.DeviceDescriptor;

namespace Cyteza.Ets.Sdk
{
  internal class ReconstructionSupport: IReconstructionSupport
  {
    public ImageSegments ReadDeviceImageByPlugin(ApplicationProgram applicationProgram, MaskVersion targetDeviceDescriptor, 
                                                 IAdditionalDeviceProperties additionalProperties, 
                                                DeviceAccessType deviceAccessType, DeviceManagement deviceManagement, IReconstructionImpl implementation)
    {
      // A null implementation is rejected before any Hawk object is created.
      if (implementation == null)
        throw new ArgumentException("implementation");

      HawkReconstructionSupport reconstructionSupport = new HawkReconstructionSupport();
      Hawk.TypeDefinitions.IDataProvider dataProvider = new Hawk.DeagleImpl.DataProviderDeagle(applicationProgram.DeagleObject.Root.EtsDatabase);

      // The descriptor takes the program's root, the target mask version id and the big
      // association table format flag; only its internal descriptor goes to Hawk.
      DeviceDescriptor deviceDescriptor = new DeviceDescriptor(applicationProgram.Root, targetDeviceDescriptor.Id, additionalProperties.BigAssociationTableFormat);

      // No device is passed to this method, so the adapter receives null for it, and callbacks
      // that hand a device to the SDK implementation pass null.
      var implementationAdapter = new ReconstructionImplAdapter(implementation, null, applicationProgram);

      // The Hawk segments that are read come back as SDK ImageSegments.
      return (reconstructionSupport.ReadDeviceImageByPlugin(dataProvider, applicationProgram.Id, deviceDescriptor.InternalDeviceDescriptor,
                                                            deviceAccessType.ToHawk(), deviceManagement.InternalHawkDeviceManagement, implementationAdapter)).ToSdk();
    }

    public ImageSegments ConstructDeviceImage(Device device, MaskVersion targetDeviceDescriptor, 
                                              IAdditionalDeviceProperties additionalProperties,
                                              DeviceAccessType deviceAccessType, IReconstructionImpl implementation)
    {
      if (implementation == null)
        throw new ArgumentException("implementation");

      HawkReconstructionSupport reconstructionSupport = new HawkReconstructionSupport();
      Hawk.TypeDefinitions.IDataProvider dataProvider = new Hawk.DeagleImpl.DataProviderDeagle(device.DeagleObject.Root.EtsDatabase);

      DeviceDescriptor deviceDescriptor = new DeviceDescriptor(device.Root, targetDeviceDescriptor.Id, additionalProperties.BigAssociationTableFormat);

      // Hardware2Program must be non-null here, because its ApplicationProgram gives the helper
      // adapter its program.
      var implementationAdapter = new ReconstructionImplAdapter(implementation, device, device.Hardware2Program.ApplicationProgram);

      // Hawk receives the device's DeagleObject, while the adapter keeps the SDK Device for
      // converting callbacks.
      return reconstructionSupport.ConstructDeviceImage(dataProvider, device.DeagleObject, deviceDescriptor.InternalDeviceDescriptor, 
                                                        deviceAccessType.ToHawk(), implementationAdapter).ToSdk();
    }

    public void ReconstructDeviceByPlugin(Device device, MaskVersion targetDeviceDescriptor, 
                                          IAdditionalDeviceProperties additionalProperties,
                                          DeviceAccessType deviceAccessType, ImageSegments imageRead, ReconstructDeviceOperation operation, 
                                          IReconstructionImpl implementation)
    {
      if (implementation == null)
        throw new ArgumentException("implementation");

      HawkReconstructionSupport reconstructionSupport = new HawkReconstructionSupport();
      Hawk.TypeDefinitions.IDataProvider dataProvider = new Hawk.DeagleImpl.DataProviderDeagle(device.DeagleObject.Root.EtsDatabase);

      DeviceDescriptor deviceDescriptor = new DeviceDescriptor(device.Root, targetDeviceDescriptor.Id, additionalProperties.BigAssociationTableFormat);

      var implementationAdapter = new ReconstructionImplAdapter(implementation, device, device.Hardware2Program.ApplicationProgram);

      // Nothing is returned here; the earlier image read and the operation are converted to Hawk
      // types before the call.
      reconstructionSupport.ReconstructDeviceByPlugin(dataProvider, device.DeagleObject, deviceDescriptor.InternalDeviceDescriptor, deviceAccessType.ToHawk(),
                                                      imageRead.ToHawk(), operation.ToHawk(), implementationAdapter);
    }

    /// <summary>
    /// Answers Hawk's helper callbacks by forwarding each one, with its arguments converted, to the
    /// ReconstructionHelper of the SDK implementation, read again on every call.
    /// </summary>
    private class ReconstructionHelperAdapter : Hawk.TypeDefinitions.IReconstructionHelper
    {
      private readonly IReconstructionImpl _sdkImpl;
      private readonly Device              _device;
      private readonly ApplicationProgram  _applicationProgram;

      public ReconstructionHelperAdapter(IReconstructionImpl sdkImpl, Device device, ApplicationProgram applicationProgram)
      {
        if (sdkImpl == null)
          throw new ArgumentException("sdkImpl");

        _sdkImpl = sdkImpl;
        _device = device;
        _applicationProgram = applicationProgram;
      }

      #region IReconstructionHelper Members

      public void ReportDifference(string text)
      {
        _sdkImpl.ReconstructionHelper.ReportDifference(text);
      }

      public void SetProgressPercent(double percent)
      {
        _sdkImpl.ReconstructionHelper.SetProgressPercent(percent);
      }

      public void SetProgressText(string text)
      {
        _sdkImpl.ReconstructionHelper.SetProgressText(text);
      }

      public void StdReconstructDevice(Hawk.TypeDefinitions.IDataProvider dataProvider,  object device, Hawk.TypeDefinitions.IDeviceDescriptor targetDeviceDescriptor, 
                                       Hawk.TypeDefinitions.DeviceAccessType deviceAccessType, Hawk.TypeDefinitions.HawkImageSegment[] imageRead, 
                                       Hawk.TypeDefinitions.ReconstructDeviceOperation operation)
      {
        // The stored SDK Device goes to the SDK helper in place of Hawk's device object, and the
        // descriptor is cast to the SDK DeviceDescriptor type.
        DeviceDescriptor deviceDescriptor = (DeviceDescriptor)targetDeviceDescriptor;
        _sdkImpl.ReconstructionHelper.StdReconstructDevice(_device, deviceDescriptor, deviceAccessType.ToSdk(), imageRead.ToSdk(), operation.ToSdk());
      }

      public Tuple<Hawk.TypeDefinitions.ImageAndProcedure, bool, ushort> StdSpecifyNextImageRead(Hawk.TypeDefinitions.IDataProvider dataProvider, object applicationProgram,
                                                                   Hawk.TypeDefinitions.IDeviceDescriptor targetDeviceDescriptor, Hawk.TypeDefinitions.DeviceAccessType deviceAccessType,
                                                                   Hawk.TypeDefinitions.HawkImageSegment[] imageReadSoFar)
      {
        DeviceDescriptor deviceDescriptor =  (DeviceDescriptor)targetDeviceDescriptor;

        MultiPassResult result = _sdkImpl.ReconstructionHelper.StdSpecifyNextImageRead(_applicationProgram, deviceDescriptor, deviceAccessType.ToSdk(), imageReadSoFar.ToSdk());

        // The SDK MultiPassResult becomes a Hawk tuple: the converted download procedure, whether
        // this is the last call, and the progress percentage.
        return Tuple.Create<Hawk.TypeDefinitions.ImageAndProcedure, bool, ushort>(result.DownloadProcedure.ToHawk(), result.LastCall, result.Percentage);
      }

      #endregion
    }

    /// <summary>
    /// Answers Hawk's reconstruction callbacks over an SDK IReconstructionImpl; one helper adapter
    /// is created at construction and the same instance is returned by ReconstructionHelper.
    /// </summary>
    internal class ReconstructionImplAdapter : Hawk.TypeDefinitions.IReconstructionImpl
    {
      private readonly IReconstructionImpl _sdkImpl;
      private readonly Device              _device;
      private readonly ReconstructionHelperAdapter _helper;

      public ReconstructionImplAdapter(IReconstructionImpl sdkImpl, Device device, ApplicationProgram applicationProgram)
      {
        if (sdkImpl == null)
          throw new ArgumentException("sdkImpl");

        _sdkImpl = sdkImpl;
        _device = device;
        _helper = new ReconstructionHelperAdapter(sdkImpl, device, applicationProgram);
      }

      #region IReconstructionImpl Members

      public void HandleMultiPassProcedure(Hawk.TypeDefinitions.ImageAndProcedure procedure)
      {
        if (procedure == null) 
          throw new ArgumentException("procedure");

        // The procedure is converted together with the stored device. The image the SDK returns is
        // written into the same Hawk object, which is how the result reaches Hawk, since the
        // method returns nothing.
        procedure.Image = _sdkImpl.HandleMultiPassProcedure(HawkTypeConversion.ToSdk(_device, procedure)).ToHawk();
      }

      public void HandlePreDownloadProcedure(Hawk.TypeDefinitions.ImageAndProcedure procedure)
      {
        if (procedure == null) 
          throw new ArgumentException("procedure");

        // The same write-back as the multi-pass case, for the pre-download procedure.
        procedure.Image = _sdkImpl.HandlePreDownloadProcedure(HawkTypeConversion.ToSdk(_device, procedure)).ToHawk();
      }

      public Hawk.TypeDefinitions.IReconstructionHelper ReconstructionHelper
      {
        get { return _helper; }
      }

      #endregion
    }
  }
}

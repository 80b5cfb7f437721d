using Cyteza.Ets.Sdk.Project;
using Cyteza.Ets.Sdk.Product;

namespace Cyteza.Ets.Sdk
{
  /// <summary>
  /// A helper class for obtaining SDK objects for given deagle objects.
  /// </summary>
  internal static class SdkObjectConverter
  {
    /// <summary>
    /// Gets the SDK object for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="deagleObject">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static DomObject GetSdkObjectForDomObject(Root root, Cyteza.Ets.ObjectModel.DomObject deagleObject)
    {
      if (deagleObject is Cyteza.Ets.ObjectModel.Project.Project)
      {
        return root.Projects[deagleObject];
      }
      
      if (deagleObject is Cyteza.Ets.ObjectModel.Project.Device)
      {
        return GetSdkDevice(root, (Cyteza.Ets.ObjectModel.Project.Device)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Product.CatalogItem)
      {
        return GetSdkCatalogItem(root, (Cyteza.Ets.ObjectModel.Product.CatalogItem)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference)
      {
        return GetSdkParameterInstanceRef(root, (Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference)
      {
        return GetSdkComObjectInstanceRef(root, (Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.GroupRange)
      {
        return GetSdkGroupRange(root, (Cyteza.Ets.ObjectModel.Project.GroupRange)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.GroupAddress)
      {
        return GetSdkGroupAddress(root, (Cyteza.Ets.ObjectModel.Project.GroupAddress)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.Area)
      {
        return GetSdkArea(root, (Cyteza.Ets.ObjectModel.Project.Area)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.Line)
      {
        return GetSdkLine(root, (Cyteza.Ets.ObjectModel.Project.Line)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.BuildingPart)
      {
        return GetSdkBuildingPart(root, (Cyteza.Ets.ObjectModel.Project.BuildingPart)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Project.Trade)
      {
        return GetSdkTrade(root, (Cyteza.Ets.ObjectModel.Project.Trade)deagleObject);
      }

      if (deagleObject is Cyteza.Ets.ObjectModel.Product.ApplicationProgram)
      {
        return GetSdkApplicationProgram(root, (Cyteza.Ets.ObjectModel.Product.ApplicationProgram)deagleObject);
      }

      return null;
    }

    /// <summary>
    /// Gets the SDK connector for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="deagleObject">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Connector GetSdkConnector(Root root, Cyteza.Ets.ObjectModel.Project.Connector deagleObject)
    {
      return (Connector)GetSdkComObjectInstanceRef(root, deagleObject.Parent).Connectors[deagleObject];
    }

    /// <summary>
    /// Gets the SDK com object instance ref for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="deagleObject">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static ComObjectInstanceRef GetSdkComObjectInstanceRef(Root root, Cyteza.Ets.ObjectModel.Project.CommunicationObjectInstanceReference deagleObject)
    {
      Device device = GetSdkDevice(root, deagleObject.Parent);
      return (ComObjectInstanceRef)device.ComObjectInstanceRefs[deagleObject];
    }

    /// <summary>
    /// Gets the SDK catalog item for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="catalogItem">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static CatalogItem GetSdkCatalogItem(Root root, Cyteza.Ets.ObjectModel.Product.CatalogItem catalogItem)
    {
      Manufacturer manufacturer = (Manufacturer)root.Manufacturers[catalogItem.ParentManufacturer];

      System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Product.CatalogSection> parentStack = new System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Product.CatalogSection>();
      for (Cyteza.Ets.ObjectModel.Product.CatalogSection section = catalogItem.Parent; section != null; section = section.CatalogSectionParent)
      {
        parentStack.Push(section);
      }

      CatalogSectionCollection collection = manufacturer.CatalogSections;
      CatalogSection catalogSection = null;
      while (parentStack.Count > 0)
      {
        catalogSection = (CatalogSection)collection[parentStack.Pop()];
        collection = catalogSection.CatalogSections;
      }

      return (CatalogItem)catalogSection.CatalogItems[catalogItem];
    }

    /// <summary>
    /// Gets the SDK parameter instance ref for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="parameterInstanceReference">The deagle parameter instance ref.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static ParameterInstanceRef GetSdkParameterInstanceRef(Root root, Cyteza.Ets.ObjectModel.Project.ParameterInstanceReference parameterInstanceReference)
    {
      Device device = GetSdkDevice(root, parameterInstanceReference.Parent);
      return (ParameterInstanceRef)device.ParameterInstanceRefs[parameterInstanceReference];
    }

    /// <summary>
    /// Gets the SDK installation for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="installation">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Installation GetSdkInstallation(Root root, Cyteza.Ets.ObjectModel.Project.Installation installation)
    {
      Project.Project project = (Project.Project)root.Projects[installation.Parent];
      return (Installation)project.Installations[installation];
    }

    /// <summary>
    /// Gets the SDK device for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="device">The deagle device.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Device GetSdkDevice(Root root, Cyteza.Ets.ObjectModel.Project.Device device)
    {
      Installation installation = GetSdkInstallation(root, device.ParentInstallation);
      return (Device)installation.AllDevices[device];
    }

    /// <summary>
    /// Gets the SDK group range for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="groupRange">The deagle group range.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static GroupRange GetSdkGroupRange(Root root, Cyteza.Ets.ObjectModel.Project.GroupRange groupRange)
    {
      Installation installation = GetSdkInstallation(root, groupRange.ParentInstallation);

      if (groupRange.ParentGroupRange == null)
      {
        return (GroupRange)installation.GroupRanges[groupRange];
      }

      System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.GroupRange> parentStack = new System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.GroupRange>();
      for (Cyteza.Ets.ObjectModel.Project.GroupRange range = groupRange; range != null; range = range.ParentGroupRange)
      {
        parentStack.Push(range);
      }

      GroupRangeCollection collection = installation.GroupRanges;
      GroupRange sdkRange = null;
      while (parentStack.Count > 0)
      {
        Cyteza.Ets.ObjectModel.Project.GroupRange range = parentStack.Pop();
        sdkRange = (GroupRange)collection[range];
        collection = sdkRange.GroupRanges;
      }

      return sdkRange;
    }

    /// <summary>
    /// Gets the SDK group address for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="groupAddress">The deagle group address.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static GroupAddress GetSdkGroupAddress(Root root, Cyteza.Ets.ObjectModel.Project.GroupAddress groupAddress)
    {
      GroupRange groupRange = GetSdkGroupRange(root, groupAddress.GroupRange);
      return (GroupAddress)groupRange.GroupAddresses[groupAddress];
    }

    /// <summary>
    /// Gets the SDK area for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="area">The deagle area.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Area GetSdkArea(Root root, Cyteza.Ets.ObjectModel.Project.Area area)
    {
      Installation installation = GetSdkInstallation(root, area.ParentInstallation);
      return (Area)installation.Areas[area];
    }

    /// <summary>
    /// Gets the SDK line for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="line">The deagle line object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Line GetSdkLine(Root root, Cyteza.Ets.ObjectModel.Project.Line line)
    {
      Area area = GetSdkArea(root, line.Parent);
      return (Line)area.Lines[line];
    }

    /// <summary>
    /// Gets the SDK building part for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="buildingPart">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static BuildingPart GetSdkBuildingPart(Root root, Cyteza.Ets.ObjectModel.Project.BuildingPart buildingPart)
    {
      Installation installation = GetSdkInstallation(root, buildingPart.ParentInstallation);

      System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.BuildingPart> parentStack = new System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.BuildingPart>();
      for (Cyteza.Ets.ObjectModel.Project.BuildingPart part = buildingPart.ParentBuildingPart; part != null; part = part.ParentBuildingPart)
      {
        parentStack.Push(part);
      }

      BuildingPartCollection collection = installation.Buildings;
      BuildingPart currentBuildingPart = null;
      while (parentStack.Count > 0)
      {
        Cyteza.Ets.ObjectModel.Project.BuildingPart part = parentStack.Pop();
        currentBuildingPart = (BuildingPart)collection[part];
        collection = currentBuildingPart.BuildingParts;
      }

      if (currentBuildingPart == null)
      {
        return (BuildingPart)installation.Buildings[buildingPart];
      }

      return (BuildingPart)currentBuildingPart.BuildingParts[buildingPart];
    }

    /// <summary>
    /// Gets the SDK trade for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="trade">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static Trade GetSdkTrade(Root root, Cyteza.Ets.ObjectModel.Project.Trade trade)
    {
      Installation installation = GetSdkInstallation(root, trade.ParentInstallation);

      System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.Trade> parentStack = new System.Collections.Generic.Stack<Cyteza.Ets.ObjectModel.Project.Trade>();
      for (Cyteza.Ets.ObjectModel.Project.Trade tr = trade.ParentTrade; tr != null; tr = tr.ParentTrade)
      {
        parentStack.Push(tr);
      }

      TradeCollection collection = installation.Trades;
      Trade currentTrade = null;
      while (parentStack.Count > 0)
      {
        Cyteza.Ets.ObjectModel.Project.Trade tr = parentStack.Pop();
        currentTrade = (Trade)collection[tr];
        collection = currentTrade.Trades;
      }

      if (currentTrade == null)
      {
        return (Trade)installation.Trades[trade];
      }

      return (Trade)currentTrade.Trades[trade];
    }

    /// <summary>
    /// Gets the SDK application program for a corresponding deagle object.
    /// </summary>
    /// <param name="root">The SDK root object.</param>
    /// <param name="applicationProgram">The deagle object.</param>
    /// <returns>The corresponding SDK object.</returns>
    internal static ApplicationProgram GetSdkApplicationProgram(Root root, Cyteza.Ets.ObjectModel.Product.ApplicationProgram applicationProgram)
    {
      Manufacturer manufacturer = (Manufacturer)root.Manufacturers[applicationProgram.Parent];
      return (ApplicationProgram)manufacturer.ApplicationPrograms[applicationProgram];
    }
  }
}

/*
 * Declares the contract for creating and maintaining links between channel members on floor plans,
 * and the LinkCreationStatus values a link attempt reports. A link joins two ChannelViewModel
 * members, and optional second-floor arguments let it span two floors. Link creation either
 * returns a status together with a warning text or returns the new LinkViewModel itself. The other
 * members cover setting up links from a domain, choosing presets, recursive selection,
 * compatibility checks, finding a channel's floor domain, naming multifloor links and deciding
 * removal.
 */
using System.Collections.Generic;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.UI.Design.Domains;
using System.Collections.ObjectModel;
using Welsaria.Omega.Core.Library.ChannelTypes;
using System.Windows;
using Welsaria.Omega.Core.Library;
using JaldeMex.Omega.UI.Design.Multifloor;
using JaldeMex.Omega.UI.Design.Controls;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    /// <summary>
    /// NotLinkable is the first member, so it is also the value of an unset LinkCreationStatus.
    /// </summary>
    public enum LinkCreationStatus
    {
        NotLinkable, // the channel member does not have formal or informal link capacities
        NotLinkableWithUserInformation, // the channel member does not have formal or informal link capacities
        DirectlyLinkable, // the channel can add a link without asking anything to the end user
        AddMember, // the link exists but select can be added
        UserChoiceRequired, // there are multiple links that can be reused
        NotCompatible, // incompatible, no link will be created
        Cancelled, // the user cancelled the link creation in the dialog window
        SingleLinkAllowed //the channel member have link capacities , but exactly one link maximum is allowed
    }

    public interface ILinkHelper
    {
        /// <summary>
        /// Because warning is an out parameter, every implementation must assign it before
        /// returning normally. The second floor and its point are optional and default to null and
        /// default(Point).
        /// </summary>
        LinkCreationStatus AddOrUpdateLink(Domain domain, FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint, bool isLinkToNode, out string warning, FloorViewModel secondFloor = null, Point secondFloorPoint = default(Point));
        /// <summary>
        /// Before adding a link, checks if the links are valid
        /// </summary>
        LinkCreationStatus CheckLinkCreation(FloorViewModel floor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, bool isLinkToNode);
        /// <summary>
        /// Unlike AddOrUpdateLink, this returns the LinkViewModel rather than a status.
        /// isMultifloorLink defaults to false, and it is passed separately from secondFloor.
        /// </summary>
        LinkViewModel AddNewLink(Welsaria.Omega.Core.Model.Domain domain,  FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint, bool isMultifloorLink = false, FloorViewModel secondFloor = null, Point secondFloorPoint = default(Point));
       /// <summary>
       /// Should only be called in response to the model validating the user's work so as to consider the completed link model valid 
       /// </summary>
        void InitializeLinks(Domain domain, ObservableCollection<ProductViewModel> allProducts, List<FloorViewModel> floors, Dictionary<int, LinkViewModel> previousLinkModels);

        /// <summary>
        /// The nullable bool gives three possible outcomes: true, false or null. Because preset is
        /// an out parameter, it is assigned on every normal return, so callers should read it
        /// according to the returned value.
        /// </summary>
        bool? ChoosePreset(IEnumerable<ChannelTypePreset> presets, IFunction function, out ChannelTypePreset preset);
        bool HasAutoPresetsAndNotLinked(IFunction function);

        /// <summary>
        /// Select all given link with associated function by recursive call to parent and child links
        /// </summary>
        /// <param name="function"></param>
        /// <param name="parentLink"></param>
        /// <returns> true If at least one other link was also changed</returns>
        bool SelectAllLink(IFunction function, LinkViewModel parentLink);

        /// <summary>
        /// The method returns nothing, so its result can reach callers only through the objects
        /// passed in, other side effects, or exceptions.
        /// </summary>
        void CheckLinkMemberCompatibility(ChannelViewModel sourceChannel, ProductViewModel destProduct, LinkViewModel destLink, IList<LinkViewModel> links);
      
        Domain GetFloorDomain(ChannelViewModel channelViewModel);
        /// <summary>
        /// The Domain argument is named building here, while other members take a floor-level
        /// Domain.
        /// </summary>
        string ComputeNextMultifloorLinkName(Domain building);

        bool IsLinkToBeRemoved(LinkViewModel link);
    }
}

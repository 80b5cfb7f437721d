/*
 * Decides whether two channels on a floor plan, or a channel and an existing link node, may be
 * connected, and then either creates a new link or adds a member to an existing one, possibly
 * across two floors. AddOrUpdateLink is the main path. It first runs AutoPresetWork, which may
 * apply a channel preset and asks the user when several presets fit. CheckLinkCreation then sorts
 * the pair into a LinkCreationStatus, and a switch sends it to CreateLink, CreateMultifloorLink,
 * AddMemberLink or AddMemberLinkToNode before a shared exit. Every change is made in two places:
 * on the LinkViewModel members listed in the floors' Links collections, and on the core Link
 * through LinkDesigner. CheckLinkMemberCompatibility writes the IsCompatible flags that
 * CheckLinkBetweenProducts reads later, and InitializeLinks rebuilds all view models from the
 * domain's core links.
 */
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using Welsaria.Omega.Core;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.Catalog;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Library.Products;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using JaldeMex.Omega.UI.Design.Controls.LinkAutoConnect;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.Services.Events;
using System.Windows.Controls;
using JaldeMex.Omega.Common.Controls;

namespace JaldeMex.Omega.UI.Design.OmegaProduct
{
    /// <summary>
    /// Keeps no link state of its own. It holds only the channel helper, used to refresh channels
    /// after a preset change, and the dialog service, used for prompts and error messages. All link
    /// state lives on the floor view models passed into each call.
    /// </summary>
    public class LinkHelper : ILinkHelper
    {
        /// <summary>
        /// Used only at the end of AutoPresetWork, to refresh the channel view models of the
        /// product whose function received a new preset.
        /// </summary>
        private IChannelHelper channelHelper;
        private IDialogService dialogService;       

        public LinkHelper(IChannelHelper channelHelper)
        {
            // Resolved once, at construction, from the service locator rather than passed in, so
            // the dialog service has to be registered before any LinkHelper is built.
            this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
            this.channelHelper = channelHelper;
        }

        /// <summary>
        /// Updates the compatibility of the LinkViewModel as well as its child ChannelViewModels according to their usage.
        /// Simple Lamp : 1 channel = 1 CT + 1 function
        /// Simple Switch : 1 channel = 1 CT + 1 function
        /// BG + Lighting load : 2 channels = 2 CT + 1 function
        /// BG + Ventilation load : 2 channels = 2 CT + 2 functions
        /// BG + Blinds : 2 channels = 2 CT + 1 function
        /// CDEC-S300 Cooling/Heating : 2 channels = 2 CT + 2 functions
        /// PC-S300 MAIN/Lighting load : 2 channels = 2 CT + 1 function
        /// PC-S300 MAIN/Blinds : 2 channels = 2 CT + 1 function
        /// </summary>
        /// <param name="sourceChannel"></param>
        /// <param name="destProduct"></param>
        /// <param name="destLink"></param>
        /// <param name="links"></param>
        public void CheckLinkMemberCompatibility(ChannelViewModel sourceChannel, ProductViewModel destProduct, LinkViewModel destLink, IList<LinkViewModel> links)
        {
            // Auto presets count only for a function that is not yet in any link. The value is
            // computed once and reused by both the link-bullet branch and the product branch
            // below.
            bool sourceHasAutoPresets = HasAutoPresetsAndNotLinked(sourceChannel.Function);

            // Both destLink and destProduct may be given. Each non-null one gets its own
            // IsCompatible flags updated independently, unless the early return below ends the
            // method first.
            if (destLink != null) // Link bullet
            {
                // The link bullet is compatible with channel belonging to no link
                if (links.FirstOrDefault(l => l.Members.Any(m => m.Function == sourceChannel.Function) && l.Members.Intersect(destLink.Members).Any()) != null)
                {
                    // A link that already holds the source function and shares a member with
                    // destLink means the source is already joined to this node. The bullet is then
                    // refused, and the return also skips the destProduct branch, whose flags keep
                    // their previous values.
                    destLink.IsCompatible = false;
                    return;
                }
                else
                {
                    if (sourceHasAutoPresets)
                    {
                        // The presets are judged against the destination's whole core link rather
                        // than against a single channel, because the source would join every
                        // member of that link.
                        List<ChannelTypePreset> compatiblePresets = LinkDesigner.FindCompatiblePresets(destLink.CoreLink, sourceChannel.Function).ToList();
                        // Assigned rather than or-ed, so a flag left over from an earlier check is
                        // replaced before the direct linkability test is or-ed in on the next
                        // step.
                        destLink.IsCompatible = compatiblePresets.Any();
                    }

                    // A source that is already a member never gains compatibility through this
                    // term. Without auto presets the flag comes only from this test; with them,
                    // either a compatible preset or plain linkability is enough.
                    destLink.IsCompatible |= !destLink.Members.Contains(sourceChannel) && LinkDesigner.IsLinkable(sourceChannel.Function, destLink.CoreLink, true);
                }
            }

            if (destProduct != null) // Product
            {
                // A load product contributes only its first channel and a device product
                // contributes all of its channels. A product with neither leaves the list empty,
                // so no flag is touched.
                List<ChannelViewModel> destChannels = new List<ChannelViewModel>();
                if (destProduct.Load != null)
                {
                    destChannels.Add(destProduct.Channels.First());
                }
                else if (destProduct.Device != null)
                {
                    destChannels = destProduct.Channels.ToList();
                }

                foreach (ChannelViewModel destChannel in destChannels)
                {
                    // A channel used in a scene is ruled out unless it is also flagged as both
                    // linkable and scene compatible. The continue skips the preset and linkability
                    // tests for it.
                    if (destChannel.IsInScene && !destChannel.IsLinkableAndSceneCompatible)
                    {
                        destChannel.IsCompatible = false;
                        continue;
                    }

                    // Source channel and destination channel belong to the same link
                    if (links.FirstOrDefault(l => l.Members.Any(m => m.Function == sourceChannel.Function) && l.Members.Any(m => m.Function == destChannel.Function)) != null)
                    {
                        // Not compatible
                        destChannel.IsCompatible = false;
                    }
                    else
                    {
                        // Presets are searched only when exactly one side still offers auto
                        // presets. The side without them supplies the reference function, and the
                        // other side's presets are searched against it. Example: source has
                        // presets and destination has none, so FindCompatiblePresets(destination,
                        // source) decides the flag.
                        bool destinationHasAutoPresets = HasAutoPresetsAndNotLinked(destChannel.Function);
                        if (sourceHasAutoPresets && !destinationHasAutoPresets)
                        {
                            List<ChannelTypePreset> compatiblePresets = LinkDesigner.FindCompatiblePresets(destChannel.Function, sourceChannel.Function).ToList();
                            destChannel.IsCompatible = compatiblePresets.Any();
                        }
                        else if (!sourceHasAutoPresets & destinationHasAutoPresets)
                        {
                            List<ChannelTypePreset> compatiblePresets = LinkDesigner.FindCompatiblePresets(sourceChannel.Function, destChannel.Function).ToList();
                            destChannel.IsCompatible = compatiblePresets.Any();
                        }

                        // Direct linkability is or-ed in, so either a matching preset or a plainly
                        // linkable pair is enough to mark the destination channel compatible.
                        destChannel.IsCompatible |= LinkDesigner.IsLinkable(sourceChannel.Function, destChannel.Function, true);
                    }
                }
            }
        }

        public bool HasAutoPresetsAndNotLinked(IFunction function)
        {
            // By De Morgan's law this is true only when the function is in no link and
            // LinkDesigner reports auto presets for it. A function that is already linked never
            // offers presets to any caller.
            return !(function.IsInLink() || !LinkDesigner.HasAutoPresets(function));
        }

        /// <summary>
        /// Checks whether it is possible to link the two channel members given in parameters.
        /// </summary>
        /// <param name="floor"></param>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember"></param>
        /// <returns></returns>
        public LinkCreationStatus CheckLinkCreation(FloorViewModel floor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, bool isLinkToNode)
        {
            if (firstChannelMember == null || secondChannelMember == null)
            {
                // A missing channel on either side gives NotLinkable instead of throwing.
                return LinkCreationStatus.NotLinkable;
            }

            if (firstChannelMember == secondChannelMember && !isLinkToNode)
            {
                // The same channel on both ends is refused between products. For a node link it is
                // allowed, because CheckLinkProductToNode compares only the first channel with
                // floor.SelectedLink.
                return LinkCreationStatus.NotLinkable;
            }

            // For a node link, a Fieldbus channel whose Id already appears in any link on this
            // floor is reported as SingleLinkAllowed. AddOrUpdateLink handles that status like
            // NotLinkable, so nothing is created.
            if(isLinkToNode && floor.Links.Any(l => l.Members.Any(m =>
            m.ParentDevice.BusType == BusType.Fieldbus && m.Id == firstChannelMember.Id)))
            {
                return LinkCreationStatus.SingleLinkAllowed;
            }
            // This has to run before the checks that follow, because CheckLinkProductToNode and
            // GetLinkCreationStatus branch on EffectiveDirection, and this call writes that value
            // on the channel view models.
            DefineEffectiveDirectionFunctionalChannel(firstChannelMember, secondChannelMember);
            // A node link is checked against the floor's currently selected link. A pair of
            // products is checked against each other and against the floor's existing links.
            return isLinkToNode ? CheckLinkProductToNode(firstChannelMember, floor.SelectedLink, floor.Links) : CheckLinkBetweenProducts(firstChannelMember, secondChannelMember, floor.Links);
        }

        /// <summary>
        /// This method allow us to know which is the "real" direction of the functional channel in a link between two ProductViewModel.
        /// Only if one of the functional channel has an Effective Direction = BIDIRECTIONAL.
        /// As example:
        /// The 2 products we are linking are:
        /// Product1 with a functional Channel with direction "Bidirectional". (Lighting Load)
        /// Product2 with a functional Channel with direction "Input" (Simple Lamp)
        /// 
        /// knowing that, we can say that the effactive direction of the Product1 FunctionalChannel that we are linking is "Output" (Lighting Load -> Simple Lamp)
        /// </summary>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember"></param>
        private void DefineEffectiveDirectionFunctionalChannel(ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember)
        {
            // Only a BIDIRECTIONAL side has its EffectiveDirection rewritten, to the opposite of
            // the other side's declared direction. Example: BIDIRECTIONAL paired with INPUT
            // becomes OUTPUT. If both sides are BIDIRECTIONAL, EffectiveDirection keeps whatever
            // value it already had.
            if (firstChannelMember.Function.Direction == FunctionDirection.BIDIRECTIONAL)
            {
                if (secondChannelMember.Function.Direction == FunctionDirection.INPUT)
                {
                    firstChannelMember.EffectiveDirection = FunctionDirection.OUTPUT;
                }
                else if (secondChannelMember.Function.Direction == FunctionDirection.OUTPUT)
                {
                    firstChannelMember.EffectiveDirection = FunctionDirection.INPUT;
                }
            }
            
            // The comparison uses the first member's declared Function.Direction, not the
            // EffectiveDirection possibly set above, so the two blocks give the same result in
            // either order.
            if (secondChannelMember.Function.Direction == FunctionDirection.BIDIRECTIONAL)
            {
                if (firstChannelMember.Function.Direction == FunctionDirection.INPUT)
                {
                    secondChannelMember.EffectiveDirection = FunctionDirection.OUTPUT;
                }
                else if (firstChannelMember.Function.Direction == FunctionDirection.OUTPUT)
                {
                    secondChannelMember.EffectiveDirection = FunctionDirection.INPUT;
                }
            }
        }

        /// <summary>
        /// Checks whether it is possible to link a channel member with a link.
        /// </summary>
        /// <param name="channelMember"></param>
        /// <param name="selectedLink"></param>
        /// <param name="links"></param>
        /// <returns></returns>
        private LinkCreationStatus CheckLinkProductToNode(ChannelViewModel channelMember, LinkViewModel selectedLink, IEnumerable<LinkViewModel> links)
        {
            // A channel already in a link that shares members with the selected node gives
            // NotLinkable. selectedLink is dereferenced here, so it has to be non-null on this
            // path.
            if (links.FirstOrDefault(l => l.Members.Contains(channelMember) && l.Members.Intersect(selectedLink.Members).Any()) != null)
            {
                return LinkCreationStatus.NotLinkable;
            }

            // Branches on the direction set by DefineEffectiveDirectionFunctionalChannel. Any
            // value outside the three known directions throws NotSupportedException.
            switch (channelMember.EffectiveDirection)
            {
                case FunctionDirection.INPUT:
                    // A failed test returns NotLinkableWithUserInformation, which makes
                    // AddOrUpdateLink show the incompatible-link dialog instead of failing
                    // silently.
                    return LinkDesigner.IsLinkable(channelMember.Function, selectedLink.CoreLink, true) ? LinkCreationStatus.AddMember : LinkCreationStatus.NotLinkableWithUserInformation;

                case FunctionDirection.OUTPUT:
                    // An output on a load product is tested through its Load against the core link
                    // and must not already be a member. Otherwise an output on a bus device is
                    // tested through its function. A product with neither reaches the
                    // user-information status.
                    if (!selectedLink.Members.Contains(channelMember) && channelMember.Function != null && channelMember.ParentDevice.Load != null && LinkDesigner.IsLinkable(channelMember.ParentDevice.Load, selectedLink.CoreLink, true))
                    {
                        return LinkCreationStatus.AddMember;
                    }
                    else if (channelMember.ParentDevice.Device != null && LinkDesigner.IsLinkable(channelMember.Function, selectedLink.CoreLink, true))
                    {
                        return LinkCreationStatus.AddMember;
                    }
                    return LinkCreationStatus.NotLinkableWithUserInformation;
                           
                case FunctionDirection.BIDIRECTIONAL:
                    return LinkDesigner.IsLinkable(channelMember.Function, selectedLink.CoreLink, true) ? LinkCreationStatus.AddMember : LinkCreationStatus.NotLinkableWithUserInformation;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Checks whether it is possible to link the two channel members given in parameters.
        /// </summary>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember"></param>
        /// <param name="links"></param>
        /// <returns></returns>
        private LinkCreationStatus CheckLinkBetweenProducts(ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, IEnumerable<LinkViewModel> links)
        {
            // The order matters. First comes NotCompatible for a pair LinkDesigner rejects
            // outright, then NotLinkable when IsCompatible was cleared by the last compatibility
            // pass, then NotLinkable when both channels already share one link.
            if (!LinkDesigner.IsLinkable(firstChannelMember.Function, secondChannelMember.Function, true))
            {
                return LinkCreationStatus.NotCompatible;
            }
            if (!secondChannelMember.IsCompatible)
            {
                return LinkCreationStatus.NotLinkable;
            }

            if (links.FirstOrDefault(l => l.Members.Contains(firstChannelMember) && l.Members.Contains(secondChannelMember)) != null)
            {
                return LinkCreationStatus.NotLinkable;
            }

            // Two inputs or two outputs, judged by declared direction, are refused with a message
            // to the user. Pairs where either side is BIDIRECTIONAL go on to
            // GetLinkCreationStatus.
            if (firstChannelMember.Function.Direction == FunctionDirection.INPUT && secondChannelMember.Function.Direction == FunctionDirection.INPUT)
            {
                return LinkCreationStatus.NotLinkableWithUserInformation;
            }

            if (firstChannelMember.Function.Direction == FunctionDirection.OUTPUT && secondChannelMember.Function.Direction == FunctionDirection.OUTPUT)
            {
                return LinkCreationStatus.NotLinkableWithUserInformation;
            }

            // Uses the effective directions together with each member's linked state, where scene
            // links are not counted as links.
            return GetLinkCreationStatus(firstChannelMember.EffectiveDirection, firstChannelMember.IsLinkedExcludingSceneLink(),
                secondChannelMember.EffectiveDirection, secondChannelMember.IsLinkedExcludingSceneLink());
        }

        /// <summary>
        /// A decision table keyed on the first member's effective direction. Two unlinked members
        /// always give DirectlyLinkable. Example: first OUTPUT and linked with second INPUT and
        /// linked gives AddMember, while first OUTPUT and linked with second unlinked gives
        /// UserChoiceRequired.
        /// </summary>
        private LinkCreationStatus GetLinkCreationStatus(FunctionDirection firstMemberDirection, bool firstMemberIsLinked, FunctionDirection secondMemberDirection, bool secondMemberIsLinked)
        {
            if (firstMemberDirection == FunctionDirection.INPUT)
            {
                if (!firstMemberIsLinked)
                {
                    if (!secondMemberIsLinked)
                    {
                        return LinkCreationStatus.DirectlyLinkable;
                    }
                    else
                    {
                        // An unlinked input facing a linked partner could join that link or start
                        // a new one, so the user is asked.
                        return LinkCreationStatus.UserChoiceRequired;
                    }
                }
                else
                {
                    // A linked input always takes the other member into its own link, whatever
                    // state the second member is in.
                    return LinkCreationStatus.AddMember;
                }
            }
            else if (firstMemberDirection == FunctionDirection.OUTPUT)
            {
                if (!firstMemberIsLinked)
                {
                    if (!secondMemberIsLinked)
                    {
                        return LinkCreationStatus.DirectlyLinkable;
                    }
                    else
                    {
                        // An unlinked output facing a linked partner joins the partner's existing
                        // link without asking.
                        return LinkCreationStatus.AddMember;
                    }
                }
                else
                {
                    // Only a linked input partner lets a linked output be merged without asking. A
                    // linked output or bidirectional partner needs the user's choice.
                    if (secondMemberDirection == FunctionDirection.INPUT && secondMemberIsLinked)
                    {
                        return LinkCreationStatus.AddMember;
                    }
                    else
                    {
                        return LinkCreationStatus.UserChoiceRequired;
                    }
                }
            }
            else if (firstMemberDirection == FunctionDirection.BIDIRECTIONAL)
            {
                // A bidirectional first member gives DirectlyLinkable only when both sides are
                // unlinked. Every other combination asks the user.
                if (!firstMemberIsLinked)
                {
                    if (!secondMemberIsLinked)
                    {
                        return LinkCreationStatus.DirectlyLinkable;
                    }
                    else
                    {
                        return LinkCreationStatus.UserChoiceRequired;
                    }
                }
                else
                {
                    return LinkCreationStatus.UserChoiceRequired;
                }
            }

            // Cannot be reached for the three known directions. Any other direction value throws.
            throw new NotSupportedException("");
        }

        /// <summary>
        /// Create a new link between 2 channel members given in parameters.
        /// The link is added to the 2 floors in parameters.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="firstFloor"></param>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember"></param>
        /// <param name="firstFloorPoint"></param>
        /// <returns></returns>
        private bool CreateLink(Domain domain, FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint)
        {
            firstChannelMember = new ChannelViewModel(firstChannelMember.Function, firstChannelMember.ParentDevice);
            // Both members are replaced by new ChannelViewModel instances built from the same
            // function and parent device. The new link therefore holds its own view-model objects,
            // not the ones passed in by the caller.
            secondChannelMember = new ChannelViewModel(secondChannelMember.Function, secondChannelMember.ParentDevice);

            // AddNewLink returns null when a member fails the linkability recheck, after the core
            // link has been deleted. Only a non-null result is added to the floor, and the boolean
            // reports which case occurred.
            LinkViewModel link = AddNewLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint);
            if (link != null)
            {
                // A single-floor link is listed only on the first floor.
                firstFloor.Links.Add(link);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Create a new link between 2 channel members given in parameters.
        /// The link is created on currentFloor. The link is completed with the multifloor part thanks to the channel on the second floor.
        /// The link is added to the 2 floors in parameters.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="firstFloor"></param>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember">non null</param>
        /// <param name="firstFloorPoint"></param>
        /// <param name="secondFloor"></param>
        /// <param name="secondFloorPoint"></param>
        /// <returns></returns>
        private bool CreateMultifloorLink(Domain domain, FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint, FloorViewModel secondFloor, Point secondFloorPoint)
        {
            firstChannelMember = new ChannelViewModel(firstChannelMember.Function, firstChannelMember.ParentDevice);
            // The same copying as in CreateLink: the multifloor link gets new channel view models
            // for both members.
            secondChannelMember = new ChannelViewModel(secondChannelMember.Function, secondChannelMember.ParentDevice);

            LinkViewModel link = AddNewLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint, true, secondFloor, secondFloorPoint);
            if (link != null)
            {
                firstFloor.Links.Add(link);
                // The same LinkViewModel instance is added to both floors, so a change made
                // through either floor shows on both.
                secondFloor.Links.Add(link);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Create a new link between 2 channel members given in parameters.
        /// The link is created on firstFloor. The link is completed with the multifloor part (secondFloor) thanks to the channel on the second floor.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="firstFloor"></param>
        /// <param name="firstChannelMember"></param>
        /// <param name="secondChannelMember"></param>
        /// <param name="firstFloorPoint"></param>
        /// <returns></returns>
        public LinkViewModel AddNewLink(Domain domain, FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint, bool isMultifloorLink = false, FloorViewModel secondFloor = null, Point secondFloorPoint = new Point())
        {
            // Create CoreLink
            LinkViewModel linkViewModel = firstFloor.SelectedLink;
            // The view model filled in is the second floor's selected link when a second floor is
            // given, and otherwise the first floor's. That existing object is filled and returned
            // rather than a new one being created.
            if (secondFloor != null)
            {
                linkViewModel = secondFloor.SelectedLink;
            }
            // The core link exists in the domain from this point on, so every failure path below
            // removes it again through RemoveUnCompatibleLink before returning null.
            Link link = LinkDesigner.CreateLink(domain, "Link");
            // Add the 2 given members
            var channels = new List<ChannelViewModel>();

            channels.Add(firstChannelMember);
            channels.Add(secondChannelMember);

            // Members are rechecked and added one at a time against the growing core link. The
            // second member is therefore tested against a link that already contains the first,
            // not against an empty link.
            foreach (ChannelViewModel channel in channels)
            {
                // A bus function is rechecked, then added to the view model and wrapped in a
                // BusLinkMember on the core link. A failure deletes the core link, clears the
                // first floor's SelectedLink and returns null.
                if (channel.Function is BusFunction)
                {
                    // Check compatibility again
                    if (linkViewModel != null && LinkDesigner.IsLinkable(channel.Function, link, true))
                    {
                        linkViewModel.Members.Add(channel);
                        LinkDesigner.AddConnectionMember(link, new BusLinkMember(channel.BusFunction), true);
                    }
                    else
                    {
                        RemoveUnCompatibleLink(firstFloor, link, domain);
                        return null;
                    }
                }

                // A power device function is wrapped in a PowerLinkMember. A function that is
                // neither a bus function nor a power device adds no member and causes no failure.
                if (channel.Function is PowerDevice)
                {
                    if (LinkDesigner.IsLinkable(channel.Function, link, true))
                    {
                        linkViewModel.Members.Add(channel);
                        LinkDesigner.AddConnectionMember(link, new PowerLinkMember((PowerDevice)channel.Function), true);
                    }
                    else
                    {
                        RemoveUnCompatibleLink(firstFloor, link, domain);
                        return null;
                    }
                }
            }

            // For a multifloor link the node view model sits at the second floor's point. The core
            // link is mapped on each floor at that floor's own point, renamed to the view model's
            // MultifloorLinkNodeId, and saved with ModifyLink.
            if (isMultifloorLink)
            {
                linkViewModel.X = secondFloorPoint.X;
                linkViewModel.Y = secondFloorPoint.Y;

                LinkDesigner.SetMap(link, firstFloor.Floor, firstFloorPoint.X, firstFloorPoint.Y, true, null);

                // Add multifloor information to the link
                if (secondFloor != null)
                {
                    LinkDesigner.SetMap(link, secondFloor.Floor, secondFloorPoint.X, secondFloorPoint.Y, true, null);
                    link.Name = linkViewModel.MultifloorLinkNodeId;
                    LinkDesigner.ModifyLink(link);
                }
            }
            else
            {
                // A single-floor link puts both the node position and the core link's map entry at
                // the first floor's point.
                linkViewModel.X = firstFloorPoint.X;
                linkViewModel.Y = firstFloorPoint.Y;
                LinkDesigner.SetMap(link, firstFloor.Floor, firstFloorPoint.X, firstFloorPoint.Y, true, null);
            }
            // CoreLink is set last, after membership and map placement have succeeded, so a failed
            // attempt leaves CoreLink unchanged.
            linkViewModel.CoreLink = link;
            return linkViewModel;
        }
        public LinkCreationStatus AddOrUpdateLink(Domain domain, FloorViewModel firstFloor, ChannelViewModel firstChannelMember, ChannelViewModel secondChannelMember, Point firstFloorPoint, bool isLinkToNode, out string warning, FloorViewModel secondFloor = null, Point secondFloorPoint = new Point())
        {
            // warning stays empty unless exactly one preset was applied automatically.
            warning = string.Empty;

            bool isMultifloorLinkCreation = secondFloor != null;
            // A multifloor link takes its preset context from the second floor's links, because
            // the destination channel lives there.
            ObservableCollection<LinkViewModel> destinationLinks = ( secondFloor != null) ? secondFloor.Links : firstFloor.Links;

           // Runs before CheckLinkCreation because applying a preset changes the functions that
           // the linkability checks then read.
           var resultAutoPreset = AutoPresetWork(firstChannelMember, secondChannelMember, firstFloor.SelectedLink, destinationLinks, isLinkToNode);
            bool isSinglePreset = resultAutoPreset.Item3;
            if(isSinglePreset)
            {
                var Result = resultAutoPreset.Item2?.BusFunction;
                // The warning names the applied preset and channel through their
                // LocalizationManager labels. Null labels are passed when no channel was modified.
                warning = String.Format(JaldeMex.Omega.UI.Design.Resources.Resources_Design.txtSinglePresetApplied, Result != null ? LocalizationManager.Label(Result.Preset) : null, Result != null ? LocalizationManager.Label(Result.Channel) : null);
            }

            // Item1 is null only when the user closed the preset chooser without choosing or
            // skipping. A skip returns false, which does not cancel, so the link check still runs
            // on the unchanged channels.
            if (resultAutoPreset.Item1 == null)
            {
                return LinkCreationStatus.Cancelled;
            }

            // Classifies the pair after any preset change. Each branch of the switch below either
            // acts or informs the user, and then jumps to the shared exit.
            LinkCreationStatus result = CheckLinkCreation(firstFloor, firstChannelMember, secondChannelMember, isLinkToNode);
            switch (result)
            {
                case LinkCreationStatus.NotLinkableWithUserInformation:
                    dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorUncompatibleLink, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorModalTitle);
                    // After the dialog, control jumps to the shared exit, which returns the same
                    // status.
                    goto case LinkCreationStatus.NotLinkable;

                case LinkCreationStatus.DirectlyLinkable:
                    // A failed creation shows an error, but the method still returns
                    // DirectlyLinkable.
                    if(!isMultifloorLinkCreation)
                    {
                        if (!CreateLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint))
                        {
                            dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.msgErrorCannotCreateLink, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorModalTitle);
                        }
                    }
                    else
                    {
                        if (!CreateMultifloorLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint, secondFloor, secondFloorPoint))
                        {
                            dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.msgErrorCannotCreateLink, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorModalTitle);
                        }
                    }
                    goto case LinkCreationStatus.NotLinkable;

                case LinkCreationStatus.AddMember:
                    // A multifloor addition takes priority over a node addition. A plain pair on
                    // one floor joins whichever member is already in a link.
                    if (isMultifloorLinkCreation)
                    {
                        AddMemberLink(domain, firstChannelMember, secondChannelMember, firstFloor, secondFloor, isMultifloorLink: true, firstFloorPoint: firstFloorPoint, secondFloorPoint: secondFloorPoint);
                    }
                    else if (isLinkToNode)
                    {
                        AddMemberLinkToNode(firstChannelMember, firstFloor.SelectedLink);
                    }
                    else
                    {
                        AddMemberLink(domain, firstChannelMember, secondChannelMember, firstFloor, secondFloor, isMultifloorLink: false);
                    }
                    goto case LinkCreationStatus.NotLinkable;

                case LinkCreationStatus.UserChoiceRequired:
                    // Across floors no question is asked and a new multifloor link is created. On
                    // one floor, Yes extends the existing link and No creates a separate new link
                    // between the two channels.
                    if (isMultifloorLinkCreation)
                    {
                        if (!CreateMultifloorLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint, secondFloor, secondFloorPoint))
                        {
                            dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorUncompatibleLink, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorModalTitle);
                        }
                    }
                    else
                    {
                        UserInputResult userResult = dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.msgAddLinkToExistingModalLabel, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.msgAddLinkToExistingModalLabelTitle, buttons: DialogServiceButtons.YesNo, icon: DialogServiceIcon.Exclamation);
                        if (userResult == UserInputResult.Yes)
                        {
                            if (isLinkToNode)
                            {
                                // For a node link, the channel that is already in a link is the
                                // one added to the selected node. If neither channel is linked,
                                // nothing changes.
                                if (firstChannelMember.Function.IsInLink())
                                {
                                    AddMemberLinkToNode(firstChannelMember, firstFloor.SelectedLink);
                                }
                                else if (secondChannelMember.Function.IsInLink())
                                {
                                    AddMemberLinkToNode(secondChannelMember, firstFloor.SelectedLink);
                                }
                            }
                            else
                            {
                                AddMemberLink(domain, firstChannelMember, secondChannelMember, firstFloor, secondFloor, isMultifloorLink: false);
                            }
                        }
                        else
                        {
                            if (!CreateLink(domain, firstFloor, firstChannelMember, secondChannelMember, firstFloorPoint))
                            {
                                dialogService.ShowDialog(JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorUncompatibleLink, isModal: true, dialogTitle: JaldeMex.Omega.UI.Design.Resources.Resources_Design.errorModalTitle);
                            }
                        }
                    }
                    goto case LinkCreationStatus.NotLinkable;

                case LinkCreationStatus.NotLinkable:
                case LinkCreationStatus.NotCompatible:
                    {
                        // Every case ends here. When a preset changed a channel on a single floor
                        // while a product was selected, a selection message points the interface
                        // at the modified channel and its product.
                        if (resultAutoPreset.Item2 != null && !isMultifloorLinkCreation && firstFloor.SelectedProduct != null)
                        {
                            EventAggregator.Instance.Publish(new UpdateSelectedItemEventMessage()
                                {
                                    Channel = resultAutoPreset.Item2, Product = resultAutoPreset.Item2.ParentDevice
                                });
                        }

                        // Returns the classified status, not whether the chosen action succeeded.
                        return result;
                    }
                case LinkCreationStatus.SingleLinkAllowed:
                    // Treated like NotLinkable: nothing is created.
                    goto case LinkCreationStatus.NotLinkable;
                default:
                    // Only reached by a status value that this switch does not name.
                    throw new NotSupportedException(string.Format("The LinkCreationStatus {0} is not supported", result));
            }
        }

        /// <summary>
        /// Applies AutoPreset configuration if necessary.
        /// Checks if the sourceChannel or destChannel has multiple AutoPresets available.
        /// If so, prompt the user to select one among those AutoPresets.
        /// Apply this AutoPreset to allow to link both channels.
        /// </summary>
        /// <param name="sourceChannel"></param>
        /// <param name="destChannel"></param>
        /// <param name="destLink"></param>
        /// <returns>Item1 : Needed to know if we have to skip this action.(Yes/No/Skip)
        /// Item2/Item3 : Needed to know if we have multiple presets or only one, in order to
        /// select the right channel of the object, and return a warning that indicates which preset was used to configure the channel.
        /// </returns>
        private Tuple<bool?, ChannelViewModel,bool> AutoPresetWork(ChannelViewModel sourceChannel, ChannelViewModel destChannel, LinkViewModel destLink, IList<LinkViewModel> links, bool isLinkToNode)
        {
            // Item3 is set only when exactly one compatible preset exists and is applied without
            // asking the user.
            bool isSinglePreset = false;
            bool sourceHasAutoPresets = HasAutoPresetsAndNotLinked(sourceChannel.Function);
           var compatiblePresets = new List<ChannelTypePreset>();
            IFunction functionToModify = null;
            ChannelViewModel channelViewModelToModify = null;
            // For a node link the source channel is the only candidate, and its presets are
            // matched against the node's core link.
            if (isLinkToNode && destLink != null)
            {
                if (sourceHasAutoPresets)
                {
                    functionToModify = sourceChannel.Function;
                    channelViewModelToModify = sourceChannel;
                    compatiblePresets = LinkDesigner.FindCompatiblePresets(destLink.CoreLink, functionToModify).ToList();
                }
            }

            // A destination channel overrides the node choice above. Presets are searched only
            // when exactly one side still offers auto presets, and that side's function is the one
            // to be modified.
            if (destChannel != null)
            {
                bool destinationHasAutoPresets = HasAutoPresetsAndNotLinked(destChannel.Function);
                if (sourceHasAutoPresets && !destinationHasAutoPresets)
                {
                    functionToModify = sourceChannel.Function;
                    channelViewModelToModify = sourceChannel;
                    // A destination that is already linked may need matching against its whole
                    // link instead of against its single function.
                    if (destChannel.Function.IsInLink())
                    {
                        // Check if the destChannel belongs to an include link or a scene link
                        if(destChannel.Function.GetLinks().FirstOrDefault(l => l.LinkType == LinkType.Include) != null)
                        {
                            // When the destination function has an Include link, presets are matched
                            // against the view-model link that holds destChannel's function. links has to
                            // contain such a link, because First throws otherwise.
                            var destinationLink = links.First(l => l.Members.Any(m => m.Function == destChannel.Function));
                            compatiblePresets = LinkDesigner.FindCompatiblePresets(destinationLink.CoreLink, functionToModify).ToList();
                        }
                        else
                        {
                            // Otherwise the destination function alone is the reference for the
                            // preset search.
                            compatiblePresets = LinkDesigner.FindCompatiblePresets(destChannel.Function, functionToModify).ToList();
                        }
                    }
                    else
                    {
                        compatiblePresets = LinkDesigner.FindCompatiblePresets(destChannel.Function, functionToModify).ToList();
                    }
                }
                else if (!sourceHasAutoPresets && destinationHasAutoPresets)
                {
                    functionToModify = destChannel.Function;
                    channelViewModelToModify = destChannel;
                    // Mirrors the destination case, with the source channel as the reference.
                    if (sourceChannel.Function.IsInLink())
                    {
                        // Check if the sourceChannel belongs to an include link or a scene link
                        if (sourceChannel.Function.GetLinks().FirstOrDefault(l => l.LinkType == LinkType.Include) != null)
                        {
                            // The source's whole link is the reference. links has to contain a
                            // link holding the source function, because First throws otherwise.
                            var sourceLink = links.First(l => l.Members.Any(m => m.Function == sourceChannel.Function));
                            compatiblePresets = LinkDesigner.FindCompatiblePresets(sourceLink.CoreLink, functionToModify).ToList();
                        }
                        else
                        {
                            compatiblePresets = LinkDesigner.FindCompatiblePresets(sourceChannel.Function, functionToModify).ToList();
                        }

                    }
                    else
                    {
                        compatiblePresets = LinkDesigner.FindCompatiblePresets(sourceChannel.Function, functionToModify).ToList();
                    }
                }
            }

            // No AutoPresets available
            if (compatiblePresets.Count == 0)
            {
                // With no compatible presets, linking goes ahead with the channels unchanged, and
                // no warning or reselection follows.
                return new Tuple<bool?, ChannelViewModel,bool>(true, null,false);
            }

            // No channel to configure
            if (functionToModify == null)
            {
                // Linking also goes ahead when neither side was chosen for modification.
                return new Tuple<bool?, ChannelViewModel, bool>(true, null, false);
            }

            ChannelTypePreset selectedPreset;
            // A single preset is applied without asking and flagged so AddOrUpdateLink can warn
            // the user. Two or more presets open the chooser.
            if (compatiblePresets.Count == 1)
            {
                selectedPreset = compatiblePresets.First();
                isSinglePreset = true;
            }
            else
            {
                // Show the AutoPresets UI
                bool? result = ChoosePreset(compatiblePresets, functionToModify, out selectedPreset);
                // A skip (false) and a cancel (null) both return early without applying any
                // preset, and pass the user's answer back in Item1.
                if (!result.GetValueOrDefault())
                {
                    return new Tuple<bool?, ChannelViewModel,bool>(result, null,false);
                }
            }

            // There is nothing to apply when no preset was chosen or the chosen one is already the
            // function's current preset. Item2 is then null, so no warning and no reselection
            // follow.
            if (selectedPreset == null || functionToModify.Preset == selectedPreset)
            {
                // Ok
                return new Tuple<bool?, ChannelViewModel, bool>(true, null,false);
            }

            // The activation processor is built from the function's device, cast to the bus or
            // power type that matches its FunctionType. ApplyPreset and TryUpdateChannels receive
            // the same processor.
            ActivationProcessor activationProcessor = functionToModify.FunctionType == FunctionType.Bus ?
                                                  new ActivationProcessor((BusDevice)functionToModify.Device) :
                                                  new ActivationProcessor((PowerDevice)functionToModify.Device);

            BusFunctionDesigner.ApplyPreset(functionToModify, selectedPreset, activationProcessor, true);
            // The first argument tells the channel helper whether the modified function is a power
            // function.
            channelHelper.TryUpdateChannels(functionToModify.FunctionType == FunctionType.Power, channelViewModelToModify.ParentDevice, activationProcessor);
          
            // Preset has been modified
            return new Tuple<bool?, ChannelViewModel, bool>(true,  channelViewModelToModify, isSinglePreset);
        }

        public bool? ChoosePreset(IEnumerable<ChannelTypePreset> presets, IFunction function, out ChannelTypePreset preset)
        {
            // The control is seeded with the function's current preset and with the device and
            // function names.
            LinkAutoPresetControl userControl = new LinkAutoPresetControl(presets, function.Preset,
                                                            function.Device.Name, function.Name);

            dialogService.ShowDialog(userControl, userControl, isModal: true, title: JaldeMex.Omega.UI.Design.Resources.Resources_Design.titleAutoPresetLinkCreation, smallMessage: "", message: "");

            // A No result gives no preset. It returns false when the user skipped and null for any
            // other No, which AddOrUpdateLink treats as Cancelled.
            if (userControl.Result == DialogButtonResult.No)
            {
                preset = null;
                return userControl.Skipped ? false : (bool?)null;
            }

            // Any result other than No is read as a choice, so SelectedPreset is expected to be
            // set at this point.
            preset = userControl.SelectedPreset.ChannelTypePreset;
            return true;
        }

        /// <summary>
        /// Try to add links to the given node.
        /// </summary>
        /// <param name="channelMember"></param>
        /// <param name="selectedLink"></param>
        private void AddMemberLinkToNode(ChannelViewModel channelMember, LinkViewModel selectedLink)
        {
            // Only add new members
            if (selectedLink != null && selectedLink.Members.Any(m => m.Function == channelMember.Function))
            {
                // A function that is already among the node's members is not added a second time.
                return;
            }

            // Device products join as bus members and load products as power members. Both are
            // checked with the channel's function against the node's core link.
            if (channelMember.ParentDevice.Device != null && LinkDesigner.IsLinkable(channelMember.Function, selectedLink.CoreLink, true))
            {
                AddBusMemberLink(channelMember, selectedLink);
            }
            if (channelMember.ParentDevice.Load != null && LinkDesigner.IsLinkable(channelMember.Function, selectedLink.CoreLink, true))
            {
                AddPowerMemberLink(channelMember, selectedLink);
            }
        }

        /// <summary>
        /// Initialize and add a new link to the firstFloor.
        /// </summary>
        /// <param name="domain"></param>
        /// <param name="firstMemberChannel"></param>
        /// <param name="secondMemberChannel"></param>
        /// <param name="firstFloor"></param>
        /// <param name="secondFloor"></param>
        /// <param name="isMultifloorLink"></param>
        /// <param name="firstFloorPoint"></param>
        /// <param name="secondFloorPoint"></param>
        private void AddMemberLink(Domain domain, ChannelViewModel firstMemberChannel, ChannelViewModel secondMemberChannel, FloorViewModel firstFloor, FloorViewModel secondFloor, bool isMultifloorLink, Point firstFloorPoint = new Point(), Point secondFloorPoint = new Point())
        {
            // Chooses which channel's link to extend. When both channels are linked, an INPUT
            // side's link wins, then a BIDIRECTIONAL side's, and two outputs leave everything
            // unchanged. Example: first OUTPUT, second INPUT, both linked, so the second's link
            // receives the first.
            ChannelViewModel linkedChannel = null;
            ChannelViewModel channelMemberToAdd = null;

            if (firstMemberChannel.Function.IsInLink() && secondMemberChannel.Function.IsInLink())
            {
                // input / output
                if (firstMemberChannel.Function.Direction == FunctionDirection.INPUT)
                {
                    linkedChannel = firstMemberChannel;
                    channelMemberToAdd = secondMemberChannel;
                }
                // output / input
                else if (secondMemberChannel.Function.Direction == FunctionDirection.INPUT)
                {
                    linkedChannel = secondMemberChannel;
                    channelMemberToAdd = firstMemberChannel;
                }
                // input / bidirectional
                else if (firstMemberChannel.Function.Direction == FunctionDirection.BIDIRECTIONAL)
                {
                    linkedChannel = firstMemberChannel;
                    channelMemberToAdd = secondMemberChannel;
                }
                // bidirectional / input
                else if (secondMemberChannel.Function.Direction == FunctionDirection.BIDIRECTIONAL)
                {
                    linkedChannel = secondMemberChannel;
                    channelMemberToAdd = firstMemberChannel;
                }
                // OUT/OUT
                else
                {
                    return;
                }
            }
            else if (firstMemberChannel.Function.IsInLink())
            {
                linkedChannel = firstMemberChannel;
                channelMemberToAdd = secondMemberChannel;
            }
            else if (secondMemberChannel.Function.IsInLink())
            {
                linkedChannel = secondMemberChannel;
                channelMemberToAdd = firstMemberChannel;
            }

            // A multifloor addition may also attach the link to the other floor. A single-floor
            // addition searches only the first floor's links.
            if (isMultifloorLink)
            {
                AddMemberMultifloorLink(domain, firstFloor, secondFloor, linkedChannel, channelMemberToAdd, firstFloorPoint, secondFloorPoint);
            }
            else
            {
                AddMemberLink(firstFloor.Links, linkedChannel, channelMemberToAdd);
            }
        }

        private void AddMemberMultifloorLink(Domain domain, FloorViewModel firstFloor, FloorViewModel secondFloor, ChannelViewModel linkedChannelMember, ChannelViewModel channelMemberToAdd, Point firstFloorPoint, Point secondFloorPoint)
        {
            // Looks for the link holding linkedChannelMember on the first floor, then on the
            // second. The floor where it was not found becomes the destination floor.
            LinkViewModel link = firstFloor.Links.FirstOrDefault(l => l.Members.Any(m => m.Function == linkedChannelMember.Function));
            FloorViewModel destinationFloor;
            Point destinationFloorPoint;
            if (link == null)
            {
                link = secondFloor.Links.FirstOrDefault(l => l.Members.Any(m => m.Function == linkedChannelMember.Function));
                destinationFloor = firstFloor;
                destinationFloorPoint = firstFloorPoint;
            }
            else
            {
                destinationFloor = secondFloor;
                destinationFloorPoint = secondFloorPoint;
            }

            if (link == null)
            {
                // If neither floor has a link holding the channel, nothing changes.
                return;
            }

            LinkDesigner.SetMap(link.CoreLink, destinationFloor.Floor, destinationFloorPoint.X, destinationFloorPoint.Y);

            // The count is taken before the new member is added. A single floor here means the
            // link is about to span two floors, so it is listed on the destination floor, given
            // the next free node name on both the view model and the core link, and moved with
            // MoveLink.
            if (link.Members.Select(x => GetFloorDomain(x)).Distinct().ToList().Count == 1) // domains of the members contains only destination domain, then the link isn't multifloor one
            {
                destinationFloor.Links.Add(link);

                LinkDesigner.SetMap(link.CoreLink, destinationFloor.Floor, destinationFloorPoint.X, destinationFloorPoint.Y);

                string multifloorLinkNodeName = ComputeNextMultifloorLinkName(domain);
                Link coreLink = link.CoreLink;

                link.SetMultifloorLinkNodeName(multifloorLinkNodeName);
                coreLink.Name = multifloorLinkNodeName;
                LinkDesigner.MoveLink(domain, coreLink);
            }
            else if (!destinationFloor.Links.Contains(link))
            {
                // An already multifloor link is only added to the destination floor's list if it
                // is not there yet.
                destinationFloor.Links.Add(link);
            }

            // The new member is added last, for bus and power functions alike, after the floor
            // placement above.
            if (channelMemberToAdd.Function is BusFunction)
            {
                AddBusMemberLink(channelMemberToAdd, link);
            }
            if (channelMemberToAdd.Function is PowerDevice)
            {
                AddPowerMemberLink(channelMemberToAdd, link);
            }
        }

        private void AddMemberLink(IEnumerable<LinkViewModel> firstFloorLinks, ChannelViewModel linkedChannelMember, ChannelViewModel channelMemberToAdd)
        {
            // Finds the floor link containing the linked channel by function identity, then skips
            // a function that is already present.
            LinkViewModel link = firstFloorLinks.FirstOrDefault(l => l.Members.Any(m => m.Function == linkedChannelMember.Function));

            // Only add new members
            if (link != null && link.Members.Any(m => m.Function == channelMemberToAdd.Function))
            {
                return;
            }

            // A bus function becomes a bus member and a power device a power member. Any other
            // function adds nothing.
            if (channelMemberToAdd.Function is BusFunction)
            {
                AddBusMemberLink(channelMemberToAdd, link);
            }
            if (channelMemberToAdd.Function is PowerDevice)
            {
                AddPowerMemberLink(channelMemberToAdd, link);
            }
        }

        private void AddBusMemberLink(ChannelViewModel channel, LinkViewModel originLink)
        {
            // Updates the view-model members and the core link together, then saves with
            // ModifyLink. Both add helpers keep this order, so view and model stay in step.
            originLink.Members.Add(channel);
            LinkDesigner.AddConnectionMember(originLink.CoreLink, new BusLinkMember(channel.BusFunction), true);
            LinkDesigner.ModifyLink(originLink.CoreLink);
        }

        private void AddPowerMemberLink(ChannelViewModel loadChannel, LinkViewModel originLink)
        {
            originLink.Members.Add(loadChannel);
            LinkDesigner.AddConnectionMember(originLink.CoreLink, new PowerLinkMember((PowerDevice)loadChannel.Function), true);
            LinkDesigner.ModifyLink(originLink.CoreLink);
        }

        public void InitializeLinks(Domain domain, ObservableCollection<ProductViewModel> allProducts, List<FloorViewModel> floors, Dictionary<int, LinkViewModel> previousLinkModels)
        {
            // Builds a new LinkViewModel for every core link in the domain, so view models from
            // earlier builds are not reused as members.
            foreach (Link link in domain.GetLinks())
            {
                LinkViewModel linkViewModel = new LinkViewModel(this);
                // Bus functions are matched to a product channel by device Id and then function
                // Id. Power functions map to the first channel of the product whose Load has the
                // device Id. Each match is added as a new ChannelViewModel.
                foreach (IFunction function in link.GetFunctions(FunctionType.All))
                {
                    AbstractDevice device = function.GetDevice();
                    if (device is BusDevice)
                    {
                        foreach (ProductViewModel product in allProducts)
                        {
                            if (product.Device != null && product.Device.Id == device.Id)
                            {
                                ChannelViewModel channel = product.Channels.FirstOrDefault(c => c.Function.Id == function.Id);
                                if (channel != null)
                                {
                                    linkViewModel.Members.Add(new ChannelViewModel(channel.Function, channel.ParentDevice));
                                }
                            }
                        }
                    }
                    if (device is PowerDevice)
                    {
                        foreach (ProductViewModel product in allProducts)
                        {
                            if (product.Load != null && product.Load.Id == device.Id)
                            {
                                ChannelViewModel channel = product.Channels.FirstOrDefault();
                                if (channel != null)
                                {
                                    linkViewModel.Members.Add(new ChannelViewModel(channel.Function, channel.ParentDevice));
                                }
                            }
                        }
                    }
                }

                // A link that resolves to fewer than two members gets no CoreLink and is added to
                // no floor.
                if (linkViewModel.Members.Count > 1)
                {
                    // Each member's floor is found by GetFloorDomain. The distinct floors decide
                    // both whether the link is multifloor and which floors list it.
                    List<Domain> domains = linkViewModel.Members.Select(x => GetFloorDomain(x)).Distinct().ToList();

                    linkViewModel.CoreLink = link;
                    if (domains.Count > 1) // the link spans several floors then it's a multifloor one, otherwise it's not
                    {
                        linkViewModel.SetMultifloorLinkNodeName(linkViewModel.CoreLink.Name);
                    }

                    foreach (Domain domain1 in domains)
                    {
                        // Floor view models are matched to floors by Id. A multifloor link is
                        // added to each floor it reaches.
                        FloorViewModel floorVM = FindFloorViewModel(domain1, floors);
                        floorVM.Links.Add(linkViewModel);
                    }
                }

                LinkViewModel previousLink;
                // The previous view model for the same core link Id, if there is one, is passed to
                // SwitchWindowFrom. This happens even for links that were not attached to any
                // floor.
                if (previousLinkModels.TryGetValue(link.Id, out previousLink))
                {
                    linkViewModel.SwitchWindowFrom(previousLink);
                }
            }
        }

        public Domain GetFloorDomain(ChannelViewModel channelViewModel)
        {
            // Walks up from the device's domain to the first domain of type Floor. If the root is
            // reached first, the root is returned.
            Domain addressedByLinkFloor = channelViewModel.Function.GetDevice().Domain;
            while (addressedByLinkFloor.DomainType != DomainType.Floor && addressedByLinkFloor.Parent != null)
            {
                addressedByLinkFloor = addressedByLinkFloor.Parent as Domain;
            }
            return addressedByLinkFloor;
        }

        public bool IsLinkToBeRemoved(LinkViewModel link)
        {
            // Counts members by declared direction: inputs, outputs and bidirectionals. A link is
            // removed when it has fewer than two members, has neither inputs nor bidirectionals,
            // or has neither outputs nor bidirectionals. Example: three outputs are removed, while
            // one input and one bidirectional are kept.
            int lastMembersNb = link.Members.Count;
            int newMembersNb = link.Members.Count(m => m.Function.Direction == FunctionDirection.INPUT);
            int newMembersNbLinked = link.Members.Count(m => m.Function.Direction == FunctionDirection.OUTPUT);
            int newMembersNbNotLinked = link.Members.Count(m => m.Function.Direction == FunctionDirection.BIDIRECTIONAL);

            if (lastMembersNb < 2 || ((newMembersNb == 0 && newMembersNbNotLinked == 0) || (newMembersNbLinked == 0 && newMembersNbNotLinked == 0)))
            {
                return true;
            }

            return false;
        }

        public string ComputeNextMultifloorLinkName(Domain building)
        {
            // The number starts at 1 and is raised past the highest number parsed from names that
            // begin with the multifloor label. Example: parsed numbers 2 and 5 give 6.
            int i = 1;

            foreach (Link link in building.GetLinks())
            {
                if (link.Name.StartsWith(Resources.Resources_Design.multifloorLinkNodeLabel))
                {
                    int linkNumber;
                    // The number is read from the fourth character onward. Names whose remainder
                    // does not parse as an integer are ignored.
                    if (int.TryParse(link.Name.Substring(3), out linkNumber))
                    {
                        if (linkNumber >= i)
                        {
                            i = linkNumber + 1;
                        }
                    }
                }
            }
            // The label and the number are joined with a single space.
            return Resources.Resources_Design.multifloorLinkNodeLabel + " " + i;
        }

        private void RemoveUnCompatibleLink(FloorViewModel floor, Link newLink, Domain domain)
        {
            // Deletes the core link from the domain and clears the floor's selected link, so no
            // half-built node stays selected.
            LinkDesigner.DeleteLink(domain, newLink);
            floor.SelectedLink = null;

            return;
        }

        private FloorViewModel FindFloorViewModel(Domain floor, IEnumerable<FloorViewModel> floors)
        {
            // Returns null when no floor view model has a matching floor Id.
            return floors.FirstOrDefault(floorVM => floorVM.Floor.Id == floor.Id)  ;
        }

        #region RemoteProductCommands

        public bool SelectAllLink(IFunction function, LinkViewModel parentLink)
        {
            // In case of a remote button
            if (parentLink.Members.Count <= 2) // when a link is first created it has 2 members
            {
                return true;
            }

            return false;
        }

        #endregion
    }

}

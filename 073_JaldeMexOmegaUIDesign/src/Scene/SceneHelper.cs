/*
 * Adds or removes device channels in the selected scene or central command and keeps each
 * channel's membership and compatibility flags in step with the scene model.
 * CheckAndAddOrRemoveChannelToScene is the central entry point, and every template method routes
 * each chosen channel not yet in the scene through it before writing actuator values. For that
 * channel it may ask the user to pick a preset or confirm a mismatch. AddChannelToScene then
 * creates the link member and clears out view models for any link or function that scene
 * preparation removed.
 * CheckSceneCompatibility recomputes the flags for every channel when the selection changes, and
 * SceneAnimation resets the new-scene highlight across a floor's products, zones and sub-zones.
 */
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.UI.Design.Domains;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Parameters;
using JaldeMex.Omega.UI.Design.Resources;
using JaldeMex.Omega.UI.Design.Scene.Catalog;
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SceneType = Welsaria.Omega.Core.Model.SceneValueType;

namespace JaldeMex.Omega.UI.Design.Scene
{
	/// <summary>
	/// Holds no scene state of its own: the selected scene, the scene list and the floors come in
	/// on every call, and only the toaster window persists between calls.
	/// </summary>
	public class SceneHelper : ISceneHelper
	{

		/// <summary>
		/// Created on the first call made with no scene selected, then reused so that later notices
		/// land in the same window.
		/// </summary>
		private ToasterWindow toasterWindow;
		private readonly ILinkHelper linkHelper;
		private readonly IChannelHelper channelHelper;
		private readonly IDialogService dialogService;

		public SceneHelper(ILinkHelper linkHelper, IChannelHelper channelHelper)
		{
			this.linkHelper = linkHelper;
			this.channelHelper = channelHelper;
			// Resolved from the service container rather than injected, so the container must
			// already be configured when this helper is built.
			this.dialogService = DIHelper.GetRequiredService<IDialogService>() as IDialogService;
		}

		/// <summary>
		/// Methode to manage add and remove channel to scene and draw animation
		/// </summary>
		/// <param name="channel"></param>
		public void CheckAndAddOrRemoveChannelToScene(ChannelViewModel channel, SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, FloorViewModel selectedFloor, bool withUserConfirmation)
		{
			// With no scene selected nothing is changed and the user only gets an informational
			// toast.
			if (selectedScene is not null)
			{
				// The call toggles membership, so calling it on a channel already in the selected
				// scene removes it; the templates below therefore call it only for channels not in it.
				if (channel.IsInSelectedScene)
				{
					LinkDesigner.DeleteMember(selectedScene.Link, selectedScene.Link.GetMember(channel.Function), false);
					channel.IsInSelectedScene = false;
					selectedScene.Members.Remove(channel);
					// The channel has already left this scene's Members, so it stays flagged as in
					// a central command only if another scene still lists it.
					channel.IsInCentralCommand = scenes.Any(s => s.Members.Contains(channel));
					channel.IsInScene = false;
					// Restoring a preset only matters when a CYTEZA scene may have changed the
					// parameters of a real device.
					if (selectedScene.Scene is not null && channel.ParentDevice.Device is not null)
					{
						ResetChannelParams(channel);
					}
				}
				else if (channel.IsSceneCompatible)
				{
					bool proceed = true;
					if (selectedScene.Scene is null && withUserConfirmation)
					{
						IFunction function = channel.Function;
						// For channels with automatic presets the add is blocked until the user
						// picks a preset.
						if (LinkDesigner.HasAutoPresets(function))
						{
							proceed = false;
							ICollection<ChannelTypePreset> compatiblePresets;
							// If the group already holds a two-way member, only presets that fit
							// the existing link are offered; otherwise every preset of the channel
							// type is offered.
							if (selectedScene.Members.Any(c => c.Function.Direction == FunctionDirection.TwoWays))
							{
								compatiblePresets = LinkDesigner.FindCompatiblePresets(selectedScene.Link, function).ToList();
							}
							else
							{
								compatiblePresets = function.Channel.Type.Presets;
							}

							// When nothing fits, a NO answer to the dialog falls back to all
							// presets of the channel type; any other answer leaves the list empty,
							// so proceed stays false and the channel is not added.
							if (compatiblePresets.Count == 0 && dialogService.ShowDialog(Resources.Resources_Design.NoCompatiblePreset, false) == UserInputResult.NO)
							{
								compatiblePresets = function.Channel.Type.Presets;
							}

							if (compatiblePresets.Count > 0)
							{
								// Scene presets are filtered out, and a chooser that returns no
								// value cancels the add.
								proceed = linkHelper.ChoosePreset(compatiblePresets.Where(c => !c.IsScene), function, out ChannelTypePreset? selectedPreset).HasValue;
								if (selectedPreset is not null)
								{
									// The preset is applied through an activation processor built
									// for the bus or power device type, and the channel view
									// models are then refreshed from that processor.
									var device = function.FunctionType == FunctionType.Bus ? new ActivationProcessor((BusDevice)function.Device) : new ActivationProcessor((PowerDevice)function.Device);
									BusFunctionDesigner.ApplyPreset(function, selectedPreset, device);
									this.channelHelper.TryUpdateChannels(function.FunctionType == FunctionType.Power, channel.ParentDevice, device);
								}
							}
						}
						else if (selectedScene.Members.Count > 0 && function.Direction == FunctionDirection.TwoWays)
						{
							// A two-way channel joining a non-empty group is checked against its
							// non-two-way members, and a mismatch is raised only if none of them
							// can link to it.
							List<ChannelViewModel> otherComponents = selectedScene.Members.Where(c => c.Function.Direction != FunctionDirection.TwoWays).ToList();
							if (otherComponents.Count != 0 && !otherComponents.Any(sensor => LinkDesigner.IsLinkable(function, sensor.Function, true)))
							{
								// Only a NO answer lets the add go ahead.
								proceed = dialogService.ShowDialog(Resources.Resources_Design.NotCompatibleForCentralCommand, false) == UserInputResult.NO;
							}
						}
					}

					if (proceed)
					{
						AddChannelToScene(selectedScene, channel, selectedFloor);
					}
				}
				// Recomputed after every add or remove, because compatibility depends on the
				// channel's current links and free scene slots.
				channel.IsSceneCompatible = IsChannelSceneCompatible(channel, selectedScene.Link.LinkType);

				//Animation 
				SceneAnimation(selectedFloor, false);
			}
			else
			{
				if (toasterWindow == null)

				{
					toasterWindow = new ToasterWindow();
					toasterWindow.Show();
				}
				toasterWindow.NewToast(Criticity.INFO, Resources_Design.AddDeviceToScene, Resources_Design.TitleAddDeviceToScene);
			}
		}


		/// <summary>
		/// The device's functions and links are captured before PrepareForScene, so that anything
		/// it removes can be detected afterwards and its view model dropped from the floor or the
		/// product.
		/// </summary>
		private void AddChannelToScene(SceneViewModel scene, ChannelViewModel channel, UI.Design.Domains.FloorViewModel selectedFloor)
		{
			bool deviceHasOldImpl = false;
			IReadOnlyCollection<IFunction> oldFunctions = null;
			IReadOnlyCollection<Link> oldLinks = null;
			if (channel.ParentDevice.Device is not null)
			{
				deviceHasOldImpl = true;
				oldFunctions = channel.ParentDevice.Device.GetFunctions();
				oldLinks = channel.ParentDevice.Device.GetLinks();
			}
			if (scene.Scene is not null)
			{
				CytezaSceneEngine.PrepareForScene(channel.Function);
			}
			// For a CYTEZA scene the channel is added only if the scene engine accepts the prepared
			// function; central commands always accept it.
			if (scene.Scene is null || SceneDesigner.CreateEngine(scene.Scene).IsValidSceneFunction(channel.Function))
			{
				if (deviceHasOldImpl)
				{
					var linksAfter = channel.ParentDevice.Device.GetLinks();
					// Comparing counts only shows that something disappeared; only the first
					// missing link by Id is looked up, and only bus links have a floor view model
					// that gets removed.
					if (oldLinks.Count != linksAfter.Count)
					{
						//one of the links has been removed
						var desappearedLink = oldLinks.FirstOrDefault(l => !linksAfter.Any(l2 => l2.Id == l.Id));
						if (desappearedLink != null && desappearedLink.LinkType == LinkType.Bus)
						{
							var link = selectedFloor.Links.FirstOrDefault(li => li.CoreLink.Id == desappearedLink.Id);
							if (link != null)
								selectedFloor.Links.Remove(link);
						}
					}
					var chansAfter = channel.ParentDevice.Device.GetFunctions();
					// Handled the same way as links: the first function missing by Id has its
					// channel view model taken off the parent product.
					if (oldFunctions.Count != chansAfter.Count)
					{
						//one of the functions has been removed
						var desappearedChannel = oldFunctions.FirstOrDefault(l => !chansAfter.Any(l2 => l2.Id == l.Id));
						if (desappearedChannel != null)
						{
							var chan = channel.ParentDevice.Channels.FirstOrDefault(ch => ch.Id == desappearedChannel.Id);
							if (chan != null)
								channel.ParentDevice.Channels.Remove(chan);
						}
					}
					// Devices with a bus implementation join through their bus function, while
					// load-only products join as power members.
					LinkDesigner.AddConnectionMember(scene.Link, new BusLinkMember(channel.BusFunction), true);
				}
				else if (channel.ParentDevice.Load is not null)
				{
					LinkDesigner.AddConnectionMember(scene.Link, new PowerLinkMember((PowerDevice)channel.Function), true);
				}
				channel.IsInSelectedScene = true;
				scene.Members.Add(channel);
				channel.IsInCentralCommand = true;
				// IsInCentralCommand is set for both kinds of item, whereas IsInScene is true only
				// when a CYTEZA scene object exists.
				channel.IsInScene = scene.Scene is not null;
			}
		}


		/// <summary>
		/// Call of this methode when the scene is chenged 
		/// </summary>
		public void CheckSceneCompatibility(SceneViewModel selectedScene, IEnumerable<SceneViewModel> scenes, IEnumerable<FloorViewModel> floors, SceneCatalogViewModel sceneCatalog)
		{
			// The fallback to the first scene only affects this call and the catalog selection,
			// because the caller's variable is not updated.
			if (selectedScene == null)
			{
				selectedScene = scenes?.FirstOrDefault();
				if (selectedScene != null)
				{
					sceneCatalog.SelectedCatalogItem = selectedScene;
				}
			}

			// With no scene at all, every channel counts as compatible and none counts as
			// selected.
			foreach (FloorViewModel floor in floors)
			{
				foreach (ProductViewModel device in floor.GetAllProducts())
				{
					if (device.Device is not null)
					{
						foreach (ChannelViewModel channel in device.Channels)
						{
							channel.IsSceneCompatible = selectedScene is null || IsChannelSceneCompatible(channel, selectedScene.Link.LinkType);
							// A channel matches a member only if that member also belongs to a
							// device and has the same product Id and channel Id.
							channel.IsInSelectedScene = selectedScene == null ? false : selectedScene.Members.FirstOrDefault(m => m.ParentDevice.Device is not null && m.ParentDevice.Id == device.Id && m.Id == channel.Id) != null;
						}
					}
					else
					{
						// Load-only products are treated as having a single channel, so only their
						// first channel is updated.
						ChannelViewModel channel = device.Channels.First();
						channel.IsSceneCompatible = selectedScene is null || IsChannelSceneCompatible(channel, selectedScene.Link.LinkType);
						channel.IsInSelectedScene = selectedScene == null ? false : selectedScene.Members.FirstOrDefault(m => m.ParentDevice.Load is not null && m.ParentDevice.Id == device.Id && m.Id == channel.Id) != null;
					}
				}
			}
		}

		/// <summary>
		/// Tell if the channel is compatible with the given LinkType (catalog scene type)
		/// </summary>
		/// <param name="channel"></param>
		/// <param name="linkType"></param>
		/// <returns></returns>
		private bool IsChannelSceneCompatible(ChannelViewModel channel, LinkType linkType)
		{
			IFunction function = channel.Function;
			// For sensors, or channel types that have a scene preset, the result comes only from
			// IsInLink with LinkType.NoLink, negated, whatever the requested link type.
			if (function.Direction == FunctionDirection.Sensor || function.Channel.Type.Presets.Any(p => p.IsScene))
			{
				//CYTEZA Defined Sensors, already in a scene 
				return !function.IsInLink(LinkType.NoLink);
			}
			// Any link type other than a CYTEZA scenario accepts every remaining channel.
			if (linkType == LinkType.ScenarioCyteza)
			{
				// Example: a bus actuator that has an SN datapoint, is not a DALI RGB group, has a
				// SceneType and has enough scene slots returns true; without the SN datapoint it
				// returns false at once.
				if (!function.GetDatapoints(null).Any(dp => dp.MainCC.Abbrev == "SN"))
				{
					//No scene in DPSTs
					return false;
				}
				if (IsDaliRgbLight(function))
				{
					//No scene on color values for DALI RGB Light
					return false;
				}
				if (function is BusFunction && function.Channel.Type.SceneType != SceneType.None)
				{
					//CYTEZA Defined Bus Actuator, max 8 members in CYTEZA scenes
					return !CytezaSceneEngine.HasTooFewSceneSlots(function);
				}
				if (function is PowerDevice && SceneDesigner.GetSceneValueType(function) != SceneValueType.None)
				{
					//CYTEZA Defined Bus Actuator, max 8 members in CYTEZA scenes
					return !CytezaSceneEngine.HasTooFewSceneSlots(function);
				}
			}
			else
			{
				return true;
			}
			// Reached for CYTEZA scenarios where the function is neither a bus function with a
			// SceneType nor a power device with a scene value type.
			return false;
		}

		/// <summary>
		/// Returns the channel's parameters to a default preset after it leaves a CYTEZA scene.
		/// </summary>
		private void ResetChannelParams(ChannelViewModel channel)
		{
			// Two-way channels, and actuators that support CYTEZA scene values, keep their current
			// parameters.
			switch (channel.Function.Direction)
			{
				case FunctionDirection.TwoWays: return;
				case FunctionDirection.Actuator: //no more cyteza defaults 
					if (channel.Function is PowerDevice && SceneDesigner.GetSceneValueType(channel.Function) != SceneValueType.None ||
						channel.Function is BusFunction && channel.Function.Channel.Type.SceneType != SceneType.None)
					{
						return;
					}
					break;
				default:
					break;
			}
			// The preset marked default is preferred, otherwise the first preset is used; a type
			// with no presets is left unchanged.
			var preset = channel.Function.Channel.Type.Presets.FirstOrDefault(p => p.IsDefault) ?? channel.Function.Channel.Type.Presets.FirstOrDefault();
			if (preset != null)
			{
				BusFunctionDesigner.ApplyPreset(channel.Function, preset);
			}
		}

		/// <summary>
		/// Adds on/off-alert, percent, open-close and window channels, then sets them for arrival:
		/// alert channels get "1" at index 1, all others get "0", and percent channels also get "0"
		/// at index 2.
		/// </summary>
		public void ApplyEnterBuildingTemplate(IEnumerable<UI.Design.Domains.FloorViewModel> floors, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes)
		{
			foreach (UI.Design.Domains.FloorViewModel floor in floors)
			{
				foreach (ChannelViewModel channel in floor.GetAllProducts().SelectMany(c => c.Channels)
					.Where(channel =>
					{
						// The filter runs once before the loop walks the channels, so each
						// channel's compatibility is read before any channel is processed.
						if (channel.IsSceneCompatible)
						{
							var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
							return sceneValueType == SceneValueType.PercentValue || sceneValueType == SceneValueType.OpenCloseValue || sceneValueType == SceneValueType.WindowValue || sceneValueType == SceneValueType.OnOffAlertValue;
						}
						return false;
					}).ToList())
				{
					if (!channel.IsInSelectedScene)
						CheckAndAddOrRemoveChannelToScene(channel, selectedScene, scenes, floor, false);
					// Values are written only for CYTEZA scenes, because central commands have no
					// Scene object to hold them.
					if (selectedScene?.Scene is not null)
					{
						var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
						if (sceneValueType == SceneValueType.OnOffAlertValue)
						{
							SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, "1");
						}
						else
						{
							SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, "0");
							if (sceneValueType == SceneValueType.PercentValue)
							{
								SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 2, "0");
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Takes every compatible channel that has any scene value type. Alert channels get "3",
		/// on/off and dimmer channels get "0", and the rest get "1" at index 1, with percent
		/// channels also getting "100" at index 2.
		/// </summary>
		public void ApplyLeaveBuildingTemplate(IEnumerable<UI.Design.Domains.FloorViewModel> floors, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes)
		{
			foreach (UI.Design.Domains.FloorViewModel floor in floors)
			{
				foreach (ChannelViewModel channel in floor.GetAllProducts().SelectMany(c => c.Channels)
					.Where(c => c.IsSceneCompatible).ToList())
				{
					var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
					if (sceneValueType != SceneValueType.None)
					{

						if (!channel.IsInSelectedScene)
							CheckAndAddOrRemoveChannelToScene(channel, selectedScene, scenes, floor, false);
						if (selectedScene?.Scene is null)
							continue;
						if (sceneValueType == SceneValueType.OnOffAlertValue)
						{
							SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, "3");
						}
						else if (sceneValueType == SceneValueType.OnOffValue || sceneValueType == SceneValueType.DimmerOnOffValue)
						{
							SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, "0");
						}
						else
						{
							SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, "1"); //shutters pos
							if (sceneValueType == SceneValueType.PercentValue)
							{
								SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 2, "100");
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// Applies the light template to each floor in turn, using only that floor's lights.
		/// </summary>
		public void ApplyLightBuildingTemplate(IEnumerable<UI.Design.Domains.FloorViewModel> floors, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isLightOff)
		{
			foreach (UI.Design.Domains.FloorViewModel floor in floors)
			{
				IEnumerable<ChannelViewModel> lights = GetLights(floor);
				SetLightsValue(floor, selectedScene, scenes, isLightOff, lights);
			}
		}


		public void ApplyLightFloorTemplate(UI.Design.Domains.FloorViewModel selectedFloor, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isLightOff)
		{
			IEnumerable<ChannelViewModel> lights = GetLights(selectedFloor);
			SetLightsValue(selectedFloor, selectedScene, scenes, isLightOff, lights);
		}


		/// <summary>
		/// On/off lights get "1" to switch on and "0" to switch off; dimmers get "100" or "0";
		/// other value types get no value.
		/// </summary>
		private void SetLightsValue(UI.Design.Domains.FloorViewModel selectedFloor, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isLightOff, IEnumerable<ChannelViewModel> channelsToAdd)
		{
			foreach (ChannelViewModel channel in channelsToAdd.ToList())
			{
				if (!channel.IsInSelectedScene)
					CheckAndAddOrRemoveChannelToScene(channel, selectedScene, scenes, selectedFloor, false);
				if (selectedScene?.Scene is not null)
				{
					var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
					if (sceneValueType == SceneValueType.OnOffValue)
					{
						SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, isLightOff ? "0" : "1");
                    }
					if (sceneValueType == SceneValueType.DimmerOnOffValue)
					{
                        SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, isLightOff ? "0" : "100");
                    }
				}
			}
		}


		/// <summary>
		/// Applies the blind template to each floor in turn, using only that floor's blinds.
		/// </summary>
		public void ApplyBlindBuildingTemplate(IEnumerable<UI.Design.Domains.FloorViewModel> floors, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isBlindDown)
		{
			foreach (UI.Design.Domains.FloorViewModel floor in floors)
			{
				IEnumerable<ChannelViewModel> blinds = GetBlinds(floor);
				SetBlindsValue(floor, selectedScene, scenes, isBlindDown, blinds);
			}
		}


		public void ApplyBlindFloorTemplate(UI.Design.Domains.FloorViewModel selectedFloor, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isBlindDown)
		{
			IEnumerable<ChannelViewModel> blinds = GetBlinds(selectedFloor);
			SetBlindsValue(selectedFloor, selectedScene, scenes, isBlindDown, blinds);
		}

		/// <summary>
		/// Index 1 gets "1" to lower the blinds and "0" to raise them, and percent blinds also get
		/// "100" or "0" at index 2.
		/// </summary>
		private void SetBlindsValue(UI.Design.Domains.FloorViewModel selectedFloor, SceneViewModel? selectedScene, IEnumerable<SceneViewModel> scenes, bool isBlindDown, IEnumerable<ChannelViewModel> channelsToAdd)
		{
			foreach (ChannelViewModel channel in channelsToAdd.ToList())
			{
				if (!channel.IsInSelectedScene)
					CheckAndAddOrRemoveChannelToScene(channel, selectedScene, scenes, selectedFloor, false);
				if (selectedScene?.Scene is not null)
				{
					SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 1, isBlindDown ? "1" : "0");
					if (SceneDesigner.GetSceneValueType(channel.Function) == SceneValueType.PercentValue)
					{
                        SceneDesigner.SetActuatorValue(selectedScene.Scene, channel.Function, 2, isBlindDown ? "100" : "0");
                    }
				}
			}
		}

		/// <summary>
		/// Covers floor products, zone products and the first level of sub-zones only; deeper zones
		/// are not visited.
		/// </summary>
		public void SceneAnimation(UI.Design.Domains.FloorViewModel currentFloor, bool isNewScene)
		{
			var floorProducts = currentFloor.Products.ToList();
			SetChannelsToNewScene(floorProducts, isNewScene);

			foreach (ZoneViewModel zone in currentFloor.Zones)
			{
				var zoneProducts = zone.Products.ToList();
				SetChannelsToNewScene(zoneProducts, isNewScene);
				foreach (ZoneViewModel subZone in zone.SubZones)
				{
					var subZoneProducts = subZone.Products.ToList();
					SetChannelsToNewScene(subZoneProducts, isNewScene);
				}
			}
		}
		private void SetChannelsToNewScene(IEnumerable<ProductViewModel> prods, bool isNewScene)
		{
			foreach (ProductViewModel prod in prods)
			{
				foreach (ChannelViewModel channel in prod.Channels)
				{
					channel.IsInNewScene = isNewScene;
				}
			}
		}

		/// <summary>
		/// Lazy query: compatible channels whose value type is on/off or dimmer on/off.
		/// </summary>
		private IEnumerable<ChannelViewModel> GetLights(UI.Design.Domains.FloorViewModel floor)
		{
			return floor.GetAllProducts().SelectMany(c => c.Channels)
				.Where(channel =>
				{
					if (channel.IsSceneCompatible)
					{
						var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
						return sceneValueType == SceneValueType.DimmerOnOffValue || sceneValueType == SceneValueType.OnOffValue;
					}
					return false;
				});
		}

		/// <summary>
		/// Lazy query: compatible channels whose value type is percent, open-close or window;
		/// unlike the arrival template it leaves out on/off-alert channels.
		/// </summary>
		private IEnumerable<ChannelViewModel> GetBlinds(UI.Design.Domains.FloorViewModel floor)
		{
			return floor.GetAllProducts().SelectMany(c => c.Channels)
				.Where(channel =>
				{
					if (channel.IsSceneCompatible)
					{
						var sceneValueType = SceneDesigner.GetSceneValueType(channel.Function);
						return sceneValueType == SceneValueType.PercentValue || sceneValueType == SceneValueType.OpenCloseValue || sceneValueType == SceneValueType.WindowValue;
					}
					return false;
				});
		}

		/// <summary>
		/// Matches power devices only, by exact product Id.
		/// </summary>
		private bool IsDaliRgbLight(IFunction function)
		{
			return function is PowerDevice device && device.Product.Id == "power.dali-rgb-group";
		}
	}
}

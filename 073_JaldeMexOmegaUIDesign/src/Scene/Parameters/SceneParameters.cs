/*
 * Builds, for each member of a scene, the rows of selectable values that a scene editor shows, and
 * writes a user's choice back into the scene. SceneParametersViewModel creates one SceneParameters
 * per member of the selected scene, sorts it into the loads list or the devices list, and keeps
 * both lists in step with the scene's Members collection. Each SceneParameters gets its value type
 * from SceneDesigner, fills one combo (two for BlindIndex1) with fixed value/label pairs, and
 * preselects the value stored in the scene. A selection is written back through
 * SceneDesigner.SetActuatorValue only after the view has flagged a mouse press, so filling the
 * combos never writes to the scene.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Library.ChannelTypes;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Common.Controls;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.UI.Design.OmegaProduct;
using JaldeMex.Omega.UI.Design.Resources;
using System.Collections.ObjectModel;
using System.Linq;

namespace JaldeMex.Omega.UI.Design.Scene.Parameters
{
	/// <summary>
	/// One row of the parameter list: a display name plus the combo inputs for one scene member,
	/// built from the scene's stored values when the row is constructed.
	/// </summary>
	public class SceneParameters : NotifyPropertyChangedBase
	{
		private ChannelViewModel _member;

		private string _name;

		private SceneValueType _type;

		/// <summary>
		/// Holds one combo per scene value index. It is empty when there is no Scene or no usable
		/// value type, has one entry for most types, and has up to two for BlindIndex1, where value
		/// indexes 1 and 2 are edited separately.
		/// </summary>
		private readonly ObservableCollection<ComboInput> _parameters;

		public ChannelViewModel Member
		{
			get
			{
				return _member;
			}
			set
			{
				_member = value;
				OnPropertyChanged("Member");
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				OnPropertyChanged("Name");
			}
		}

		public SceneValueType Type
		{
			get
			{
				return _type;
			}
			set
			{
				_type = value;
				OnPropertyChanged("Type");
			}
		}

		public ObservableCollection<ComboInput> Parameters => _parameters;

		/// <summary>
		/// A member with a load takes its value type and domain path from the load. A member with a
		/// device takes its type from the channel function and appends the channel name when there
		/// is one. For example, domain path "A/B", device "D" and channel "C" give "A/B / D - C".
		/// FillParams runs only for a non-zero value type, so an unsupported member still gets a
		/// name but no combos.
		/// </summary>
		public SceneParameters(SceneViewModel selecteScene, ChannelViewModel member)
		{
			_member = member;
			_parameters = new ObservableCollection<ComboInput>();
			if (member.ParentDevice.Load != null)
			{
				_type = SceneDesigner.GetSceneValueType(member.ParentDevice.Load);
				if (_type != 0)
				{
					FillParams(selecteScene, member);
				}
				Name = member.ParentDevice.Load.Domain.GetShortPath(false, "/") + " / " + member.ParentDevice.Name;
			}
			if (member.ParentDevice.Device != null)
			{
				_type = SceneDesigner.GetSceneValueType(member.Function);
				if (_type != 0)
				{
					FillParams(selecteScene, member);
				}
				Name = member.ParentDevice.Device.Domain.GetShortPath(false, "/") + " / " + member.ParentDevice.Name;
				if (!string.IsNullOrEmpty(member.Name))
				{
					Name = Name + " - " + member.Name;
				}
			}
		}

		/// <summary>
		/// Appends combos to Parameters without clearing it first, so a caller that refreshes a row
		/// must clear it itself, as RefreshParams does. Adds nothing when the scene view model has
		/// no Scene.
		/// </summary>
		public void FillParams(SceneViewModel selectedScene, ChannelViewModel member)
		{
			if (selectedScene.Scene == null)
			{
				return;
			}
			// Reads value index 1, keyed by the load when there is one and by the channel function
			// otherwise.
			SceneValue sceneValue = ((member.ParentDevice.Load != null) ? selectedScene.Scene.GetValue(member.ParentDevice.Load, 1) : selectedScene.Scene.GetValue(member.Function, 1));
			ComboInput comboInput = new ComboInput(string.Empty, string.Empty, true);
			if (_type == SceneValueType.OnOffType)
			{
				GetOnOffParamsValues(comboInput.PossibleItems);
			}
			if (_type == SceneValueType.DimmingType)
			{
				GetDimmingParamsValues(comboInput.PossibleItems);
			}
			if (_type == SceneValueType.ShutterType)
			{
				GetShutterParamsValues(comboInput.PossibleItems);
			}
			if (_type == SceneValueType.ShutterSimpleType)
			{
				GetShutterSimpleParamsValues(comboInput.PossibleItems);
			}
			if (_type == SceneValueType.HVACModeType)
			{
				GetHvacModeParamsValues(comboInput.PossibleItems);
			}
			if (_type == SceneValueType.BlindIndex1)
			{
				GetBlindIndex1ParamsValues(comboInput.PossibleItems);
			}
			// Preselects by exact string match of the stored value against the item values, so a
			// stored value that matches no item leaves SelectedItem null. Without a stored value
			// the first item becomes the default, e.g. "1" (on) for on/off or "0" for dimming.
			if (sceneValue != null)
			{
				comboInput.SelectedItem = comboInput.PossibleItems.FirstOrDefault((Common.Controls.ComboItem i) => i.Value == sceneValue.Value);
			}
			else
			{
				comboInput.SelectedItem = ((comboInput.PossibleItems.Count > 0) ? comboInput.PossibleItems.First() : null);
			}
			// A combo with no selection is not added. An unmatched stored value, or a value type
			// with none of the cases above (which leaves the item list empty), therefore produces
			// no first combo.
			if (comboInput.SelectedItem != null)
			{
				_parameters.Add(comboInput);
			}
			// BlindIndex1 adds a second combo for value index 2, read with the same
			// load-or-function key. It offers 0 to 100% in steps of 10 and defaults to "0" when
			// nothing is stored.
			if (_type == SceneValueType.BlindIndex1)
			{
				comboInput.Label = Resources_Design.txtParam1;
				SceneValue sceneValue2 = null;
				if (member.ParentDevice.Load != null)
				{
					sceneValue2 = selectedScene.Scene.GetValue(member.ParentDevice.Load, 2);
				}
				else
				{
					sceneValue2 = selectedScene.Scene.GetValue(member.Function, 2);
				}
				ComboInput comboInput2 = new ComboInput(Resources_Design.txtParam2, string.Empty, true);
				GetBlindIndex2ParamsValue(comboInput2.PossibleItems);
				if (sceneValue2 != null)
				{
					comboInput2.SelectedItem = comboInput2.PossibleItems.FirstOrDefault((Common.Controls.ComboItem i) => i.Value == sceneValue2.Value);
				}
				else
				{
					comboInput2.SelectedItem = comboInput2.PossibleItems.First();
				}
				_parameters.Add(comboInput2);
			}
		}

		private static void GetBlindIndex2ParamsValue(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("0", "0%"));
			possibleItems.Add(new Common.Controls.ComboItem("10", "10%"));
			possibleItems.Add(new Common.Controls.ComboItem("20", "20%"));
			possibleItems.Add(new Common.Controls.ComboItem("30", "30%"));
			possibleItems.Add(new Common.Controls.ComboItem("40", "40%"));
			possibleItems.Add(new Common.Controls.ComboItem("50", "50%"));
			possibleItems.Add(new Common.Controls.ComboItem("60", "60%"));
			possibleItems.Add(new Common.Controls.ComboItem("70", "70%"));
			possibleItems.Add(new Common.Controls.ComboItem("80", "80%"));
			possibleItems.Add(new Common.Controls.ComboItem("90", "90%"));
			possibleItems.Add(new Common.Controls.ComboItem("100", "100%"));
		}

		/// <summary>
		/// Value index 1 of a BlindIndex1 member offers the same choices as a shutter.
		/// </summary>
		private static void GetBlindIndex1ParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			GetShutterParamsValues(possibleItems);
		}

		private static void GetHvacModeParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("1", Resources_Design.txtSceneComfort));
			possibleItems.Add(new Common.Controls.ComboItem("2", Resources_Design.txtSceneStandby));
			possibleItems.Add(new Common.Controls.ComboItem("3", Resources_Design.txtSceneEco));
			possibleItems.Add(new Common.Controls.ComboItem("4", Resources_Design.txtSceneProtection));
		}

		private static void GetShutterSimpleParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("0", Resources_Design.txtSceneOpened));
			possibleItems.Add(new Common.Controls.ComboItem("1", Resources_Design.txtSceneClosed));
		}

		/// <summary>
		/// The values are strings that are compared with the stored scene values: opened is "0",
		/// the steps run from "10" to "90", and closed is "1", not "100".
		/// </summary>
		private static void GetShutterParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("0", Resources_Design.txtSceneOpened));
			possibleItems.Add(new Common.Controls.ComboItem("10", "10%"));
			possibleItems.Add(new Common.Controls.ComboItem("20", "20%"));
			possibleItems.Add(new Common.Controls.ComboItem("30", "30%"));
			possibleItems.Add(new Common.Controls.ComboItem("40", "40%"));
			possibleItems.Add(new Common.Controls.ComboItem("50", "50%"));
			possibleItems.Add(new Common.Controls.ComboItem("60", "60%"));
			possibleItems.Add(new Common.Controls.ComboItem("70", "70%"));
			possibleItems.Add(new Common.Controls.ComboItem("80", "80%"));
			possibleItems.Add(new Common.Controls.ComboItem("90", "90%"));
			possibleItems.Add(new Common.Controls.ComboItem("1", Resources_Design.txtSceneClosed));
		}

		/// <summary>
		/// Unlike the shutter list, the top step here is "100" and off is "0".
		/// </summary>
		private static void GetDimmingParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("0", Resources_Design.txtSceneOff));
			possibleItems.Add(new Common.Controls.ComboItem("10", "10%"));
			possibleItems.Add(new Common.Controls.ComboItem("20", "20%"));
			possibleItems.Add(new Common.Controls.ComboItem("30", "30%"));
			possibleItems.Add(new Common.Controls.ComboItem("40", "40%"));
			possibleItems.Add(new Common.Controls.ComboItem("50", "50%"));
			possibleItems.Add(new Common.Controls.ComboItem("60", "60%"));
			possibleItems.Add(new Common.Controls.ComboItem("70", "70%"));
			possibleItems.Add(new Common.Controls.ComboItem("80", "80%"));
			possibleItems.Add(new Common.Controls.ComboItem("90", "90%"));
			possibleItems.Add(new Common.Controls.ComboItem("100", "100%"));
		}

		private static void GetOnOffParamsValues(ObservableCollection<Common.Controls.ComboItem> possibleItems)
		{
			possibleItems.Add(new Common.Controls.ComboItem("1", Resources_Design.txtSceneOn));
			possibleItems.Add(new Common.Controls.ComboItem("0", Resources_Design.txtSceneOff));
		}
	}
	/// <summary>
	/// Owns the two row lists for one scene and routes membership changes and user selections
	/// between the scene and the rows.
	/// </summary>
	public class SceneParametersViewModel : NotifyPropertyChangedBase
	{
		private SceneViewModel selectedScene;

		/// <summary>
		/// The view sets this on a mouse press over a combo, and the command clears it after one
		/// write. Selection changes made while rows are filled or refreshed are therefore not
		/// written to the scene.
		/// </summary>
		public bool IsUserInteraction { get; set; }

		public SceneViewModel SelectedScene
		{
			get
			{
				return selectedScene;
			}
			set
			{
				// Only stores the value and notifies. The lists are rebuilt against the new scene
				// only when RefreshParams runs, and that covers load rows alone.
				RaiseAndSetIfChanged(ref selectedScene, value, "SelectedScene");
			}
		}

		public ObservableCollection<SceneParameters> DevicesParameters { get; }

		public ObservableCollection<SceneParameters> LoadsParameters { get; }

		/// <summary>
		/// True only when a scene view model was passed in and it has a Scene. It is fixed at
		/// construction.
		/// </summary>
		public bool SupportsParameters { get; }

		public System.Windows.Input.ICommand ParamSelectionChanged { get; }

		/// <summary>
		/// With no scene view model, both lists stay empty and no subscription is made.
		/// </summary>
		public SceneParametersViewModel(SceneViewModel selectedScene)
		{
			this.selectedScene = selectedScene;
			DevicesParameters = new ObservableCollection<SceneParameters>();
			LoadsParameters = new ObservableCollection<SceneParameters>();
			ParamSelectionChanged = new DelegateCommand<SceneParameters>(ParamSelectionChangedExecute, ParamSelectionChangedCanExecute);
			if (SelectedScene != null)
			{
				SupportsParameters = selectedScene.Scene != null;
				InitParams();
				// Subscribing after InitParams means existing members are added once, by
				// InitParams, and only later changes arrive through the handler.
				SelectedScene.Members.CollectionChanged += Members_CollectionChanged;
			}
		}

		/// <summary>
		/// Only Add and Remove are handled, so Replace, Move and Reset leave the lists unchanged.
		/// Each changed member goes to UpdateMembers, which decides between adding and removing
		/// from the member's IsInSelectedScene flag, not from the action.
		/// </summary>
		private void Members_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add || e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
			{
				foreach (ChannelViewModel item in (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add) ? e.NewItems : e.OldItems)
				{
					UpdateMembers(item);
				}
			}
		}

		private void InitParams()
		{
			foreach (ChannelViewModel member in SelectedScene.Members)
			{
				AddMemberParameter(member);
			}
		}

		/// <summary>
		/// The row is built before it is classified, so its combos reflect the scene's values at
		/// the moment the member is added.
		/// </summary>
		private void AddMemberParameter(ChannelViewModel member)
		{
			SceneParameters item = new SceneParameters(SelectedScene, member);
			if (IsInLoads(member))
			{
				LoadsParameters.Add(item);
			}
			else
			{
				DevicesParameters.Add(item);
			}
		}

		/// <summary>
		/// A member still in the scene gets a new row. Otherwise its row is looked up by reference
		/// in the list that IsInLoads picks and removed. If no row is found, Remove receives null
		/// and the list is unchanged.
		/// </summary>
		public void UpdateMembers(ChannelViewModel member)
		{
			if (member.IsInSelectedScene)
			{
				AddMemberParameter(member);
				return;
			}
			SceneParameters sceneParameters = null;
			if (IsInLoads(member))
			{
				sceneParameters = LoadsParameters.FirstOrDefault((SceneParameters p) => p.Member == member);
				LoadsParameters.Remove(sceneParameters);
			}
			else
			{
				sceneParameters = DevicesParameters.FirstOrDefault((SceneParameters p) => p.Member == member);
				DevicesParameters.Remove(sceneParameters);
			}
		}

		/// <summary>
		/// With a Scene, a member counts as a load when it has a load, or when it is a device
		/// channel whose channel type has a non-zero SceneType. Without a Scene, it counts as a
		/// load when its function maps to a non-zero scene value type. Every other member goes to
		/// the devices list.
		/// </summary>
		private bool IsInLoads(ChannelViewModel member)
		{
			if (SelectedScene.Scene != null)
			{
				if (member.ParentDevice.Device != null && member.Function.Channel.Type.SceneType != 0)
				{
					return true;
				}
				if (member.ParentDevice.Load != null)
				{
					return true;
				}
			}
			else if (SceneDesigner.GetSceneValueType(member.Function) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Requires the view's mouse-press flag, so selection changes that did not follow a press
		/// never reach Execute.
		/// </summary>
		private bool ParamSelectionChangedCanExecute(SceneParameters obj)
		{
			if (SelectedScene != null && obj != null && IsUserInteraction)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes the first combo's selection as value index 1 against the load, or against the
		/// channel function when there is no load. BlindIndex1 rows also write their second combo
		/// as index 2. Clearing the flag afterwards means each mouse press allows one write.
		/// </summary>
		private void ParamSelectionChangedExecute(SceneParameters obj)
		{
			IFunction function = ((obj.Member.ParentDevice.Load != null) ? obj.Member.ParentDevice.Load : obj.Member.Function);
			if (obj.Type != SceneValueType.BlindIndex1 || obj.Parameters.Count > 1)
			{
				SceneDesigner.SetActuatorValue(SelectedScene.Scene, function, 1, System.Linq.Enumerable.First(obj.Parameters).SelectedItem.Value);
			}
			if (obj.Type == SceneValueType.BlindIndex1)
			{
				SceneDesigner.SetActuatorValue(SelectedScene.Scene, function, 2, obj.Parameters[obj.Parameters.Count - 1].SelectedItem.Value);
			}
			IsUserInteraction = false;
		}

		/// <summary>
		/// Rebuilds only the load rows, reading their values again from the current SelectedScene;
		/// device rows keep their combos. The Clear is needed because FillParams appends.
		/// </summary>
		public void RefreshParams()
		{
			foreach (SceneParameters loadsParameter in LoadsParameters)
			{
				loadsParameter.Parameters.Clear();
				loadsParameter.FillParams(SelectedScene, loadsParameter.Member);
			}
		}
	}
}

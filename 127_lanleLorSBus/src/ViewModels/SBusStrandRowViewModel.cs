/*
 * Wraps one SBusComponent as a row of a strand's table, passing its name and calculated values
 * through to the view. Edits trigger a recalculation of the whole owning strand. The owning
 * SBusStrandViewModel creates the rows and writes NumberOfRow, BeginingPowerConsumption and
 * CanAddMoreComponents back into them, and the row's commands call back into that strand. Child
 * components, those with a Parent, are indented and numbered with a decimal part.
 */
using System.Globalization;
using System.Windows;
using lanleLor.Base.ViewModels;
using lanleLor.SBus.Model;

namespace lanleLor.SBus.ViewModels
{
    public class SBusStrandRowViewModel : ViewModelBase
    {
        private SBusComponent _component;
        private SBusStrandViewModel _strandViewModel;
        private bool _canAddMoreComponents = true;
        private double _numberOfRow;

        public SBusComponent Component
        {
            get { return _component; }
            // Replacing the component changes every value read from it, so every dependent
            // property name is raised; the setter is private and only the constructor uses it.
            private set
            {
                if (Equals(_component, value))
                {
                    return;
                }
                _component = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("NameDisplayed");
                OnPropertyChanged("VoltageDrop");
                OnPropertyChanged("PowerConsumption");
                OnPropertyChanged("VoltageOnComponent");
                OnPropertyChanged("CableLength");
                OnPropertyChanged("CanAddMoreComponents");
                OnPropertyChanged("NumberOfRowDisplayed");
                OnPropertyChanged("BeginingPowerConsumption");
                OnPropertyChanged("IsVoltageCorrect");
                OnPropertyChanged("IsVoltageOnComponentCorrect");
                OnPropertyChanged("Component");
            }
        }

        public string Name
        {
            get { return Component.Name; }
        }

        public double VoltageDrop
        {
            get { return Component.VoltageDrop; }
        }

        public double PowerConsumption
        {
            get { return Component.PowerConsumption; }
        }

        public double VoltageOnComponent
        {
            get { return Component.VoltageOnComponent; }
        }

        public double CableLength
        {
            get { return Component.CableLength; }
            // The new length is written into the component, and then the owning strand reruns
            // UpdateCalculations, which recomputes every row of the strand; equal values return
            // early to skip that work.
            set
            {
                if (CableLength == value)
                {
                    return;
                }
                Component.CableLength = value;
                StrandViewModel.UpdateCalculations();
                OnPropertyChanged("CableLength");
            }
        }

        public string NameDisplayed
        {
            // Children are indented by five spaces so they appear nested under their parent row.
            get { return Component.Parent == null ? Name : "     " + Name; }
        }

        public bool CanAddMoreComponents
        {
            // Rows of child components always report true, while top-level rows follow the flag
            // the strand copies from the strands view model's limit.
            get { return _canAddMoreComponents || Component.Parent != null; }
            set
            {
                if (_canAddMoreComponents == value)
                {
                    return;
                }
                _canAddMoreComponents = value;
                OnPropertyChanged("CanAddMoreComponents");
            }
        }

        public string NumberOfRowDisplayed
        {
            // A child with NumberOfRow 1.1 shows '     1.1': invariant formatting plus the comma
            // replacement keep a dot separator. Top-level numbers are whole numbers and use the
            // current culture.
            get { return Component.Parent != null ? "     " + NumberOfRow.ToString(CultureInfo.InvariantCulture).Replace(",", ".") : NumberOfRow.ToString(); }
        }

        public SBusStrandViewModel StrandViewModel
        {
            get { return _strandViewModel; }
            set
            {
                if (Equals(_strandViewModel, value))
                {
                    return;
                }
                _strandViewModel = value;
                OnPropertyChanged("CanAddChildsVisibility");
                OnPropertyChanged("StrandViewModel");
            }
        }

        /// <summary>
        /// Assigned by the strand's RefreshNumbers: parents get 1, 2 and so on, and children add a
        /// tenth per position, for example 1.1 and 1.2.
        /// </summary>
        public double NumberOfRow
        {
            get { return _numberOfRow; }
            set
            {
                if (_numberOfRow == value)
                {
                    return;
                }
                _numberOfRow = value;
                OnPropertyChanged("NumberOfRowDisplayed");
                OnPropertyChanged();
                OnPropertyChanged("Component");
            }
        }

        public Visibility CanAddChildsVisibility
        {
            // Child components can be added only on sbus2; other bus types hide the control.
            get
            {
                if (StrandViewModel.Manager.StrandsViewModel.Type != SBusType.sbus2)
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public double BeginingPowerConsumption
        {
            get { return Component.BeginingPowerConsumption; }
            // Written by the strand's CalculatePowersAtBeginning; the value is stored on the
            // component itself.
            set
            {
                if (BeginingPowerConsumption == value)
                {
                    return;
                }
                Component.BeginingPowerConsumption = value;
                OnPropertyChanged();
                OnPropertyChanged("Component");
            }
        }

        public bool IsVoltageCorrect
        {
            // A row counts as correct while its accumulated drop does not exceed
            // VoltageCorrectMinimum.
            get { return Component.VoltageDrop <= ConditionConsts.VoltageCorrectMinimum; }
        }

        public bool IsVoltageOnComponentCorrect
        {
            get { return Component.VoltageOnComponent >= ConditionConsts.VoltageOnComponentCorrectMinimum; }
        }

        /// <summary>
        /// Internal because rows are created by SBusStrandViewModel when components are added to
        /// the manager's collection.
        /// </summary>
        internal SBusStrandRowViewModel(SBusComponent component, SBusStrandViewModel parentStrand)
        {
            Component = component;
            StrandViewModel = parentStrand;
        }

        /// <summary>
        /// Each row command delegates to the owning strand, which handles confirmation, the edit
        /// dialog and copying.
        /// </summary>
        public void RemoveSelf()
        {
            StrandViewModel.RemoveSystemComponent(this);
        }

        public void EditSelf()
        {
            StrandViewModel.EditSystemComponent(this);
        }

        public void CopySelf()
        {
            StrandViewModel.CopySystemComponent(this);
        }

        public void AddChildToSelf()
        {
            StrandViewModel.AddChildSystemComponent(this);
        }
    }
}

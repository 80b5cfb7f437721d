/*
 * Holds one troubleshooting scenario: a title, the step the wizard starts at, and all its steps in
 * a collection created once, so bound lists follow additions and removals.
 */
using System.Collections.ObjectModel;
using JaldeMex.Omega.Common.Toolkit;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model
{
    public class WizardScenario : NotifyPropertyChangedBase
    {
        private string title;
        private WizardStep startingStep;
        private readonly ObservableCollection<WizardStep> steps;

        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    OnPropertyChanged(nameof(Title));
                }
            }
        }

        public WizardStep StartingStep
        {
            get { return startingStep; }
            set
            {
                // Unlike Title, assigning here raises no PropertyChanged, so a binding keeps the
                // value it read when it first evaluated.
                startingStep = value;                
            }
        }

        public ObservableCollection<WizardStep> Steps
        {
            get { return steps; }
        }

        public WizardScenario()
        {
            steps = new ObservableCollection<WizardStep>();
        }
    }
}

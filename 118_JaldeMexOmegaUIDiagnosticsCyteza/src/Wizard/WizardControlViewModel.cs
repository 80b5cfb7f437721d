/*
 * Drives the step-by-step guide. Starting it creates a LinksIssuesScenario and selects its
 * starting step. Each step change unsubscribes the old step's result token, runs the new step's
 * OnStepSelected and, for steps without user interaction, moves straight on to NextStep. Next, the
 * answer buttons, Cancel and OK move through or end the chain, and ending publishes
 * OpenToolEventMessage with None to DiagnosticsCytezaViewModel.
 */
using System.Windows.Input;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Scenario;
namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard
{
    public class WizardControlViewModel : NotifyPropertyChangedBase
    {
        #region Commands
        private ICommand startGuideCommand;

        private ICommand nextStepCommand;
        private ICommand cancelCommand;

        private ICommand okCommand;

        private ICommand answerCommand;

        public ICommand StartGuideCommand =>
            startGuideCommand ?? (startGuideCommand = new DelegateCommand(StartGuideExecute));

        public ICommand NextStepCommand =>
            nextStepCommand ?? (nextStepCommand = new DelegateCommand(NextStepCommandExecute, NextStepCommandCanExecute));

        public ICommand CancelCommand => cancelCommand ?? (cancelCommand = new DelegateCommand(CancelCommandExecute));

        /// <summary>
        /// OK runs the same handler as Cancel.
        /// </summary>
        public ICommand OkCommand => okCommand ?? (okCommand = new DelegateCommand(CancelCommandExecute));

        public ICommand AnswerCommand =>
            answerCommand ?? (answerCommand = new DelegateCommand<AnswerType>(AnswerCommandExecute));
        #endregion

        #region Properties
        private WizardScenario selectedScenario;
        private WizardStep selectedStep;
        private bool guideStarted;
        public WizardScenario SelectedScenario
        {
            get => selectedScenario;
            set
            {
                selectedScenario = value;
                OnPropertyChanged(nameof(SelectedScenario));
            }
        }

        /// <summary>
        /// Unsubscribes the previous step's ResultToken first, then notifies and runs the
        /// step-change handler, which can set this property again.
        /// </summary>
        public WizardStep SelectedStep
        {
            get => selectedStep;
            set
            {
                if (selectedStep?.ResultToken != null)
                {

                    EventAggregator.Instance.UnSubscribe(selectedStep.ResultToken);
                }


                selectedStep = value;
                OnPropertyChanged(nameof(SelectedStep));

                OnSelectedStepChanged();
            }
        }

        public bool GuideStarted
        {
            get => guideStarted;
            set
            {
                guideStarted = value;
                OnPropertyChanged(nameof(GuideStarted));
            }
        }

        #endregion

        private void StartGuideExecute()
        {
            GuideStarted = true;
            SelectedScenario = new LinksIssuesScenario();

            SelectedStep = selectedScenario.StartingStep;

        }

        public WizardControlViewModel()
        {
            GuideStarted = false;
        }

        private void CancelCommandExecute()
        {
            GuideStarted = false;
            SelectedStep = null;
            // Publishing None reaches DiagnosticsCytezaViewModel.OpenTool, whose SelectTool leaves no
            // tool shown.
            EventAggregator.Instance.Publish(new OpenToolEventMessage { Tool = DiagnosticToolType.None });
        }

        /// <summary>
        /// Next is enabled only when a step is selected and has a NextStep.
        /// </summary>
        public bool NextStepCommandCanExecute()
        {
            return SelectedStep?.NextStep != null;
        }

        public void NextStepCommandExecute()
        {
            SelectedStep = SelectedStep.NextStep;
        }

        /// <summary>
        /// The answer goes to the current step first, and NextStep is read only after that call
        /// returns.
        /// </summary>
        public void AnswerCommandExecute(AnswerType type)
        {
            SelectedStep.OnAnswerSelected(type);
            SelectedStep = SelectedStep.NextStep;
        }

        /// <summary>
        /// A null step, after Cancel or at the end of a chain, stops here. A step with
        /// IsUserInteration false advances at once, recursing through the setter, so consecutive
        /// non-interactive steps run their OnStepSelected one after another until an interactive
        /// step or null is reached.
        /// </summary>
        private void OnSelectedStepChanged()
        {
            if (selectedStep == null)
            {
                return;
            }
            selectedStep.OnStepSelected?.Invoke();

            if (!selectedStep.IsUserInteration)
            {
                SelectedStep = selectedStep.NextStep;

            }
        }
    }
}

/*
 * Describes one wizard step: the header, action and result text shown to the user, the tool and
 * answer type it uses, and the links that decide what follows. Its properties raise
 * PropertyChanged only when the assigned value differs, so assigning the same value again stays
 * silent. Branching goes through NextSteps, keyed by the answer type chosen, with NextStep as a
 * single follow-on. Callbacks and a result subscription are plain public fields that raise
 * nothing.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model
{
    public class WizardStep : NotifyPropertyChangedBase
    {
        private int id;
        private string header;
        private string action;
        private string result;
        private DiagnosticToolType tool;
        private AnswerType answerType;
        private bool isUserInteraction;

        private List<Object> stepResults;
        private List<Object> previousResults;
        /// <summary>
        /// One entry per answer type, so each answer leads to at most one step; calling Add twice
        /// with the same key throws.
        /// </summary>
        private Dictionary<AnswerType, WizardStep> nextSteps;
        private WizardStep nextStep;
        /// <summary>
        /// Public fields that raise no PropertyChanged; the constructor sets none of them, so each
        /// starts null.
        /// </summary>
        public Subscription<ToolResultEventMessage> ResultToken;
        public Action OnStepSelected;
        public Action<AnswerType> OnAnswerSelected;
        public List<object> TemporaryList;                

        public int Id
        {
            get { return id; }
            set
            {
                if (id != value)
                {
                    id = value;
                    OnPropertyChanged(nameof(Id));
                }
            }
        }

        public string Header
        {
            get { return header; }
            set
            {
                if (header != value)
                {
                    header = value;
                    OnPropertyChanged(nameof(Header));
                }
            }
        }

        public string Action
        {
            get { return action; }
            set
            {
                if (action != value)
                {
                    action = value;
                    OnPropertyChanged(nameof(Action));
                }
            }
        }

        public string Result
        {
            get { return result; }
            set
            {
                if (result != value)
                {
                    result = value;
                    OnPropertyChanged(nameof(Result));
                }
            }
        }

        public DiagnosticToolType Tool
        {
            get { return tool; }
            set
            {
                if (tool != value)
                {
                    tool = value;
                    OnPropertyChanged(nameof(Tool));
                }
            }
        }

        public AnswerType AnswerType
        {
            get { return answerType; }
            set
            {
                if (answerType != value)
                {
                    answerType = value;
                    OnPropertyChanged(nameof(AnswerType));
                }
            }
        }

        /// <summary>
        /// Bindings must use the name IsUserInteration exactly as written.
        /// </summary>
        public bool IsUserInteration
        {
            get { return isUserInteraction; }
            set
            {
                if (isUserInteraction != value)
                {
                    isUserInteraction = value;
                    OnPropertyChanged(nameof(IsUserInteration));
                }
            }
        }

        public List<Object> StepResults
        {
            get { return stepResults;}
            set
            { 
                // Compared by reference: assigning a new list with equal contents still notifies,
                // while adding to the current list notifies nothing.
                if (stepResults != value)
                {
                    stepResults = value;
                    OnPropertyChanged(nameof(StepResults));
                }
            }
        }

        public List<Object> PreviousResults
        {
            get { return previousResults; }
            set
            {
                if (previousResults != value)
                {
                    previousResults = value;
                    OnPropertyChanged(nameof(PreviousResults));
                }
            }
        }

        public Dictionary<AnswerType, WizardStep> NextSteps
        {
            get { return nextSteps; }
            set
            {
                // Same reference rule as StepResults: editing the dictionary in place raises no
                // PropertyChanged for NextSteps.
                if (nextSteps != value)
                {
                    nextSteps = value;
                    OnPropertyChanged(nameof(NextSteps));
                }
            }
        }

        /// <summary>
        /// A single link with no answer key; NextSteps and this can both be set, and nothing here
        /// chooses between them.
        /// </summary>
        public WizardStep NextStep
        {
            get { return nextStep; }
            set
            {
                if (nextStep != value)
                {
                    nextStep = value;
                    OnPropertyChanged(nameof(NextStep));
                }
            }
        }
       
        public WizardStep()
        {
            // NextSteps, PreviousResults and TemporaryList are ready for use at once; StepResults
            // and NextStep stay null until assigned.
            nextSteps = new Dictionary<AnswerType, WizardStep>();            
            previousResults = new List<object>();
            TemporaryList = new List<object>();            
        }
    }
}

/*
 * Runs a fixed branching wizard that identifies a source device and then an actuator, each with
 * either the line or the bus identification tool. It then checks whether the project links the two
 * through a shared link and, if they are linked, uses monitored bus traffic to choose which side
 * to diagnose. The constructor builds every step and fills its answer-keyed NextSteps map. Each
 * step callback opens a tool through the event aggregator, subscribes to ToolResultEventMessage
 * and sets NextStep only when the result is usable. Identified devices move forward through
 * PreviousResults, so the source must be identified before the actuator, and both before the link
 * test.
 */
using Welsaria.Omega.Core.Design;
using Welsaria.Omega.Core.Model;
using JaldeMex.Omega.Services.Events;
using JaldeMex.Omega.Services.ProjectManagement;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Event;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Model;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Resources;
using JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Model;
using System.Collections.Generic;
using System.Linq;

using BusDevice = JaldeMex.Omega.UI.Diagnostics.Cyteza.Model.BusDevice;

namespace JaldeMex.Omega.UI.Diagnostics.Cyteza.Wizard.Scenario
{
    public class LinksIssuesScenario: WizardScenario
    {
        /// <summary>
        /// Installation read once at construction; the link test in step 5 searches this object for
        /// the identified devices.
        /// </summary>
        private readonly Installation installation;
        /// <summary>
        /// Each step is kept as a field so that the callbacks can read and set any step's results,
        /// NextStep and PreviousResults, not just their own.
        /// </summary>
        private readonly WizardStep step1_Source;
        private readonly WizardStep step2_Prog;
        private readonly WizardStep step2_Bus;
        private readonly WizardStep step3_Actuator;
        private readonly WizardStep step4_Prog;
        private readonly WizardStep step4_Bus;
        private readonly WizardStep step5_Test;
        private readonly WizardStep step6_Connected;
        private readonly WizardStep step6_NotConnected;
        private readonly WizardStep step7_Source;
        private readonly WizardStep step7_Actuator;
        

        public LinksIssuesScenario()
        {
            // CurrentProject is dereferenced here, so a project must be open when the scenario is
            // created.
            this.installation = ProjectManagerService.CurrentProject.Installation;
            Title = Resources_Diagnostics.scenarioLinksIssuesTitle;
            // The user picks the line or bus tool here; no tool is open, and
            // OnStep1SourceAnswerSelected turns the choice into NextStep.
            this.step1_Source = new WizardStep
            {
                Id = 1,
                AnswerType = AnswerType.ProgBusTools,
                Tool = DiagnosticToolType.None,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesSelectToolHeader1,
                Action = Resources_Diagnostics.scenarioLinksIssuesSelectToolAction1,
                OnStepSelected = OnStepToolSelectionSelected,
                OnAnswerSelected = OnStep1SourceAnswerSelected
            };
            // The Ids follow a step-and-branch pattern: 21 and 22 are the two variants of step 2,
            // 41 and 42 of step 4, and 61 and 62 of step 6.
            this.step2_Prog = new WizardStep
            {
                Id = 21,
                AnswerType = AnswerType.Next,
                Tool = DiagnosticToolType.IdentificationLine,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesSourceIdentificationHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDeviceIdentificationAction,
                OnStepSelected = OnStep2ProgSelected
            };
            this.step2_Bus = new WizardStep
            {
                Id = 22,
                AnswerType = AnswerType.Next,
                Tool = DiagnosticToolType.IdentificationBus,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesSourceIdentificationHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDeviceBusIdentificationAction,
                OnStepSelected = OnStep2BusSelected
            };
            this.step3_Actuator = new WizardStep
            {
                Id = 3,
                AnswerType = AnswerType.ProgBusTools,
                Tool = DiagnosticToolType.None,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesSelectToolHeader2,
                Action = Resources_Diagnostics.scenarioLinksIssuesSelectToolAction2,
                OnAnswerSelected = OnStep3ActuatorAnswerSelected,
                OnStepSelected = OnStepToolSelectionSelected
            };
            this.step4_Prog = new WizardStep
            {
                Id = 41,
                AnswerType = AnswerType.Next,
                Tool = DiagnosticToolType.IdentificationLine,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesActuatorIdentificationHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDeviceIdentificationAction,
                OnStepSelected = OnStep4ProgSelected
            };
            this.step4_Bus = new WizardStep
            {
                Id = 42,
                AnswerType = AnswerType.Next,
                Tool = DiagnosticToolType.IdentificationBus,
                IsUserInteration = true,
                Header = Resources_Diagnostics.scenarioLinksIssuesActuatorIdentificationHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDeviceBusIdentificationAction,
                OnStepSelected = OnStep4BusSelected
            };
            // No user interaction and no header: its Yes/No branch is chosen in code by
            // OnStep5ConnectedSelected from the project links, not by the technician.
            this.step5_Test = new WizardStep
            {
                Id = 5,
                IsUserInteration = false,
                Tool = DiagnosticToolType.None,
                AnswerType = AnswerType.YesNo,
                OnStepSelected = OnStep5ConnectedSelected
            };
            // Waits on bus monitoring; its Triggered answer ends in
            // OnStep6ConnectedAnswerSelected, which picks the branch from the captured traffic.
            this.step6_Connected = new WizardStep
            {
                Id = 61,
                IsUserInteration = true,
                Tool = DiagnosticToolType.BusMonitoring,
                AnswerType = AnswerType.Triggered,
                Header = Resources_Diagnostics.scenarioLinksIssuesConnectedDevicesHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesConnectedAction,
                OnStepSelected = OnStep6ConnectSelected,
                OnAnswerSelected = OnStep6ConnectedAnswerSelected
            };
            // End point when the two devices share no link; it has no next steps and no selection
            // callback.
            this.step6_NotConnected = new WizardStep
            {
                Id = 62,
                IsUserInteration = true,
                Tool = DiagnosticToolType.None,
                AnswerType = AnswerType.Ok,
                Header = Resources_Diagnostics.scenarioLinksIssuesDiagnosticsHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesNotConnectedAction
            };
            // The two diagnostic end points differ only in their action text; each receives the
            // device to diagnose in StepResults from step 6.
            this.step7_Source = new WizardStep
            {
                Id = 71,
                IsUserInteration = true,
                Tool = DiagnosticToolType.None,
                AnswerType = AnswerType.Ok,
                Header = Resources_Diagnostics.scenarioLinksIssuesDiagnosticsHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDiagnosticsSourceAction,
                OnStepSelected = OnDiagnosticStepSelected
            };
            this.step7_Actuator = new WizardStep
            {
                Id = 71,
                IsUserInteration = true,
                Tool = DiagnosticToolType.None,
                AnswerType = AnswerType.Ok,
                Header = Resources_Diagnostics.scenarioLinksIssuesDiagnosticsHeader,
                Action = Resources_Diagnostics.scenarioLinksIssuesDiagnosticsActuatorAction,
                OnStepSelected = OnDiagnosticStepSelected
            };

            // Setup steps.
            step1_Source.NextSteps.Add(AnswerType.ProgTool, step2_Prog);
            // NextSteps only lists the possible branches; the one taken is whatever a callback
            // copies into NextStep.
            step1_Source.NextSteps.Add(AnswerType.BusTool, step2_Bus);

            step2_Prog.NextSteps.Add(AnswerType.Next, step3_Actuator);
            step2_Bus.NextSteps.Add(AnswerType.Next, step3_Actuator);

            step3_Actuator.NextSteps.Add(AnswerType.ProgTool, step4_Prog);
            step3_Actuator.NextSteps.Add(AnswerType.BusTool, step4_Bus);

            step4_Prog.NextSteps.Add(AnswerType.Next, step5_Test);
            step4_Bus.NextSteps.Add(AnswerType.Next, step5_Test);

            // Yes means the devices share at least one link in the project, and No means they
            // share none.
            step5_Test.NextSteps.Add(AnswerType.Yes, step6_Connected);
            step5_Test.NextSteps.Add(AnswerType.No, step6_NotConnected);

            // Yes means the monitored traffic contained one of the two devices, which sends the
            // technician on to the actuator; otherwise the source is diagnosed.
            step6_Connected.NextSteps.Add(AnswerType.Yes, step7_Actuator);
            step6_Connected.NextSteps.Add(AnswerType.No, step7_Source);

            StartingStep = step1_Source;
        }

        /// <summary>
        /// Publishing None while a tool choice is pending leaves no diagnostic tool open.
        /// </summary>
        private void OnStepToolSelectionSelected()
        {
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = DiagnosticToolType.None });
        }

        /// <summary>
        /// Copies the chosen branch into NextStep; any answer other than BusTool or ProgTool leaves
        /// NextStep as it was.
        /// </summary>
        private void OnStep1SourceAnswerSelected(AnswerType answer)
        {
            if (answer == AnswerType.BusTool)
            {
                step1_Source.NextStep = step1_Source.NextSteps[AnswerType.BusTool];
            }
            else if (answer == AnswerType.ProgTool)
            {
                step1_Source.NextStep = step1_Source.NextSteps[AnswerType.ProgTool];
            }
        }

        private void OnStep3ActuatorAnswerSelected(AnswerType answer)
        {
            if (answer == AnswerType.BusTool)
            {
                step3_Actuator.NextStep = step3_Actuator.NextSteps[AnswerType.BusTool];
            }
            else if (answer == AnswerType.ProgTool)
            {
                step3_Actuator.NextStep = step3_Actuator.NextSteps[AnswerType.ProgTool];
            }

            // Passes the source device list on to whichever actuator identification step follows,
            // where it is prefixed to the actuator result to form the pair.
            step3_Actuator.NextStep.PreviousResults = step3_Actuator.PreviousResults;
        }

        private void OnStep2ProgSelected()
        {
            // Open tool.
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step2_Prog.Tool });

            // The subscription token is kept on the step, and every tool result that arrives
            // re-runs this validation.
            step2_Prog.ResultToken = EventAggregator.Instance.Subscribe<ToolResultEventMessage>(message =>
            {
                var results = message.Results;

                // Only exactly one known device moves the wizard on; zero, several or unknown
                // devices only set a message and leave NextStep unchanged.
                if (results.Count == 0)
                {
                    step2_Prog.Result = Resources_Diagnostics.scenarioLinksIssuesNoDeviceFound;
                }
                else if (results.Count > 1)
                {
                    step2_Prog.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesToManyDevicesFound, results.Count);
                }
                else if (((BusDevice)results[0]).IsUnknown)
                {
                    step2_Prog.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesUnknownFound, ((BusDevice)results[0]).Address);
                }
                else
                {
                    // An empty Result marks success; the source device is stored on step 3 so that
                    // its answer handler can forward it.
                    step2_Prog.Result = string.Empty;
                    step2_Prog.StepResults = results;
                    step3_Actuator.PreviousResults = results;

                    step2_Prog.NextStep = step2_Prog.NextSteps[AnswerType.Next];
                }
            });
        }

        private void OnStep2BusSelected()
        {
            // Open tool.
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step2_Bus.Tool });

            step2_Bus.ResultToken = EventAggregator.Instance.Subscribe<ToolResultEventMessage>(message =>
            {
                var results = message.Results;

                if (results.Count == 0)
                {
                    step2_Bus.Result = Resources_Diagnostics.scenarioLinksIssuesNoDeviceFound;
                }
                else if (results.Count > 1)
                {
                    // The bus variant uses its own message for too many devices; every other rule
                    // matches the line variant above.
                    step2_Bus.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesBusToManyDevicesFound, results.Count);
                }
                else if (((BusDevice)results[0]).IsUnknown)
                {
                    step2_Bus.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesUnknownFound, ((BusDevice)results[0]).Address);
                }
                else
                {
                    step2_Bus.Result = string.Empty;
                    step2_Bus.StepResults = results;
                    step3_Actuator.PreviousResults = results;

                    step2_Bus.NextStep = step2_Bus.NextSteps[AnswerType.Next];
                }
            });
        }

        private void OnStep4ProgSelected()
        {
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step4_Prog.Tool });

            // The actuator is checked by the same rules as the source.
            step4_Prog.ResultToken = EventAggregator.Instance.Subscribe<ToolResultEventMessage>(message =>
            {
                var results = message.Results;

                if (results.Count == 0)
                {
                    step4_Prog.Result = Resources_Diagnostics.scenarioLinksIssuesNoDeviceFound;
                }
                else if (results.Count > 1)
                {
                    step4_Prog.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesToManyDevicesFound, results.Count);
                }
                else if (((BusDevice)results[0]).IsUnknown)
                {
                    step4_Prog.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesUnknownFound, ((BusDevice)results[0]).Address);
                }
                else
                {
                    step4_Prog.Result = string.Empty;
                    step4_Prog.StepResults = results;
                    // Builds the pair in a fixed order: with source 1.1.5 in PreviousResults and
                    // actuator 1.1.9 found here, the list is [1.1.5, 1.1.9]. Later steps rely on
                    // index 0 being the source and index 1 the actuator.
                    step5_Test.PreviousResults = step4_Prog.PreviousResults.Concat(results).ToList();

                    step4_Prog.NextStep = step4_Prog.NextSteps[AnswerType.Next];
                }
            });
        }

        private void OnStep4BusSelected()
        {
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step4_Bus.Tool });

            step4_Bus.ResultToken = EventAggregator.Instance.Subscribe<ToolResultEventMessage>(message =>
            {
                var results = message.Results;

                if (results.Count == 0)
                {
                    step4_Bus.Result = Resources_Diagnostics.scenarioLinksIssuesNoDeviceFound;
                }
                else if (results.Count > 1)
                {
                    step4_Bus.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesBusToManyDevicesFound, results.Count);
                }
                else if (((BusDevice)results[0]).IsUnknown)
                {
                    step4_Bus.Result = string.Format(Resources_Diagnostics.scenarioLinksIssuesUnknownFound, ((BusDevice)results[0]).Address);
                }
                else
                {
                    step4_Bus.Result = string.Empty;
                    step4_Bus.StepResults = results;
                    // Same pairing as the line variant: source first, then actuator.
                    step5_Test.PreviousResults = step4_Bus.PreviousResults.Concat(results).ToList();

                    step4_Bus.NextStep = step4_Bus.NextSteps[AnswerType.Next];
                }
            });
        }

        private void OnStep5ConnectedSelected()
        {
            // Open tool.
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step5_Test.Tool });

            // The cast assumes every forwarded result is a BusDevice.
            var results = step5_Test.PreviousResults.Cast<BusDevice>().ToList();

            // Anything but a source-actuator pair returns before NextStep is set.
            if (results.Count != 2)
                return;

            // Only S-mode devices are searched, and entries with no PhysicalDevice are skipped.
            var busDevices = installation.GetBusDevices(Welsaria.Omega.Core.Library.Products.BusType.S_MODE);

            var physicalDeviceA = busDevices.FirstOrDefault(d =>
            {
                if (d.PhysicalDevice == null)
                    return false;

                var sModeDevice = (SModeDevice)d.PhysicalDevice;
                // Builds the individual address as line address plus device number: a line
                // rendered as "1.1" with Ia 5 gives "1.1.5", which is compared with the Address of
                // the identified device.
                var address = LineDesigner.AddressToString(sModeDevice.Line.Address) + "." + sModeDevice.Ia;

                return results[0].Address == address;
            });

            var physicalDeviceB = busDevices.FirstOrDefault(d =>
            {
                if (d.PhysicalDevice == null)
                    return false;

                var sModeDevice = (SModeDevice)d.PhysicalDevice;
                var address = LineDesigner.AddressToString(sModeDevice.Line.Address) + "." + sModeDevice.Ia;

                return results[1].Address == address;
            });

            // If either identified device is not found in the project, the method returns without
            // choosing a branch.
            if (physicalDeviceA == null || physicalDeviceB == null)
                return;

            // Devices count as linked when their link Id sets overlap: Ids {10, 11} and {11, 12}
            // share 11, so Yes is taken, while {10} and {12} lead to No.
            var groupAddressesA = physicalDeviceA.GetLinks().Select(l => l.Id);
            var groupAddressesB = physicalDeviceB.GetLinks().Select(l => l.Id);

            step5_Test.NextStep = groupAddressesA.Intersect(groupAddressesB).Any() ?
                step5_Test.NextSteps[AnswerType.Yes]
                : step5_Test.NextSteps[AnswerType.No];

            // Forwards the pair to the chosen outcome step; step6_Connected reads it back in both
            // of its handlers.
            step5_Test.NextStep.PreviousResults = step5_Test.PreviousResults;
        }

        private void OnStep6ConnectSelected()
        {
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = step6_Connected.Tool });

            // Seeds the step's results with the first device of the pair, which is the source.
            step6_Connected.StepResults = new List<object> { step6_Connected.PreviousResults.FirstOrDefault() };

            step6_Connected.ResultToken = EventAggregator.Instance.Subscribe<ToolResultEventMessage>(message =>
            {
                var results = message.Results;
                // Each monitoring result replaces TemporaryList, so only the latest batch counts
                // when the answer is triggered.
                step6_Connected.TemporaryList = results;
            });
        }

        private void OnStep6ConnectedAnswerSelected(AnswerType type)
        {
            // The answer value is not read; the branch depends only on TemporaryList and the pair.
            var results = step6_Connected.PreviousResults.Cast<BusDevice>().ToList();

            if (results.Count != 2)
                return;

            // The null-conditional makes a missing TemporaryList compare as false, which falls
            // through to the source branch.
            if (step6_Connected.TemporaryList?.Count >= 1)
            {
                foreach (var device in step6_Connected.TemporaryList.Cast<BusDevice>().ToList())
                {
                    // A monitored device matches when its address equals either side of the pair:
                    // traffic from 1.1.5 or 1.1.9 with the pair [1.1.5, 1.1.9] takes Yes.
                    if (results.FirstOrDefault(d => d.Address == device.Address) != null)
                    {
                        step6_Connected.NextStep = step6_Connected.NextSteps[AnswerType.Yes];
                        // The actuator, index 1, is handed to the actuator diagnostic step; the
                        // first match ends the search.
                        step6_Connected.NextStep.StepResults = new List<object> { results[1] };

                        return;
                    }
                }
            }

            // If no traffic was captured or none of it matches the pair, the source, index 0, is
            // handed to the source diagnostic step.
            step6_Connected.NextStep = step6_Connected.NextSteps[AnswerType.No];
            step6_Connected.NextStep.StepResults = new List<object> { results[0] };
        }

        /// <summary>
        /// The final diagnostic steps show only text, so any open tool is closed by publishing
        /// None.
        /// </summary>
        private void OnDiagnosticStepSelected()
        {
            EventAggregator.Instance.Publish(new OpenToolEventMessage() { Tool = DiagnosticToolType.None });
        }
    }
}

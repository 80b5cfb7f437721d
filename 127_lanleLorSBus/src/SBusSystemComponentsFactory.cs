/*
 * Builds the fixed catalogue of system components that a layout can draw on. Each component holds
 * one or more power groups, and each group entry pairs a display label with a consumption in
 * milliamps. The Create…Group methods fill static group objects, which are then attached to
 * component view models. Create returns the one static collection that ValidateComponentExistance
 * later searches. Because the groups are static fields, a group added to two components is the
 * same object in both, as with the two zone modules. Labels and values are passed to each entry
 * separately, so changing a figure means changing both.
 */
using System.Collections.ObjectModel;
using System.Linq;
using lanleLor.SBus.ViewModels;
using lanleLor.SBus.Localization;

namespace lanleLor.SBus
{
    public static class SBusSystemComponentsFactory
    {
        #region Groups
        /// <summary>
        /// Contact-inputs group filled by CreateContactsGroup and shared by both zone modules.
        /// </summary>
        private static readonly SBusPowerGroupViewModel GroupContacts = new SBusPowerGroupRadiosViewModel
        {
            Caption = LocalizableStrings.Localized("AddInputsBase"),
        };

        /// <summary>
        /// Has the same caption as GroupContacts but is filled with a different set of currents by
        /// CreateContactsGroup25.
        /// </summary>
        private static readonly SBusPowerGroupViewModel GroupContacts25 = new SBusPowerGroupRadiosViewModel
        {
            Caption = LocalizableStrings.Localized("AddInputsBase"),
        };

        /// <summary>
        /// Built as the checkboxes group type, unlike the radio groups around it; a literal range
        /// suffix is appended after the localized caption text.
        /// </summary>
        private static readonly SBusPowerGroupViewModel Group3Outputs = new SBusPowerGroupCheckboxesViewModel
        {
            Caption = LocalizableStrings.Localized("AddOutputsBase") + " 1-3",
        };

        private static readonly SBusPowerGroupViewModel Group2Outputs = new SBusPowerGroupCheckboxesViewModel
        {
            Caption = LocalizableStrings.Localized("AddOutputsBase") + " 1-2",
        };

        /// <summary>
        /// Group5Outputs and Group6Outputs share a caption and differ only in how many current
        /// steps they receive.
        /// </summary>
        private static readonly SBusPowerGroupViewModel Group5Outputs = new SBusPowerGroupRadiosViewModel
        {
            Caption = "12 V " + LocalizableStrings.Localized("OutputBase"),
        };

        private static readonly SBusPowerGroupViewModel Group6Outputs = new SBusPowerGroupRadiosViewModel
        {
            Caption = "12 V " + LocalizableStrings.Localized("OutputBase"),
        };

        private static readonly SBusPowerGroupViewModel GroupWiredRf = new SBusPowerGroupRadiosViewModel
        {
            Caption = LocalizableStrings.Localized("AddInputsSafeKey")
        };
        #endregion

        /// <summary>
        /// Starts empty and is filled only by Create, so lookups made before then find nothing.
        /// </summary>
        private static readonly ObservableCollection<SBusSystemComponentViewModel> SystemComponents = new ObservableCollection<SBusSystemComponentViewModel>();

        private static void CreateContactsGroup()
        {
            // The mA figure appears twice: once in GetDesc for the label and once as the value.
            // With 23, the label reads 23 mA followed by the text in brackets, and the consumption
            // is 23.
            var entryModel = new SBusPowerConsumptionEntryViewModel(GetDesc(23, LocalizableStrings.Localized("NormalWithEol")), 23);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDesc(40, LocalizableStrings.Localized("NCContacts")), 40);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDesc(19, LocalizableStrings.Localized("NOContacts")), 19);
            GroupContacts.Entries.Add(entryModel);
            GroupContacts.Entries.Add(entryModel2);
            GroupContacts.Entries.Add(entryModel3);
        }

        #region Strings
        private static string GetDescOut(int ma, int outputNr)
        {
            // For 15 and 1 this yields 15 mA, followed in brackets by the localized output word
            // and the number 1.
            return $"{ma} mA ({LocalizableStrings.Localized("OutputBase")} {outputNr})";
        }

        private static string GetDescVOut(int ma, int outputNr)
        {
            // Puts a voltage before the word instead of a number after it: 50 and 12 give 50 mA,
            // followed in brackets by 12 V and the output word.
            return $"{ma} mA ({outputNr} V {LocalizableStrings.Localized("OutputBase")})";
        }

        private static string GetDesc(int ma, string desc)
        {
            return $"{ma} mA ({desc})";
        }
        #endregion

        private static void CreateOutputs3Group()
        {
            // A 0 mA first entry stands for no outputs; it is followed by one 15 mA entry per
            // output.
            var entryModel = new SBusPowerConsumptionEntryViewModel(LocalizableStrings.Localized("NoOutputs"), 0);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDescOut(15, 1), 15);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDescOut(15, 2), 15);
            var entryModel4 = new SBusPowerConsumptionEntryViewModel(GetDescOut(15, 3), 15);

            Group3Outputs.Entries.Add(entryModel);
            Group3Outputs.Entries.Add(entryModel2);
            Group3Outputs.Entries.Add(entryModel3);
            Group3Outputs.Entries.Add(entryModel4);
        }

        private static void CreateOutputs2Group()
        {
            var entryModel1 = new SBusPowerConsumptionEntryViewModel(LocalizableStrings.Localized("NoOutputs"), 0);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDescOut(15, 1), 15);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDescOut(15, 2), 15);

            Group2Outputs.Entries.Add(entryModel1);
            Group2Outputs.Entries.Add(entryModel2);
            Group2Outputs.Entries.Add(entryModel3);
        }

        private static void CreateContactsGroup25()
        {
            var entryModel = new SBusPowerConsumptionEntryViewModel(GetDesc(25, LocalizableStrings.Localized("NormalWithEol")), 25);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDesc(40, LocalizableStrings.Localized("NCContacts")), 40);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDesc(16, LocalizableStrings.Localized("NOContacts")), 16);
            GroupContacts25.Entries.Add(entryModel);
            GroupContacts25.Entries.Add(entryModel2);
            GroupContacts25.Entries.Add(entryModel3);
        }

        private static void CreateOutputs5Group()
        {
            // The localized format string receives 12 as its argument; the remaining entries step
            // up by 50 mA to 200.
            var entryModel = new SBusPowerConsumptionEntryViewModel(string.Format(LocalizableStrings.Localized("NoConcreteOutput"), 12), 0);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(50, 12), 50);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(100, 12), 100);
            var entryModel4 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(150, 12), 150);
            var entryModel5 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(200, 12), 200);

            Group5Outputs.Entries.Add(entryModel);
            Group5Outputs.Entries.Add(entryModel2);
            Group5Outputs.Entries.Add(entryModel3);
            Group5Outputs.Entries.Add(entryModel4);
            Group5Outputs.Entries.Add(entryModel5);
        }

        private static void CreateOutputs6Group()
        {
            var entryModel = new SBusPowerConsumptionEntryViewModel(string.Format(LocalizableStrings.Localized("NoConcreteOutput"), 12), 0);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(50, 12), 50);
            var entryModel3 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(100, 12), 100);
            var entryModel4 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(150, 12), 150);
            var entryModel5 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(200, 12), 200);
            // One step more than Group5Outputs, reaching 250 mA.
            var entryModel6 = new SBusPowerConsumptionEntryViewModel(GetDescVOut(250, 12), 250);

            Group6Outputs.Entries.Add(entryModel);
            Group6Outputs.Entries.Add(entryModel2);
            Group6Outputs.Entries.Add(entryModel3);
            Group6Outputs.Entries.Add(entryModel4);
            Group6Outputs.Entries.Add(entryModel5);
            Group6Outputs.Entries.Add(entryModel6);
        }

        private static void CreateWiredRfGroup()
        {
            // These labels are built inline rather than through GetDesc, but follow the same shape
            // of mA figure plus bracketed text.
            var entryModel = new SBusPowerConsumptionEntryViewModel($"43 mA ({LocalizableStrings.Localized("SafeWired")})", 43);
            var entryModel2 = new SBusPowerConsumptionEntryViewModel($"75 mA ({LocalizableStrings.Localized("SafeRF")})", 75);

            GroupWiredRf.Entries.Add(entryModel);
            GroupWiredRf.Entries.Add(entryModel2);
        }

        private static SBusPowerGroupRadiosViewModel CreateGroup(double powerConsumption, string caption)
        {
            // double.ToString uses the current culture, so a fractional value is formatted
            // accordingly; 65 becomes "65 mA". Each call makes a new single-entry group object,
            // unlike the shared static groups.
            var entryModel = new SBusPowerConsumptionEntryViewModel(powerConsumption.ToString() + " mA", powerConsumption);
            var groupModel = new SBusPowerGroupRadiosViewModel
            {
                Caption = caption,
                Entries = { entryModel }
            };
            return groupModel;
        }

        /// <summary>
        /// Fills all seven static groups with their entries.
        /// </summary>
        private static void CreateGroups()
        {
            CreateContactsGroup();
            CreateContactsGroup25();
            CreateOutputs3Group();
            CreateOutputs2Group();
            CreateOutputs5Group();
            CreateWiredRfGroup();
            CreateOutputs6Group();
        }

        private static void CreateSystemComponents()
        {
            var strandModel = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("ZoneModuleMGE"),
            };
            strandModel.Groups.Add(GroupContacts);
            strandModel.Groups.Add(Group3Outputs);
            strandModel.Groups.Add(Group5Outputs);

            var strandModel2 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("ZoneModuleMGA"),
            };
            strandModel2.Groups.Add(GroupContacts);
            strandModel2.Groups.Add(Group3Outputs);
            strandModel2.Groups.Add(Group5Outputs);

            var strandModel3 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("SafeKeyModule"),
            };
            strandModel3.Groups.Add(GroupWiredRf);

            // Only the keypad sets Type, to SBus3; the other components keep whatever default
            // SBusSystemComponentViewModel gives Type.
            var strandModel5 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("KeyPadModule"),
                Type = SBusType.SBus3,
            };
            // Single-entry groups are given an empty caption.
            strandModel5.Groups.Add(CreateGroup(65, ""));

            var strandModel6 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("InfraredModuleIRXB"),
            };
            strandModel6.Groups.Add(CreateGroup(9, ""));

            var strandModel7 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("InfraredModuleIRXC"),
            };
            strandModel7.Groups.Add(CreateGroup(11, ""));

            var strandModel8 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("DualModuleEIMXB"),
            };
            strandModel8.Groups.Add(CreateGroup(12, ""));

            var strandModel9 = new SBusSystemComponentViewModel()
            {
                Caption = LocalizableStrings.Localized("DualModuleEIMXC"),
            };
            strandModel9.Groups.Add(CreateGroup(14, ""));

            // Insertion order sets catalogue order: the keypad, built before the infrared and dual
            // modules, is added last.
            SystemComponents.Add(strandModel);
            SystemComponents.Add(strandModel2);
            SystemComponents.Add(strandModel3);
            SystemComponents.Add(strandModel6);
            SystemComponents.Add(strandModel7);
            SystemComponents.Add(strandModel8);
            SystemComponents.Add(strandModel9);
            SystemComponents.Add(strandModel5);
        }

        public static ObservableCollection<SBusSystemComponentViewModel> Create()
        {
            // Groups are filled before the components that reference them are placed in the
            // catalogue.
            CreateGroups();
            CreateSystemComponents();
            return SystemComponents;
        }

        public static bool ValidateComponentExistance(string name, SBusType type)
        {
            // A match needs both the type and an exact, case-sensitive caption; since captions are
            // localized, the name must be in the current language's form.
            return SystemComponents.Where(c => c.Type == type).Where(c => c.Caption.Equals(name)).Count() > 0;
        }
    }
}

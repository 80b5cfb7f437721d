using System.Collections.Generic;
using System.Linq;
using lanleLor.AnalogDevice.Communication.Parsers;
using lanleLor.AnalogDevice.Interfaces;
using lanleLor.AnalogDevice.Model;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.AnalogDevice.ViewModels
{
    /// <summary>One logic gate as read from the device: in use, its function and its inputs as text.</summary>
    public class LogicViewModel : ViewModelBase
    {
        public LogicViewModel(LogicConfiguration configuration, ILogicInputRenderer inputRenderer)
        {
            Number = configuration.Index + 1;
            InUse = configuration.InUse.ToStatus();
            Function = Localization.LocalizableStrings.Localized(configuration.Function.ToString());
            Inputs = configuration.Inputs.Select(inputRenderer.RenderInput).ToList();
        }

        public int Number { get; }
        public Status InUse { get; }
        public string Function { get; }
        public IReadOnlyList<string> Inputs { get; }
    }

    /// <summary>The logic tab of an analog device: the configuration of each logic gate.</summary>
    public class LogicTabViewModel : TabItemViewModelBase
    {
        private readonly IHelpDisplayer _helpDisplayer;

        public LogicTabViewModel(IAnalogDevice device, ILogicInputRenderer logicInputRenderer, IHelpDisplayer helpDisplayer)
        {
            _helpDisplayer = helpDisplayer;
            Caption = Localization.LocalizableStrings.Localized("Logic");
            Logics = device.LogicConfigurations.OrderBy(l => l.Index).Select(l => new LogicViewModel(l, logicInputRenderer)).ToList();
        }

        public IReadOnlyList<LogicViewModel> Logics { get; }

        public override void OnEnter()
        {
            _helpDisplayer.DisplayHelp(_helpDisplayer.HelpUtils.GetHelpSource("lanleLor.AnalogDevice.Help.HelpLogic_{0}.html"));
        }
    }
}

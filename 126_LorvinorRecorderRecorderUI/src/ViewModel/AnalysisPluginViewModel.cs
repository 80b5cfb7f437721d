/*
 * Wraps an analysis plugin for a selectable list. It exposes the plugin's menu title as Text and
 * an IsSelected flag that starts true, so every plugin counts as chosen until the user clears it.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using Lorvinor.Recorder.Evaluation.Analysis;
namespace Lorvinor.Recorder.RecorderUI.ViewModel
{
    public partial class AnalysisPluginViewModel : ObservableObject
    {
        private readonly IAnalysisPlugin _analysisPlugin;

        [ObservableProperty]
        private bool _isSelected = true;

        public AnalysisPluginViewModel(IAnalysisPlugin analysisPlugin)
        {
            _analysisPlugin = analysisPlugin;
        }

        public string Text => _analysisPlugin.MenuTitle;

        public IAnalysisPlugin Plugin => _analysisPlugin;
    }
}

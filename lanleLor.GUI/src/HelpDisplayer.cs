using System;
using lanleLor.Base.Interfaces;
using lanleLor.Base.ViewModels;

namespace lanleLor.GUI
{
    /// <summary>
    /// The help pane of the main window: a screen finds its help page through HelpUtils
    /// (lanleLor.Base.Help) and asks for it to be shown.
    /// </summary>
    public class HelpDisplayer : NotifyPropertyChanged, IHelpDisplayer
    {
        private Uri _currentHelp;

        public HelpDisplayer(IHelpUtils helpUtils)
        {
            HelpUtils = helpUtils;
        }

        public IHelpUtils HelpUtils { get; }

        public Uri CurrentHelp
        {
            get => _currentHelp;
            private set { _currentHelp = value; OnPropertyChanged(); }
        }

        public void DisplayHelp(Uri helpUri)
        {
            CurrentHelp = helpUri;
        }
    }
}

/*
 * Opens a help dialog with a header and the given title through the single-instance mechanism,
 * building fresh content from the supplied function each time a new window is created.
 */
using System;

namespace JaldeMex.Omega.Common.Controls
{
    public class HelpProvider : SingleInstanceDialogProvider
    {
        private Func<object> _provideContent;
        private string _title;

        public HelpProvider(Func<object> provideContent, string title)
        {
            _instantiateWindow = InstantiateWindow;
            _provideContent = provideContent;
            _title = title;
        }

        private ModalDialogWindow InstantiateWindow()
        {
            return new ModalDialogWindow(_provideContent.Invoke(), true, _title);
        }
    }
}

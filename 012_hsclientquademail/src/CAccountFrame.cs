using System.Windows.Controls;
using System.Xml;
using dalnetix;
using dalnetix.UI.Extension;

namespace hs_client_quad_email
{
    /// <summary>
    /// Design of an account line: &lt;account_frame pitch=".."&gt;&lt;account .../&gt;&lt;refresh .../&gt;&lt;/account_frame&gt;
    /// (the buttons of the first line; each further line lies pitch pixels lower).
    /// </summary>
    class CAccountFrameData
    {
        public CAccountFrameData(XmlReader xml)
        {
            int pitch;
            int.TryParse(xml.GetAttribute("pitch"), out pitch);
            Pitch = pitch;
            if (xml.IsEmptyElement) return;
            using (XmlReader subtree = xml.ReadSubtree())
            {
                subtree.Read();
                while (subtree.Read())
                {
                    if (subtree.NodeType != XmlNodeType.Element) continue;
                    if (subtree.Name == "account") AccountButtonData = new CButtonData(subtree);
                    else if (subtree.Name == "refresh") RefreshButtonData = new CButtonData(subtree);
                }
            }
        }

        public int Pitch { get; private set; }
        public CButtonData AccountButtonData { get; private set; }
        public CButtonData RefreshButtonData { get; private set; }
    }

    /// <summary>
    /// One line of the account list: the account's button and its refresh button.
    /// </summary>
    class CAccountFrame
    {
        public CAccountFrame(Canvas display, CAccountFrameData data, int index, CButton.DelegateOnClickKey onClick, CButton.DelegateOnClickKey onRefresh)
        {
            AccountButton = CButton.create(data.AccountButtonData, display, onClick, index);
            AccountButton.Top(AccountButton.Top() + index * data.Pitch);
            if (onRefresh != null && data.RefreshButtonData != null)
            {
                RefreshButton = CButton.create(data.RefreshButtonData, display, onRefresh, index);
                RefreshButton.Top(RefreshButton.Top() + index * data.Pitch);
            }
        }

        public CButton AccountButton { get; private set; }
        public CButton RefreshButton { get; private set; }

        public void clear()
        {
            AccountButton.clear();
            if (RefreshButton != null) RefreshButton.clear();
        }
    }
}

/*
 * Defines the colour, axis and axis-count choices and the plotted-line record that a chart
 * configuration holds. Each choice class keeps an id and a name, and its ToString returns the
 * translated name, so list controls can show the objects directly. CLine holds a line's caption,
 * compression, colour, axis, archive links and live-value link. It also builds a grid field that
 * offers CAxis.axis1 and CAxis.axis2. The static axis instances and CDiagramm.instance must be set
 * before any line is constructed.
 */
using de.cyteza.config_framework;

namespace diagramm_config
{
    class CColor
    {
        public int id;
        string name = "";

        public CColor(int _id, string _name)
        {
            id = _id;
            name = _name;
        }
        public override string ToString()
        {
            return (CQConfig.FW.Translate(name));
        }
    }

    class CAxis
    {
        public int id;
        string name = "";

        public static CAxis axis1;
        public static CAxis axis2;
        public CAxis(int _id, string _name)
        {
            id = _id;
            name = _name;
        }

        public override string ToString()
        {
            return (CQConfig.FW.Translate(name));
        }
    }
    public class CAxisCount
    {
        public static CAxisCount axis1;
        public static CAxisCount axis2;
        private int id;
        private string name = "";

        public CAxisCount(int _id, string _name)
        {
            id = _id;
            name = _name;
        }

        public override string ToString()
        {
            return (CQConfig.FW.Translate(name));
        }
    }
    class CLine
    {
        /// <summary>
        /// Shared counter for line IDs, used by every CLine in the process. Each line built with
        /// createID takes its current value and then advances it, so successive lines get 1, 2, 3.
        /// </summary>
        static internal int Sequence = 1;
        public int ID { get; internal set; }

        private string _caption = "";
        public string caption { get { return _caption; } set { _caption = value; } }

        private CCompresion _compression = CCompresion.compression_min;
        public CCompresion compression { get { return (_compression); } set { _compression = value; } }

        private CColor _color;
        public CColor color { get { return (_color); } set { _color = value; } }

        private CAxis _axis;
        public CAxis axis { get { return (_axis); } set { _axis = value; } }


        private CPluginLinkArchive _archiv_hour = new CPluginLinkArchive();
        public CPluginLinkArchive archiv_hour { get { return (_archiv_hour); } set { _archiv_hour = value; } }

        private CPluginLinkArchive _archiv_day = new CPluginLinkArchive();
        public CPluginLinkArchive archiv_day { get { return (_archiv_day); } set { _archiv_day = value; } }

        private CPluginLinkArchive _archiv_week = new CPluginLinkArchive();
        public CPluginLinkArchive archiv_week { get { return (_archiv_week); } set { _archiv_week = value; } }

        private CPluginLinkArchive _archiv_month = new CPluginLinkArchive();
        public CPluginLinkArchive archiv_month { get { return (_archiv_month); } set { _archiv_month = value; } }

        private CPluginLinkArchive _archiv_year = new CPluginLinkArchive();
        public CPluginLinkArchive archiv_year { get { return (_archiv_year); } set { _archiv_year = value; } }

        private CPluginLinkCObject _aktWert = new CPluginLinkCObject();
        public CPluginLinkCObject aktWert { get { return (_aktWert); } set { _aktWert = value; } }

        public CGridFieldList axisGridField;
        /// <summary>
        /// Passing false leaves ID at 0, for code in the assembly to assign later, and does not
        /// advance Sequence.
        /// </summary>
        public CLine(bool createID = true)
        {
            if (createID)
            {
                ID = Sequence++;
            }
            axisGridField = new CGridFieldList(4, CQConfig.FW.Translate("#0-3_line_axis"), CQConfig.FW.Translate("#0-3_line_axis_comment"),
            new CAxis[] { CAxis.axis1, CAxis.axis2 }, this, "axis");
            // Visibility is decided once, when the line is built, by comparing by reference with
            // the shared CAxisCount.axis2 instance. A later change of the axis count does not
            // update it here.
            axisGridField.Visible = CDiagramm.instance.axis_count == CAxisCount.axis2;
        }

        /// <summary>
        /// Lists show a line by its caption, so a line with an empty caption displays as blank.
        /// </summary>
        public override string ToString()
        {
            return _caption;
        }
    }
}

namespace BOSCommon.ValueTypes
{
    /// <summary>An enumerated value: the current mode and the list of modes it can take.</summary>
    [Serializable]
    public partial class BOSEnum
    {
        public BOSEnum()
        {
        }

        public BOSEnum(int mode, List<EnumItem> statusValues)
        {
            Mode = mode;
            StatusValues = statusValues;
        }

        public int Mode { get; set; }
        public List<EnumItem> StatusValues { get; set; } = new List<EnumItem>();

        /// <summary>Makes the modes 0..n-1 from a list of texts.</summary>
        public void CreateFromList(List<string> texts)
        {
            StatusValues = texts.Select((text, index) => new EnumItem(index, text)).ToList();
        }

        /// <summary>The text of the current mode, or its number when it has none.</summary>
        public string GetName() => StatusValues.FirstOrDefault(s => s.Value == Mode)?.Text ?? Mode.ToString();

        public override string ToString() => GetName();
    }

    /// <summary>One mode of a BOSEnum.</summary>
    [Serializable]
    public class EnumItem
    {
        public EnumItem()
        {
        }

        public EnumItem(int value, string text)
        {
            Value = value;
            Text = text;
        }

        public int Value { get; set; }
        public string Text { get; set; }

        public override string ToString() => Text;
    }
}

namespace BOSCommon.ValueTypes
{
    public partial class BOSEnum
    {
        /// <summary>An enumeration whose modes 0..n-1 have the given texts, at mode 0.</summary>
        public BOSEnum(List<string> texts)
        {
            CreateFromList(texts);
        }
    }
}

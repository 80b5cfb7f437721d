namespace BOSCommon.Node.Common
{
    public abstract partial class NodeBase
    {
        /// <summary>Tells the host (and through it clients and references) that a value or setting changed to the given value.</summary>
        public void PropertyChanged(string propertyName, object value)
        {
            Host?.PropertyChanged(propertyName, value);
        }
    }
}

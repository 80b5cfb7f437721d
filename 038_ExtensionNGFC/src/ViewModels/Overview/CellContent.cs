/*
 * A typed view over CellContent's value that casts back to T on every read.
 */
namespace Extension.NGFC.ViewModels.Overview
{
    public class CellContent<T> : CellContent
    {
        public CellContent(byte associatedOutput) : base(associatedOutput)
        {
            // Gives reads a T default before any set.
            Value = default(T);
        }

        public new T Value
        {
            get => (T)base.Value;
            set => base.Value = value;
        }
    }
}

/// <summary>
/// Copies a bnk and clones its byte array b, which must be non-null.
/// </summary>
public class StructCloner
{
    #region ClassMethods
    public static bnk CloneInfo(bnk info)
    {
        bnk copy = new bnk();
        copy.a = info.a;
        copy.b = ((byte[])(info.b.Clone()));
        return copy;
    }
    #endregion
}

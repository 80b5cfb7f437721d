namespace lanleLor.Base
{
    /// <summary>
    /// Objects of the running tool handed to an extension when it is initialized.
    /// </summary>
    public class lanleLorContext
    {
    }
}

namespace Cyteza.Ets.Sdk.AddIns.AddInViews
{
    /// <summary>
    /// What a dialog shown through <see cref="IDialogService"/> blocks: the whole program or the add-in's panel only.
    /// </summary>
    [Properties.PublicAPI]
    public enum ModalScope
    {
        Application,
        AddIn
    }
}

namespace lanleLor.SBus.ViewModels
{
    public partial class SBusStrandViewModel
    {
        /// <summary>
        /// True for a whole-numbered row, a component of the strand itself; its children are numbered
        /// parent + 0.1 per child (see RefreshNumbers).
        /// </summary>
        private static bool IsInteger(SBusStrandRowViewModel row)
        {
            return row.Component.Parent == null;
        }
    }
}

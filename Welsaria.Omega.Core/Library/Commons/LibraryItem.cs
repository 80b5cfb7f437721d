/*
 * An entry of the product library: its identifier, its order among its siblings and its texts
 * (label, basic label for the simple design, description), read through LocalizationManager.
 */
namespace Welsaria.Omega.Core.Library.Commons
{
    public class LibraryItem
    {
        public string Id { get; set; }
        public int Order { get; set; }
        public string Text { get; set; }
        public string BasicText { get; set; }
        public string DescriptionText { get; set; }
    }
}

/*
 * Categorises overview rows; Plain, value zero, is the default.
 */
namespace Extension.NGFC.ViewModels.Overview
{
    public enum RowCategory
    {
        Plain = 0x00,
        Shading = 0x01,
        Switch = 0x02
    }
}

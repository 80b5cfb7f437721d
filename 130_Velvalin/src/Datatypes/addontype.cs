/*
 * Byte-backed enum of add-on kinds, with None as zero.
 */
namespace Velvalin.Datatypes
{
  public enum AddonType : byte
  {
    None     = 0,
    PlugIn   = 1,
    Symbols  = 2,
    Template = 3,
    Addon    = 4
  }
}

/*
 * Byte-backed terminal kinds; Terminal.Create casts its parsed type attribute to this enum.
 */
namespace Velvalin.Datatypes
{
  public enum TerminalType : byte
  {
    Unknown = 0,
    C9      = 1,
    C19     = 2,
    C9V2    = 3,
    C19V2   = 4,
    G1      = 5,
    NCP     = 6
  }
}

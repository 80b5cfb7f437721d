/*
 * Byte-backed enum of function key kinds, with None as zero.
 */
namespace Velvalin.Datatypes
{
  public enum FunctionKeyType: byte
  {
    None       = 0,
    Favorites  = 1,
    MyTouch    = 2,
    Function   = 3,
    Note       = 4,
    UserChange = 5,
    Browser    = 6,
    Cultures   = 7
  }
}

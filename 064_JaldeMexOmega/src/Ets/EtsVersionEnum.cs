/*
 * ETS editions, valued by major version number; None is zero.
 */
namespace JaldeMex.Omega.Ets
{
  public enum EtsVersionEnum
  {
    None,
    ETS5 = 5,
    ETS6 = 6
  }
}

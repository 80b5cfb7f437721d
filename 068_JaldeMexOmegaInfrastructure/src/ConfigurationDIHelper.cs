/*
 * Most callers import DIHelper from its older home, JaldeMex.Omega.Configuration. This name adds no
 * member and no state: every call through it binds to the static members of
 * JaldeMex.Omega.Infrastructure.DIHelper, so both names share one service collection and provider.
 */
namespace JaldeMex.Omega.Configuration
{
    public abstract class DIHelper : JaldeMex.Omega.Infrastructure.DIHelper
    {
    }
}

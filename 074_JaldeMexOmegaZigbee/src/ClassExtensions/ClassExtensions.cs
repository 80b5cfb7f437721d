/*
 * Home of the Zigbee class extensions that the message models import; none of their members is
 * called by the code built here, so the namespace holds no type yet.
 */
namespace JaldeMex.Omega.Zigbee.ClassExtensions
{
}

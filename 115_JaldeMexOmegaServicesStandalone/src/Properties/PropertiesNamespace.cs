/*
 * The project's Properties namespace, which two files import; none of its members is used.
 */
namespace JaldeMex.Omega.Services.Standalone.Properties
{
}

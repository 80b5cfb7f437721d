/*
 * Controller models with explicit values; None = 0 is the default.
 */
namespace JaldeMex.Omega.Services.Controllers
{
    public enum EnumControllerType
    {
        None = 0,
        Homelynk = 1,
        Spacelynk = 2,
        Fellerlynk = 3,
    }
}

// The Resources_Controllers strings the panel screens (059) use.
namespace JaldeMex.Omega.Services.Resources
{
    public partial class Resources_Controllers
    {
        public static string txtAddressRange3 => ResourceManager.GetString("txtAddressRange3", resourceCulture);

        public static string txtDeleteControllerModalTitle => ResourceManager.GetString("txtDeleteControllerModalTitle", resourceCulture);

        public static string txtErrorControllerType => ResourceManager.GetString("txtErrorControllerType", resourceCulture);

        public static string txtSchedulersToDelete => ResourceManager.GetString("txtSchedulersToDelete", resourceCulture);

        public static string txtUnableToAddController => ResourceManager.GetString("txtUnableToAddController", resourceCulture);

        public static string txtZigBeeDevicesToDelete => ResourceManager.GetString("txtZigBeeDevicesToDelete", resourceCulture);
    }
}

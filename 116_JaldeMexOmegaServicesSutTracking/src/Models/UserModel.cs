/*
 * Holds user data for tracking; each field except UserAccountId is written as its own named value,
 * with IsTracked sent as text.
 */
namespace JaldeMex.Omega.Services.SutTracking.Models
{
    public class UserModel : ITrackingModel
    {
        public string UserGuid { get; set; }
        public string UserAccountId { get; set; }
        public string UserCountry { get; set; }
        public string Software { get; set; }
        public string Version { get; set; }
        public bool IsTracked { get; set; }
    }
}

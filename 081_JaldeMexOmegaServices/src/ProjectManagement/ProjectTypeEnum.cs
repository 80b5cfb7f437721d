/*
 * Building categories for a project; Residential is the default value.
 */
namespace JaldeMex.Omega.Services.ProjectManagement
{
    /// <summary>
    /// Project type list
    /// </summary>
    public enum ProjectTypeEnum
    {
        Residential,
        Offices,
        Hotel,
        Education,
        HealthCare,
        Retail,
        Other,
        Home
    }
}

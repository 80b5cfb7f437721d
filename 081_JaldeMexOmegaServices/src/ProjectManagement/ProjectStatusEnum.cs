/*
 * Project states Draft, Ready and Commissioned; Draft is the default value.
 */
namespace JaldeMex.Omega.Services.ProjectManagement
{
    /// <summary>
    /// Project status list
    /// </summary>
    public enum ProjectStatusEnum
    {
        Draft,
        Ready,
        Commissioned
    }
}

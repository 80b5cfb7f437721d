/*
 * Declares what a usage-tracking back end offers: setup, a reachability check, recording users and
 * projects, and deleting a project, with the recording and deleting methods returning tasks.
 */
using JaldeMex.Omega.Configuration;
using JaldeMex.Omega.Services.SutTracking.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace JaldeMex.Omega.Services.SutTracking
{
    public interface IRemoteTrackingService
    {
        void Initialize(IConfigSettings configSettings, string serverType);

        bool IsAlive();

        Task TrackProjectAsync(string userId, ProjectModel project, List<DeviceModel> devices);

        Task DeleteProjectAsync(string projectId);

        Task TrackUserAsync(UserModel user);
    }
}

/*
 * Declares the operations on a CYTEZA topology of areas that hold lines, which hold segments, with
 * devices placed on a segment by area, line and segment address. Devices are kept in two lists,
 * associated with the controller or not, and the manager can count them and the power supplies the
 * topology requires within the line and per-segment power limits it exposes. The topology is built
 * either by the electrician algorithm or refreshed for integrators, and can be pulled from the
 * core model. Other operations swap between IP and TP backbones, create lines in area 0 and remove
 * empty structure or unassigned couplers and power supplies. ToasterEvent carries notifications.
 */
using JaldeMex.Omega.Common.Controls.Toaster;
using JaldeMex.Omega.Services.CytezaTopology.Models;
using Welsaria.Omega.Core.Model;
using System;
using System.Collections.Generic;

namespace JaldeMex.Omega.Services.CytezaTopology
{
    /// <summary>
    /// Interface for the CYTEZA topology operations
    /// </summary>
    public interface ICytezaTopologyManager
    {
        /// <summary>
        /// Gets A value indicating whether the user is an integrator.
        /// </summary>
        /// <value>
        /// <c>true</c> if the user is an integrator; otherwise, <c>false</c>.
        /// </value>
        bool IsIntegratorVersion { get; }

        /// <summary>
        /// Gets the max number of lines supported by the controller
        /// </summary>
        int MaxLines { get; }

        /// <summary>
        /// Gets the maximum power supply conso per seg.
        /// </summary>
        /// <value>
        /// The maximum power supply conso.
        /// </value>
        int SegmentMaxPowerConso { get; }

        /// <summary>
        /// Gets the CYTEZA areas list containing their sub lines and segments
        /// </summary>
        List<CytezaArea> CytezaAreas { get; }

        /// <summary>
        /// Gets the devices that are associated with the controller
        /// </summary>
        List<CytezaDevice> AssociatedDevices { get; }

        /// <summary>
        /// Gets the devices that are not associated with the controller
        /// </summary>
        List<CytezaDevice> NotAssociatedDevices { get; }

        /// <summary>
        /// Gets or sets the ETS commission service toaster.
        /// </summary>
        EventHandler<NotificationToasterEventArgs> ToasterEvent { get; set; }

        /// <summary>
        /// Adds a device to a specific segment
        /// </summary>
        /// <param name="device">the device</param>
        /// <param name="area">area address</param>
        /// <param name="line">line address</param>
        /// <param name="seg">segment address</param>
        void AddDeviceToSegment(CytezaDevice device, int area, int line, int seg);

        /// <summary>
        /// Takes an existing device and the device to put in its place and returns a bool whose
        /// meaning the implementation defines.
        /// </summary>
        bool ChangeSpecialDevice(CytezaDevice originalDevice, CytezaDevice newDevice);

        /// <summary>
        /// Clean the topology (Segments/Lines/Areas)
        /// </summary>
        void CleanTopology();

        /// <summary>
        /// Computes the electrician cyteza topology.
        /// </summary>
        bool ComputeElectricianCytezaTopology();

        /// <summary>
        /// Creates a new line in area 0.
        /// </summary>
        /// <param name="decAddress">The dec address. If &lt;= 0, will be calculated.</param>
        Line CreateLine(int decAddress);

        /// <summary>
        /// Runs the electrician' topology algorithm, in order to set-up segments and lines for the devices
        /// </summary>
        void ExecuteElectricianTopology();

        /// <summary>
        /// Gets the number of devices in the cyteza topology.
        /// </summary>
        /// <returns>number of devices</returns>
        int GetNumberOfDevices();

        /// <summary>
        /// Gets the number of not associated devices with the project coupling
        /// </summary>
        /// <returns>
        /// Return how many devices are not associated
        /// </returns>
        int GetNumberOfNotAssociatedDevices();

        /// <summary>
        /// Calculates the power supply required for the pre-built CYTEZA topology.
        /// </summary>
        /// <returns>The number of power supply needed</returns>
        double GetRequiredPowerSupply();

        /// <summary>
        /// Sets the topology for the integrator.
        /// </summary>
        void RefreshIntegratorTopology();

        /// <summary>
        /// Removes the device from segment.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="area">The area.</param>
        /// <param name="line">The line.</param>
        /// <param name="seg">The seg.</param>
        void RemoveDeviceFromSegment(CytezaDevice device, int area, int line, int seg);

        /// <summary>
        /// Removes the devices from area 0.
        /// </summary>
        void RemoveDevicesFromArea0();

        /// <summary>
        /// Swap the Ip to tp backbone.
        /// </summary>
        void SwapIpToTpBackbone();

        /// <summary>
        /// Swap the TP to Ip backbone, for the electrician version.
        /// </summary>
        void SwapTpToIpBackbone();

        /// <summary>
        /// Unassigned couplers cleanup.
        /// </summary>
        void UnassignedCouplersCleanup();

        /// <summary>
        /// Unassigned power supply cleanup.
        /// </summary>
        void UnassignedPowerSupplyCleanup();

        /// <summary>
        /// Updates the topology from Core.
        /// </summary>
        void UpdateTopologyFromCore();
    }
}

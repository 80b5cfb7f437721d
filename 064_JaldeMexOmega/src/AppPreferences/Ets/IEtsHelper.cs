/*
 * Declares the queries for checking which ETS editions are installed and which CYTEZA applications
 * each one holds. Every query except EtsAppIdToName takes an EtsVersionEnum, so results are per
 * edition. ProgramData is a settable path for the ETS data folder, and EtsAppIdToName turns an
 * application id into a readable name.
 */
using JaldeMex.Omega.Ets;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Omega.AppPreferences.Ets
{
  public interface IEtsHelper
  {
    /// <summary>
    /// Check for the installation status on Window
    /// </summary>
    /// <param name="etsVersion"></param>
    /// <returns></returns>
    bool EtsInstalled(EtsVersionEnum etsVersion);

    /// <summary>
    /// Obtain a list of installed CYTEZA applications from the knxprod db for the latest installed ETS
    /// </summary>
    /// <returns></returns>
    List<string> GetEtsApps(EtsVersionEnum etsVersion);

    /// <summary>
    /// Return the version of an application formatted from its appid
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    Version GetEtsAppVersion(EtsVersionEnum etsVersion, string id);

    /// <summary>
    /// Path to ETS Program data
    /// </summary>
    string ProgramData { get; set; }

    /// <summary>
    /// Return the ETS application name from the ETS applid
    /// </summary>
    /// <param name="appId"></param>
    /// <returns></returns>
    string EtsAppIdToName(string appId);
  }
}

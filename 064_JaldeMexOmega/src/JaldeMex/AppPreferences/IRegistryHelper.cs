/*
 * Contract for asking whether a named product is installed and at which version.
 */
using System;

namespace JaldeMex.AppPreferences
{
  public interface IRegistryHelper
  {
    Version GetInstalledProductVersion(string productName);
    bool IsProductInstalled(string productName);
  }
}

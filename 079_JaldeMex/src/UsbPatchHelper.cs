/*
 * Finds supported bus USB devices under HKLM\SYSTEM\CurrentControlSet\Enum\USB by matching subkey
 * names against a fixed list. For each instance of a device, it reads or writes four
 * power-management values under the instance's Device Parameters key. GetDetectedUsbDevices yields
 * uppercase names in the form that Apply and IsUsbFixInstalled expect, and IsUsbFixInstalled
 * reports true only when every value is zero. Apply writes the values directly, while ApplyUsbFix
 * and RevertUsbFix start a companion executable with elevation and pass 0 or 1. The only shared
 * state is the read-only device list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Microsoft.Win32;

using JaldeMex.Omega.ProcessTools;

namespace JaldeMex.jalneTix.Tools.CytezaUsbPatchLib
{
    public static class UsbPatchHelper
    {
        /// <summary>
        /// Uppercase device identifiers, compared against Enum\USB subkey names. The comparison is
        /// ordinal and case-sensitive, so entries must stay uppercase and callers must uppercase
        /// names before comparing them.
        /// </summary>
        private static readonly string[] _usbDevices = new[]
                                                       {
                                                           "VID_147B&PID_5120",
                                                           "VID_145C&PID_1490",
                                                           "VID_145C&PID_1330",
                                                           "VID_0E77&PID_0121",
                                                           "VID_135E&PID_0020",
                                                           "VID_135E&PID_0021",
                                                           "VID_135E&PID_0022",
                                                           "VID_135E&PID_0023",
                                                           "VID_135E&PID_0024",
                                                           "VID_135E&PID_0025",
                                                           "VID_135E&PID_0026",
                                                           "VID_0E77&PID_0141",
                                                           "VID_0E77&PID_0112",
                                                           "VID_0E77&PID_0111",
                                                           "VID_135E&PID_0027",
                                                           "VID_0E77&PID_0102",
                                                           "VID_0E77&PID_0104",
                                                           "VID_0E77&PID_0103",
                                                           "VID_16DE&PID_008E"
                                                       };

        /// <summary>
        /// Exact, case-sensitive lookup: "VID_147B&amp;PID_5120" is supported, but the same text in
        /// lower case returns false.
        /// </summary>
        public static bool IsSupportedDevice(string deviceId)
        {
            return _usbDevices.Contains(deviceId);
        }

        /// <summary>
        /// Writes value to every instance of deviceId. A value of 0 turns power saving off, which
        /// is the state IsUsbFixInstalled checks for, and 1 turns it back on.
        /// </summary>
        public static void Apply(string deviceId, int value)
        {
            using (var usbKey =
                        Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB"))
            {
                if (usbKey == null)
                {
                    throw new InvalidOperationException(
                        $"Unable to open registry key HKEY_LOCAL_MACHINE\\SYSTEM\\CurrentControlSet\\Enum\\USB!");
                }

                var isFound = false;
                foreach (var deviceKeyName in usbKey.GetSubKeyNames())
                {
                    // deviceId must already be uppercase, because only the subkey name is
                    // normalized here; names from GetDetectedUsbDevices already have that form.
                    if (deviceKeyName.ToUpperInvariant() != deviceId)
                    {
                        continue;
                    }
                    isFound = true;

                    using (var deviceKey = usbKey.OpenSubKey(deviceKeyName))
                    {
                    if (deviceKey == null)
                    {
                        throw new InvalidOperationException(
                            $"Unable to open device registry key {deviceKeyName}!");
                    }

                    var isParametersFound = false;
                    foreach (var instanceKeyName in deviceKey.GetSubKeyNames())
                    {
                        // The key is opened writable, so without write access the call throws
                        // instead of returning null. A missing Device Parameters key under any
                        // instance aborts with an exception, after earlier instances have already
                        // been written.
                        using (var parametersKey = deviceKey.OpenSubKey(instanceKeyName + @"\Device Parameters", true))
                        {
                        if (parametersKey == null)
                        {
                            throw new InvalidOperationException(
                                $@"Unable to open registry key HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\USB\{
                                        instanceKeyName
                                    }\Device Parameters!");
                        }

                        isParametersFound = true;
                        // The three DWORD values receive value unchanged, so 0 writes 0.
                        parametersKey.SetValue("AllowIdleIrpInD3", value, RegistryValueKind.DWord);
                        parametersKey.SetValue("DeviceSelectiveSuspended", value, RegistryValueKind.DWord);
                        parametersKey.SetValue("EnhancedPowerManagementEnabled", value, RegistryValueKind.DWord);
                        // SelectiveSuspendEnabled is stored as a one-byte binary value, so only
                        // the low byte of value is kept: 0 writes {0x00}, 1 writes {0x01}, and 256
                        // would also write {0x00}.
                        parametersKey.SetValue("SelectiveSuspendEnabled", new[] { (byte)value }, RegistryValueKind.Binary);
                        }
                    }

                    if (!isParametersFound)
                    {
                        throw new InvalidOperationException("Unable to find device parameters registry key!");
                    }
                    }
                }

                // Every subkey is visited before this check, so the not-found error comes only
                // when none matched.
                if (!isFound)
                {
                    throw new InvalidOperationException($"Device {deviceId} was not found!");
                }
            }
        }

        /// <summary>
        /// Lazy iterator: the registry key is opened, and the missing-key exception thrown, only
        /// when enumeration starts; the key is disposed when enumeration ends or is abandoned.
        /// Names are uppercased before matching, so "vid_0e77&amp;pid_0121" in the registry is
        /// yielded as "VID_0E77&amp;PID_0121".
        /// </summary>
        public static IEnumerable<string> GetDetectedUsbDevices()
        {
            using (var usbKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB"))
            {
                if (usbKey == null)
                {
                    throw new InvalidOperationException(
                        $@"Unable to open registry key HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Enum\USB!");
                }

                foreach (var subKeyName in usbKey.GetSubKeyNames())
                {
                    var subKey = subKeyName.ToUpperInvariant();
                    if (!_usbDevices.Contains(subKey))
                    {
                        continue;
                    }

                    yield return subKey;
                }
            }
        }

        public static bool IsUsbFixInstalled(string deviceId)
        {
            deviceId = deviceId.ToUpper();
            var keyPath = $@"SYSTEM\CurrentControlSet\Enum\USB\{ deviceId }";
            using (var deviceKey = Registry.LocalMachine.OpenSubKey(keyPath))
            {
                if (deviceKey == null)
                {
                    throw new InvalidOperationException(
                        $@"Unable to open registry key HKEY_LOCAL_MACHINE\{ keyPath }!");
                }

                // Only the first instance key that opens is examined; its Device Parameters decide
                // the result, and later instances are never read.
                foreach (var instanceKeyName in deviceKey.GetSubKeyNames())
                {
                    using (var instanceKey = deviceKey.OpenSubKey(instanceKeyName))
                    {
                        if (instanceKey == null)
                        {
                            continue;
                        }

                        using (var subKey = instanceKey.OpenSubKey(@"Device Parameters"))
                        {
                            if (subKey == null)
                            {
                                throw new InvalidOperationException(
                                    $@"Unable to open registry key HKEY_LOCAL_MACHINE\{ keyPath}\{
                                            instanceKeyName
                                        }\Device Parameters!");
                            }

                            // Each DWORD must be present and equal to 0. A missing value (null) or
                            // a value of another type counts as not applied and returns false.
                            var value = subKey.GetValue("AllowIdleIrpInD3");
                            if (value is int && (int)value == 0)
                            {
                                // ReSharper disable once EmptyStatement
                            }
                            else
                            {
                                return false;
                            }

                            value = subKey.GetValue("DeviceSelectiveSuspended");
                            if (value is int && (int)value == 0)
                            {
                                // ReSharper disable once EmptyStatement
                            }
                            else
                            {
                                return false;
                            }

                            value = subKey.GetValue("EnhancedPowerManagementEnabled");
                            if (value is int && (int)value == 0)
                            {
                                // ReSharper disable once EmptyStatement
                            }
                            else
                            {
                                return false;
                            }

                            // The binary form is what Apply writes: a one-byte array must be zero,
                            // and arrays of any other length are not rejected. If the value is not
                            // binary, a DWORD 0 is accepted instead.
                            var binaryValue = subKey.GetValue("SelectiveSuspendEnabled") as byte[];
                            if (binaryValue != null)
                            {
                                if (binaryValue.Length == 1 && binaryValue[0] != 0)
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                value = subKey.GetValue("SelectiveSuspendEnabled");
                                if (value is int && (int)value == 0)
                                {
                                    // ReSharper disable once EmptyStatement
                                }
                                else
                                {
                                    return false;
                                }
                            }

                            // All four checks passed, for example three DWORD 0s and {0x00}.
                            return true;
                        }
                    }
                }

                // Reached only when the device key has no instance subkey that can be opened.
                throw new InvalidOperationException(
                    $@"Unable to find registry key HKEY_LOCAL_MACHINE\{ keyPath}\*\Device Parameters!");
            }
        }

        /// <summary>
        /// Starts CytezaUsbPatchTool.exe from this assembly's directory with elevation, passing the
        /// device and --Value 0 (power saving off), and returns the int that Run reports.
        /// </summary>
        public static int ApplyUsbFix(string deviceId)
        {
            var processPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CytezaUsbPatchTool.exe");
            var executor = new ProcessExecutor();
            return executor.CreateProcess(processPath).WithArguments("--DeviceId " + deviceId, "--Value 0").WithElevation().Run();
        }

        /// <summary>
        /// Same as ApplyUsbFix, but passes --Value 1 to restore power saving.
        /// </summary>
        public static int RevertUsbFix(string deviceId)
        {
            var processPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CytezaUsbPatchTool.exe");
            var executor = new ProcessExecutor();
            return executor.CreateProcess(processPath).WithArguments("--DeviceId " + deviceId, "--Value 1").WithElevation().Run();
        }

        /// <summary>
        /// Starts the same tool with no arguments and without requesting elevation.
        /// </summary>
        public static int StartTool()
        {
            var processPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "CytezaUsbPatchTool.exe");
            var executor = new ProcessExecutor();
            return executor.CreateProcess(processPath).Run();
        }
    }
}

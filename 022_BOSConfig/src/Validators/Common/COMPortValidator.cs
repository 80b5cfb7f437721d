/*
 * Property validator that accepts a serial port name given either as a device path or as COM1
 * through COM256.
 */
using System;
using System.Text.RegularExpressions;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.Common;

[AttributeUsage(AttributeTargets.Property)]
public class COMPortValidator : Attribute, IValidationAttribute
{
    #region Private fields

    private string mMessage = "Please enter the correct COM port in format COMx where x is the port number.";

    #endregion

    #region Public properties

    public string Message
    {
        get { return mMessage; }
        set { this.mMessage = value; }
    }

    #endregion

    #region Public methods

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            string portName = (string) value;
            // Any string that contains /dev/ passes without further checks.
            if (portName.Contains("/dev/"))
                return true;
            // The alternatives cover 1-9, 10-99, 100-199, 200-249 and 250-256, so COM0, COM07 and
            // COM257 fail.
            Regex patternMatch =
                new Regex(
                    @"^COM([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-6])$");
            if (patternMatch.IsMatch(portName))
                return true;
        }
        catch (Exception)
        {
            // A null or non-string value throws on the cast or on Contains and ends here as
            // invalid.
            return false;
        }

        return false;
    }

    #endregion
}

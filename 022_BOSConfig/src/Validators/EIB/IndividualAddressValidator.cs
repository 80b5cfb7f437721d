/*
 * Validates and normalises individual addresses written as area.line.device, where area and line
 * are 0-15 and device is 0-255. Unlike the group address check, a bare number is rejected.
 * GetCorrectedValue turns spaces and slashes into dots, so '1/1/5' becomes '1.1.5' before Validate
 * runs.
 */
using System;
using System.Text.RegularExpressions;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.EIB;

[AttributeUsage(AttributeTargets.Property)]
public class IndividualAddressValidator : Attribute, IValidationAttribute, IAutoCorrectAttribute
{
    #region Public methods

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            string eibIndividualAddress = (string) value;
            // The area and line alternatives reject leading zeros such as '01', and the device
            // part rejects 256 and above.
            Regex patternMatch =
                new Regex(
                    @"^(1[0-5]|[0-9])\.(1[0-5]|[0-9])\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$");
            if (patternMatch.IsMatch(eibIndividualAddress) || eibIndividualAddress == string.Empty) // empty name is the same as group 0
                return true;
        }
        catch (Exception)
        {
            return false;
        }

        return false;
    }

    public object GetCorrectedValue(object value)
    {
        string eibIndividualAddress = (string)value;
        if (eibIndividualAddress.Contains(" "))
        {
            eibIndividualAddress = eibIndividualAddress.Replace(" ", ".");
        }

        if (eibIndividualAddress.Contains("/"))
        {
            eibIndividualAddress = eibIndividualAddress.Replace("/", ".");
        }

        return eibIndividualAddress;
    }

    public string Message { get; set; } = "Please enter the correct individual address in format '0.0.0'-'15.15.255'.";

    #endregion
}

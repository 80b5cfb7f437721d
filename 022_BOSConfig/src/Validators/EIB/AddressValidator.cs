/*
 * Validates and normalises group addresses written as main/middle/sub, where main is 0-31, middle
 * is 0-7 and sub is 0-255. GetCorrectedValue runs first in ValidatorHelper and turns spaces and
 * dots into slashes, so '1 2 3' or '1.2.3' becomes '1/2/3'.
 */
using System;
using System.Text.RegularExpressions;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.EIB;

[AttributeUsage(AttributeTargets.Property)]
public class AddressValidator : Attribute, IValidationAttribute, IAutoCorrectAttribute
{
    #region Public methods

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            string eibAddress = (string) value;
            Regex patternMatch = new Regex(@"^(3[0-1]|[0-2][0-9]|[0-9])\/[0-7]\/([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$");
            // An empty string also passes, as does any whole number from 0 to 65535, such as
            // '4660'. A failed cast or a null input is caught and rejected.
            if (patternMatch.IsMatch(eibAddress) || 
                eibAddress == string.Empty || 
                UInt16.TryParse(eibAddress, out UInt16 k)) // empty name is the same as group 0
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
        string eibAddress = (string)value;
        if (eibAddress.Contains(" "))
        {
            eibAddress = eibAddress.Replace(" ", "/");
        }

        if (eibAddress.Contains("."))
        {
            eibAddress = eibAddress.Replace(".", "/");
        }

        return eibAddress;
    }

    public string Message { get; set; } = "Please enter the correct CYTEZA address in format '0/0/0'-'31/7/255', or as a number between 0 and 65535.";

    #endregion
}

/*
 * Validates a comma-separated list of group addresses, each in main/middle/sub form or as a number
 * from 0 to 65535, after GetCorrectedValue has normalised the separators.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using BOSCommon.Interfaces;
using BOSCommon.Node.Common;

namespace BOSConfig.Validators.EIB;

[AttributeUsage(AttributeTargets.Property)]
public class StatusAddressValidator : Attribute, IValidationAttribute, IAutoCorrectAttribute
{
    #region Public methods

    public bool Validate(NodeHost host, object value)
    {
        try
        {
            Regex patternMatch = new Regex(@"^(3[0-1]|[0-2][0-9]|[0-9])\/[0-7]\/([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$");
            string eibAddress = (string)value;
            // Each piece is checked on its own, but the empty-string test looks at the whole
            // input. So '' passes, while '1/2/3,' fails on its empty last piece.
            return eibAddress.Split(',').All(s => patternMatch.IsMatch(s) || 
                                                  eibAddress == String.Empty ||
                                                  UInt16.TryParse(s, out UInt16 k)
                                             ); // empty name is the same as group 0
        }
        catch (Exception e)
        {
            return false;
        }
    }

    public object GetCorrectedValue(object value)
    {
        string eibAddress = (string)value;
        // Comma-space must be collapsed before spaces become slashes. In the other order, '1/2/3,
        // 4/5/6' would turn into '1/2/3,/4/5/6'.
        if (eibAddress.Contains(", "))
        {
            eibAddress = eibAddress.Replace(", ", ",");
        }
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

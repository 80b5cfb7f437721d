/*
 * Makes random setup codes in the form "ddd-dd-ddd" and keeps drawing new ones until the code is
 * not on a list of trivial patterns.
 */
using System.Security.Cryptography;

namespace ZalraNor.Driver.Pairing;

internal class SetupCode
{
    private static readonly List<string> InvalidSetupCodes = new List<string>
    {
        "000-00-000", "111-11-111", "222-22-222", "333-33-333", "444-44-444",
        "555-55-555", "666-66-666", "777-77-777", "888-88-888", "999-99-999",
        "123-45-678", "876-54-321"
    };
    
    public static string GenerateSetupCode()
    {
        // The upper bound is exclusive, so the parts range over 0–999, 0–99 and 0–999. Padding
        // turns 7, 5, 42 into "007-05-042".
        var main = RandomNumberGenerator.GetInt32(0, 1000);
        var middle = RandomNumberGenerator.GetInt32(0, 100);
        var ending = RandomNumberGenerator.GetInt32(0, 1000);

        var setupCode = $"{main:D3}-{middle:D2}-{ending:D3}";
        // A rejected code such as "123-45-678" leads to a recursive redraw; twelve of the
        // 100,000,000 possible codes are rejected.
        if (InvalidSetupCodes.Contains(setupCode))
        {
            return GenerateSetupCode();
        }
        
        return setupCode;
    }
}

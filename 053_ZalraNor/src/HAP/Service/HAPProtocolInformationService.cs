/*
 * Builds a service of type "A2" at the caller's iid with one read-only ("pr") string
 * characteristic of type "37" that holds the version.
 */
using System;
using System.Collections.Generic;
using ZalraNor.References.Base;

namespace ZalraNor.HAP.Service;

public class HAPProtocolInformationService : HAPService
{
    public HAPProtocolInformationService(uint iid, string version) : base("A2", iid, new List<ReferenceBase>())
    {
        // Placed at iid + 1, so a service at iid 10 puts its version at 11.
        HAPCharacteristic vVersion = new()
        {
            Iid = iid + 1,
            Type = "37",
            Permissions = new[] { "pr" },
            Format = "string",
            Value = version
        };
        Characteristics.Add(vVersion);
    }
}

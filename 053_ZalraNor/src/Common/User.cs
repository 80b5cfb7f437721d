/*
 * A serializable paired-device record with pairing ID and LTPK strings, an admin flag and a
 * permissions byte, starting empty, false and zero.
 */
using System;

namespace ZalraNor.Common
{
    [Serializable]
    public class User
    {
        public User()
        {
            DevicePairingID = "";
            DeviceLTPK = "";
            Admin = false;
            Permissions = 0x00;
        }

        public string DevicePairingID { get; set; }
        public string DeviceLTPK { get; set; }
        public bool Admin { get; set; }
        public byte Permissions { get; set; }
    }
}

using System;
using BOSCommon.References;

namespace DorroFen
{
    /// <summary>A user's profile as the clients show it (User.GetUserData).</summary>
    [Serializable]
    public class UserData
    {
        /// <summary>The user's privileges (UserType as a number).</summary>
        public int UserType { get; set; }
        public string UserPath { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public ImageReference Image { get; set; }
        public string GSMNumber { get; set; }
        public string EmailAddress { get; set; }
        /// <summary>The languages the client may offer, by two-letter name, separated by commas.</summary>
        public string AvailableLanguages { get; set; }
        public string CurrentLanguage { get; set; }
        /// <summary>Push notifications are enabled for the device the client runs on.</summary>
        public bool EnablePush { get; set; }
    }

    /// <summary>Another user a user can send internal mail to.</summary>
    [Serializable]
    public class UserPathInfo
    {
        public string DisplayName { get; set; }
        public string UserPath { get; set; }
        /// <summary>Web path of the user's photo.</summary>
        public string Image { get; set; }
    }

    /// <summary>How the GSM modem passes incoming messages on (the AT+CNMI parameters mode,mt).</summary>
    public enum CNMIEnum
    {
        /// <summary>2,2: messages are routed to the driver directly.</summary>
        TwoTwo,
        /// <summary>2,1: messages are stored and their index is announced (+CMTI).</summary>
        TwoOne,
        /// <summary>2,3: class 3 messages routed directly, others stored.</summary>
        TwoThree,
    }
}

/*
 * Holds one queued e-mail: subject, body text and a list of recipient addresses, which
 * EmailRecipientsString joins into one string.
 */
#region using directives
using BOSCommon;
using DorroFen.Properties;
using System.Net.Mail;
using System.Security.Cryptography;
using BOSCommon.Extensions;
using System.Collections.Generic;
#endregion

namespace DorroFen.Helpers
{
    public class EmailQueueObject
    {
        public List<string> AddressBook { get; set; }
        public string Subject { get; set; }
        public string Text { get; set; }
        public string EmailRecipientsString
        {
            get
            {
                string address = "";
                foreach (string ad in AddressBook)
                {
                    address += ad + "; ";
                }
                return address;
            }
        }
    }
}

/*
 * Folder node for user accounts. Most functions fan one call out to every User the host lists, in
 * order. Others build the cloud list of Alexa and Google Home links, route Alexa reports to users
 * linked to a report's endpoint, track Google Home connection flags, and pass email, SMS and calls
 * to the Messaging node at MessagesHost. The rest hand incoming GSM texts to matching users and
 * answer validator questions about user names and System users under Host.UsersHost. It keeps no
 * fields and reads everything from the host on each call.
 */
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Data;
using BOSCommon.Extensions;
using BOSCommon.Helpers;
using BOSCommon.Interfaces;
using BOSCommon.Node;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.References;
using BOSCommon.References.Common;
using BOSCommon.ValueTypes;
using BOSCommon.Client;
using BOSCommon.Client.Actions;
using BOSCommon.Cloud;
using BOSCommon.Log.Common;
using BOSCommon.Node.Object;
using NodeHost = BOSCommon.Node.Common.NodeHost;
using ObdaLio.Helpers.Common;
using System.Collections.Generic;

namespace DorroFen
{
    [Serializable]
    [NodeInfo(DisplayName = "Users", Icon = "Users.svg", Info = "Contains building user accounts.", SystemNode = true)]
    public class Users : NodeBase
    {
        public Users(){}
        
        public Users(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt){}

        /// <summary>
        /// The gateway methods below cast this host's node object to Messaging, so they work only
        /// when it is one.
        /// </summary>
        public NodeHost MessagesHost
        {
            get => Host.MessagesHost;
        }

        #region *** Functions:
        [NodeFunction(DisplayName = "Send Alert", Description = "Send alert message to all users in the folder.")]
        public void SendAlert(CMString message)
        {
            // There is no per-user error handling: an exception from one user stops the loop, and
            // later users get nothing. The same holds for each fan-out function below.
            foreach (var user in Host.GetObjects<User>()) user.SendAlert(message);
        }

        [NodeFunction(DisplayName = "Send Event", Description = "Send event message to all users in the folder.")]
        public void SendEvent(CMString message)
        {
            foreach (var user in Host.GetObjects<User>()) user.SendEvent(message);
        }

        [NodeFunction(DisplayName = "Send Event Message", Description = "Send alert message to user.")]
        public void SendEventMessage(EventType type, CMString subject, ImageReference image, CMString message, PlaySound sound, CMString ttsText, int ttsDelay)
        {
            foreach (var user in Host.GetObjects<User>()) user.SendEventMessage(type, subject, image, message, sound, ttsText, ttsDelay);
        }

        [NodeFunction(DisplayName = "Send Email", Description = "Send email message to all users in the folder.")]
        public void SendEmail(CMString subject, CMString message)
        {
            foreach (var user in Host.GetObjects<User>()) user.SendEmail(subject, message);
        }

        [NodeFunction(DisplayName = "Send SMS", Description = "Send SMS message to all users in the folder.")]
        public void SendSMS(CMString message)
        {
            foreach (var user in Host.GetObjects<User>()) user.SendSMS(message);
        }

        [NodeFunction(DisplayName = "Send Push", Description = "Send SMS message to all users in the folder.")]
        public void SendPush(CMString message)
        {
            foreach (var user in Host.GetObjects<User>()) user.SendPush(message);
        }

        [NodeFunction(DisplayName = "Play Sound", Description = "Plays audio file on all user accounts and connected client devices.")]
        public void PlaySound(PlaySound sound)
        {
            foreach (var user in Host.GetObjects<User>()) user.PlaySound(sound);
        }

        [NodeFunction(DisplayName = "Speak Text", Description = "Starts text to speech on all user accounts and connected client devices.")]
        public void SpeakText(CMString text)
        {
            foreach (var user in Host.GetObjects<User>()) user.SpeakText(text);
        }

        [NodeFunction(DisplayName = "Show Panel", Description = "Shows a theme panel on all user accounts and connected client devices.")]
        public void ShowPanel(ThemePanelReference panelPath)
        {
            foreach (var user in Host.GetObjects<User>()) user.ShowPanel(panelPath);
        }
        
        [NodeFunction(DisplayName = "Sync API Access", Description = "Synchronise API access (such as Google Home, Alexa, etc.) with cloud, so that users could have access and link their accounts.")]
        public void SyncAPIAccess()
         {
             // One ApiAccess per linked service: a user with an email and both Alexa and Google
             // Home links adds two entries, and a user with a blank email adds none. Emails are
             // lowercased, and the group is the linked host's Name.
             List<ApiAccess> accesses = new List<ApiAccess>();
             
             foreach (var user in Host.GetObjects<User>())
             {
                 if (!string.IsNullOrWhiteSpace(user.EmailAddress))
                 {
                     if (user.AccessAlexa.ReferencedHost != null)
                         accesses.Add(new()
                             { EmailNormalized = user.EmailAddress.ToLower(), GroupName = user.AccessAlexa.ReferencedHost.Name, Type = ApiType.Alexa});
                     if (user.AccessGoogleHome.ReferencedHost != null)
                         accesses.Add(new()
                             { EmailNormalized = user.EmailAddress.ToLower(), GroupName = user.AccessGoogleHome.ReferencedHost.Name, Type = ApiType.GoogleHome});
                 }
             }

             // The whole list goes to the server in one call, even when empty; a failed result or
             // an exception is logged under General\Users and not rethrown.
             try
             {
                SendMessageResult r = Host.Server.SyncAPIAccesses(accesses);

                if (r.Success)
                    Host.Server.LogDeviceMessage(MessageType.Info, "", "General\\Users", "API Access synchronization successful.", null);
                else Host.Server.LogDeviceMessage(MessageType.Warning, "", "General\\Users", "API Access synchronization failed. " + r.Status, null);
             }
             catch (Exception ex)
             {
                 Host.Server.LogDeviceMessage(MessageType.Error, "", "General\\Users", "API Access synchronization exception: " + ex.Message, null);
             }
         }
        #endregion


        #region UI Reports
        [NodeFunction(Hidden = true)]
        public void SendAlexaReport(Report report)
        {
            // The first pass only checks whether any user has both an email and an Alexa link.
            bool hasAPILogin = false;

            foreach (var user in Host.GetObjects<User>())
                if (!string.IsNullOrWhiteSpace(user.EmailAddress) && !user.AccessAlexa.IsEmpty())
                {
                    hasAPILogin = true;
                    break;
                }

            try{
                // With no such user, the report is sent once with a null email and nothing more
                // happens.
                if (!hasAPILogin)
                {
                    report.SendReport(null);
                    return;
                }

                // Otherwise each user whose Alexa link points at the parent of the report
                // endpoint's host gets one SendReport with their email; if none match, no report
                // is sent.
                foreach (var user in Host.GetObjects<User>())
                    if (!string.IsNullOrWhiteSpace(user.EmailAddress) && !user.AccessAlexa.IsEmpty()
                            && user.AccessAlexa.ReferencedHost.Path == report.Endpoint.Host.Parent.Path)
                        report.SendReport(user.EmailAddress);
            }
            catch (Exception ex)
            {
                Host.Server.LogDeviceMessage(MessageType.Error, "", "General\\Users", "Alexa report exception: " + ex.Message, null);
            }
        }
        #endregion
        

        #region Google Home Smart Home
        [NodeFunction(Hidden = true)]
        public void GoogleHomeAPISetConnectedStatus(string email, bool connected)
        {
            // Matches the first user by email, ignoring letter case; an unknown email changes
            // nothing.
            User user = Host.GetObjects<User>().FirstOrDefault(x=>x.EmailAddress?.ToLower() == email.ToLower());
            if (user == null) return;

            user.GoogleHomeAPIConnected = connected;
        }

        [NodeFunction(Hidden = true)]
        public List<string> GetUserEmailsByGoogleHomeDevicesPath(string devicesPath)
        {
             // Lowercased emails of users whose Google Home link is exactly devicesPath and whose
             // connection flag is set; empty when none qualify.
             return Host.GetObjects<User>().Where(x => x.AccessGoogleHome.ReferencedHost != null
            && x.AccessGoogleHome.ReferencedHost.Path == devicesPath && x.GoogleHomeAPIConnected).Select(x => x.EmailAddress?.ToLower()).ToList();
        }
        #endregion


        #region Double checks
        public void SendEmailThroughGateway(string email, string subject, string message)
        {
            // A missing messages host or a null node object skips sending; an object that is not
            // Messaging makes the cast throw. The three methods below work the same way.
            if (((Messaging)MessagesHost?.NodeObject) is { } messagingNode)
                messagingNode.SendEmail(email, subject, message);
        }

        public void SendSMSThroughGateway(string smsnumber, string message)
        {
            if (((Messaging)MessagesHost?.NodeObject) is { } messagingNode)
                messagingNode.SendSMS(smsnumber, message);
        }

        public void CallUserThroughGateway(string smsnumber)
        {
            if (((Messaging)MessagesHost?.NodeObject) is { } messagingNode)
                messagingNode.MakeCall(smsnumber);
        }

        public void CallMultipleUserThroughGateway(List<string> userNumbers)
        {
            if (((Messaging)MessagesHost?.NodeObject) is { } messagingNode)
                messagingNode.MakeCall(userNumbers);
        }

        public List<User> GetAllUsers()
        {
            // Returns a new list, so changes to it do not add or remove users.
            return Host.GetObjects<User>().ToList();
        }
        public void OnGSMModemIncomingSMS(string number, string text)
        {
            // Each user whose GSMNumber equals the sender exactly gets the text, so duplicate
            // numbers all receive it and an unmatched number is dropped.
            var users = Host.GetObjects<User>().ToList();
            foreach(var x in users){
                if(x.GSMNumber==number){
                   x.IncommingSMS(text);
                }
            }
        }
        #endregion

        #region Validators
        [NodeFunction(Hidden = true)]
        public bool UserNameExists(string path, string name)
        {
            // Searches Host.UsersHost rather than this folder and skips the user at path, so that
            // user's own name is no clash; the name compare is exact and case-sensitive.
            return Host.UsersHost.GetObjects<User>().Any(x => x.Username == name && x.Host.Path != path);
        }
        
        [NodeFunction(Hidden = true)]
        public bool AdministratorExistsEnabledValidator(string path)
        {
            // True when some user other than the one at path, and not a remote-support account,
            // has System privileges and is enabled. Remote support is left out because its Enabled
            // only mirrors the building's remote-support flag.
            return Host.UsersHost.GetObjects<User>().Where(x => x is not UserRemoteSupport && x.Host.Path != path).Any(
                x => x.Privileges == UserType.System && x.Enabled);
        }
        #endregion
    }
}

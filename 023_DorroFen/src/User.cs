/*
 * Represents one system user as a configuration node: login credentials, contact details and
 * preferences are settings, while the event timeline, pending client actions and server-log
 * counters are runtime values. Alerts, events and internal mail all end in SendEvent2, which
 * appends to the Events list, raises property changes and, for alerts, forwards through the parent
 * Users folder's email and SMS gateways and to Android and iOS client devices. Client devices are
 * child nodes registered by SetClientDevice, and clients poll GetClientActions for the sound,
 * speech and panel actions queued by SetClientAction. OnInit must run before the messaging and
 * action methods, because it resolves the parent folder, creates the action list and restores
 * Events. Logins go through CheckLogin, which compares the username and verifies the stored
 * password hash.
 */
using BOSCommon;
using BOSCommon.Client.Actions;
using BOSCommon.Data;
using BOSCommon.Helpers;
using BOSCommon.Log.Common;
using BOSCommon.Log.Data;
using BOSCommon.Log.Filters;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using BOSCommon.References;
using BOSCommon.Services.Params;
using BOSCommon.ValueTypes;
using DorroFen.ClientDevices;
using DorroFen.Helpers;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Primitives;
using SIPSorcery.Sys;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace DorroFen
{
    [NodeInfo(DisplayName = "User", Icon = "User.svg", Info = "Contains information about a system user.", Parents = "DorroFen.Users, DorroFen", Controls = "BOSTheme.Controls.User, BOSTheme", ConfigStrip = "General.Config.UserStrip", NodeIcon = true)]
    [Serializable]
    public class User : NodeBase
    {
        /// <summary>
        /// CheckLogin requires this to be true for a password login, and ClearUser counts only
        /// enabled owners when deciding whether this user may be cleared.
        /// </summary>
        [NodeSetting(DisplayName = "Enabled",
            Description = "User account enabled.", Validator = "General.EnabledValidator", Category = "\t\t\tAuthentication")]
        public virtual bool Enabled { get; set; }

        /// <summary>
        /// Resolved in OnInit from the nearest Users ancestor; every email and SMS this user sends
        /// goes through it, so those calls depend on OnInit having run.
        /// </summary>
        Users mParentFolder;
        /// <summary>
        /// Copy of Host.Path taken in OnInit, so UserPath can still answer when Host is null.
        /// </summary>
        string mUserPath;
        /// <summary>
        /// Latest server log entry, kept only for Owner and SuperUser users by OnServerMessageSend.
        /// </summary>
        private DevicesLog mLastServerMessage;
        /// <summary>
        /// Count of non-Info server messages since the log was last read; ClearLog and
        /// GetLogMessagesJS reset it to zero.
        /// </summary>
        private int mNewErrorMessages;
        /// <summary>
        /// Page size shared by GetLogMessagesJS (as the filter limit) and GetTimeline (as the slice
        /// length).
        /// </summary>
        private int mDisplayRows = 50;

        public User()
        {
        }

        /// <summary>
        /// Deserialization constructor; all restoring is left to the base class, and runtime state
        /// is rebuilt later in OnInit.
        /// </summary>
        public User(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public IEnumerable<ClientDevice> ClientDevices
        {
            get
            {
                return Host.GetSubobjects<ClientDevice>();
            }
        }

        /// <summary>
        /// Written only by IncommingSMS, which lowercases the text before storing it.
        /// </summary>
        [NodeValue(DisplayName = "Received SMS", Description = "Received SMS text notification for task trigging. Received text content is converted to lowercase string. Use lowercase string in task trigging condition.", ReadOnly = true)]
        public string ReceivedSMS { get; private set; } = "";

        [NodeSetting(DisplayName = "Privileges",
            Category = "\t\t\tAuthentication", Validator = "General.PrivilegesValidator",
            Description = "Access privileges. Administrator has access to configuration. SuperUser has control over server logs and server updates. User is normal user of the system. Guest can not change authentication parameters.")]
        public virtual UserType Privileges { get; set; }

        [NodeSetting(DisplayName = "Username", Category = "\t\t\tAuthentication",
            Description = "Login username.", Validator = "General.UsernameValidator", ReadOnly = true)]
        public string Username { get; set; }

        /// <summary>
        /// Holds either the output of PasswordHasher or a value the Password setter accepted
        /// unchanged by its pattern; VerifyPassword and CheckLogin read it, and an empty value
        /// makes CheckLogin fail.
        /// </summary>
        private string mPasswordHashAndSalt { get; set; }

        [NodeSetting(DisplayName = "Password", Category = "\t\t\tAuthentication", PasswordField = true,
            Description = "Login password. Default password is 'Pass'.", Validator = "General.PasswordValidator", ReadOnly = true, Hidden = true)]
        public string Password
        {
            // Returns the stored hash, not a plain password, so every SettingChanged call for
            // Password publishes the hash.
            protected get
            {
                return mPasswordHashAndSalt;
            }
            set
            {
                // The pattern is a fixed prefix, exactly 65 non-whitespace characters, then "==";
                // a value of that shape is taken as an existing hash and stored as is, so it is
                // not hashed a second time.
                var match = Regex.Match(value, $@"^AQAAAAEAACcQAAAAE\S{{65}}==$");
                if (match.Success)
                {
                    mPasswordHashAndSalt = value;
                    // The early return skips SaveSettings, so assigning an existing hash never
                    // triggers a save from here.
                    return;
                }
                else
                {
                    // Any other value is hashed with a fresh salt. A 10-character password from
                    // SetUser can never match the 84-character shape above, so it always takes
                    // this branch.
                    mPasswordHashAndSalt = new PasswordHasher<User>().HashPassword(this, value);
                };

                // Host is null while the object is still being set up, so a hash assigned then is
                // kept in memory only.
                if (Host != null)
                    Host.SaveSettings();
            }
        }

        /// <summary>
        /// Checks the given plain password against the stored hash with the same PasswordHasher
        /// used by the setter.
        /// </summary>
        public bool VerifyPassword(string password)
        {
            PasswordVerificationResult passwordVerificationResult =
                new PasswordHasher<User>().VerifyHashedPassword(this, mPasswordHashAndSalt, password);
            if (passwordVerificationResult == PasswordVerificationResult.Success) return true;
            // A hash that verifies but needs rehashing still counts as a match; only a debug line
            // is written and the stored hash stays as it is.
            if (passwordVerificationResult == PasswordVerificationResult.SuccessRehashNeeded)
            {
                WriteDebug(DebugLogSourceType.API, "Password rehash needed for user " + Username + ".");
                return true;
            };
            return false;
        }

        #region NODE SETTINGS

        [NodeSetting(DisplayName = "Client Password Warning", Category = "\t\t\tAuthentication",
            Description = "If enabled, the warning for changing the default password in a client will be shown.")]
        public bool PasswordWarning { get; set; }

        [NodeSetting(DisplayName = "Theme",
            Category = "Visualization", Description = "Default visualization theme.",
            ObjectReferenceTypeFilter = "BOSTheme.Nodes.MainNode, BOSTheme")]
        public NodeReference Theme { get; set; }

        /// <summary>
        /// When false, SetClientDevice returns null before refreshing or creating any device.
        /// </summary>
        [NodeSetting(DisplayName = "Enable Devices", Category = "Privileges", NoRestart = true)]
        public bool EnableDevices { get; set; }

        [NodeSetting(DisplayName = "Image",
            Category = "\tMessaging", NoRestart = true,
            Description = "User's photo.")]
        public ImageReference Image { get; set; }

        [NodeSetting(DisplayName = "First Name", Category = "\tMessaging", Description = "User's first name.", NoRestart = true)]
        public string FirstName { get; set; }

        [NodeSetting(DisplayName = "Last Name", Category = "\tMessaging", Description = "User's last name.", NoRestart = true)]
        public string LastName { get; set; }

        /// <summary>
        /// A non-empty value turns on alert forwarding by email through
        /// ForwardAlertsToEmailAddress; SetUser sets it equal to the new Username.
        /// </summary>
        [NodeSetting(DisplayName = "Email Address", Category = "\tMessaging",
            Validator = "General.EmailValidator", NoRestart = true,
            Description = "Email address for accepting system messages and password reset. It is also used to identify user for 3rd party API access, such as Google Home or Alexa.")]
        public string EmailAddress { get; set; }

        [NodeSetting(DisplayName = "Client Email Address Prompt", Category = "\tMessaging",
            Description = "If enabled, user will be prompted to enter email in Client.")]
        public bool EmailPrompt { get; set; }

        /// <summary>
        /// A non-empty value turns on alert forwarding by SMS and is the target of SendSMS.
        /// </summary>
        [NodeSetting(DisplayName = "GSM Number",
            Category = "\tMessaging", NoRestart = true,
            Description = "GSM number for accepting system messages. Use full number format (e.g.: +38640123456).")]
        public string GSMNumber { get; set; }

        /// <summary>
        /// Used to translate every CMString argument and alert subject; OnCreate, SetUser and
        /// ClearUser each set it, so GetUserData can read DisplayName from it.
        /// </summary>
        [NodeSetting(DisplayName = "Language",
            Category = "\t\tLanguage", Description = "Default language.",
            Editor = "General.TypeEditors.CultureInfoTypeEditor")]
        public CultureInfo Language { get; set; }

        [NodeSetting(DisplayName = "Alexa", Category = "API Access", Description = "Reference to a group of Alexa endponts that this user have access to.", ObjectReferenceTypeFilter = "ObdaLio.Endpoints, ObdaLio")]
        public NodeReference AccessAlexa { get; set; }

        [NodeSetting(DisplayName = "Google Home", Category = "API Access", Description = "Reference to a group of Google Home devices that this user have access to.", ObjectReferenceTypeFilter = "SollaRex.Devices, SollaRex")]
        public NodeReference AccessGoogleHome { get; set; }

        /// <summary>
        /// The most recent event passed through SendEvent2, published on its own so clients need
        /// not diff the whole list.
        /// </summary>
        [NodeValue(Hidden = true)]
        public Event LastEvent { get; set; }

        /// <summary>
        /// Restored from the saved value in OnInit, capped in SendEvent2, and marked seen page by
        /// page in GetTimeline.
        /// </summary>
        [NodeValue(Hidden = true)]
        public List<Event> Events { get; set; }

        [NodeValue(Hidden = true)]
        public bool GoogleHomeAPIConnected { get; set; }

        /// <summary>
        /// Recounted on each read: unseen InternalMail events, skipping null entries; a null list
        /// gives 0.
        /// </summary>
        [NodeValue(Hidden = true)]
        public int NewMail
        {
            get
            {
                int rtrn = 0;
                if (Events != null)
                    foreach (Event evt in Events)
                        if ((evt != null) && evt.MessageType == EventType.InternalMail && !evt.Seen)
                            rtrn++;

                return rtrn;
            }
        }

        /// <summary>
        /// Same count as NewMail, but for unseen Alert events.
        /// </summary>
        [NodeValue(Hidden = true)]
        public int NewAlerts
        {
            get
            {
                int rtrn = 0;

                if (Events != null)
                    foreach (Event evt in Events)
                        if ((evt != null) && evt.MessageType == EventType.Alert && !evt.Seen)
                            rtrn++;

                return rtrn;
            }
        }

        /// <summary>
        /// The CultureInfo constructor can throw for a name it does not know, in which case
        /// Language and the published value stay unchanged.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public void SetLanguageFromString(string value)
        {
            Language = new CultureInfo(value);
            Host.PropertyChanged(nameof(Language), Language);
        }

        /// <summary>
        /// Lists every user under the users host except this one; a user with no image gets a null
        /// image path.
        /// </summary>
        public List<UserPathInfo> GetAllUserPaths()
        {
            return Host.UsersHost.GetObjects<User>().Where(t => t != this).Select(usr => new UserPathInfo { DisplayName = usr.DisplayName, UserPath = usr.UserPath, Image = usr.Image?.WebPath }).ToList();
        }

        /// <summary>
        /// Listeners see the lowercased text and then an empty value, while the ReceivedSMS
        /// property itself keeps the text.
        /// </summary>
        public void IncommingSMS(string text)
        {
            ReceivedSMS = text.ToLower();

            Host.PropertyChanged(nameof(ReceivedSMS), ReceivedSMS);
            Host.PropertyChanged(nameof(ReceivedSMS), "");
        }
        #endregion

        /// <summary>
        /// Packs this user's profile for a client; Privileges is sent as its integer value and the
        /// language as its display name.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public UserData GetUserData()
        {

            var userData = new UserData()
            {
                UserType = (int)Privileges,
                UserPath = UserPath,
                Username = Username,
                FirstName = FirstName,
                LastName = LastName,
                Image = Image,
                GSMNumber = GSMNumber,
                EmailAddress = EmailAddress,
                AvailableLanguages = AvailableLanguages.GetAvailableLanguagesString(),
                CurrentLanguage = Language.DisplayName
            };

            string deviceName = Host.Server.GetCurrentDeviceName();

            // EnablePush is copied only when the node named after the current device is a
            // ClientDevicePush; otherwise it keeps its default.
            if (!string.IsNullOrEmpty(deviceName) && (Host.GetNode(deviceName)?.NodeObject is DorroFen.ClientDevices.ClientDevicePush cdp))
            {
                userData.EnablePush = cdp.EnablePush;
            }

            return userData;
        }

        #region MESSAGING
        /// <summary>
        /// Sends internal mail from this user. An empty recipients array broadcasts to every other
        /// user; otherwise each entry is a user path, and paths that do not resolve to a user are
        /// skipped.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public void SendMessage(string subject, string message, string from, object[] recipients)
        {
            // Nothing is sent unless the messaging node exists and its EnableInternalMail is true;
            // a missing node gives null and returns.
            var enableInternalMail = ((Messaging)(Host.MessagesHost?.NodeObject))?.EnableInternalMail;
            if (enableInternalMail is null || enableInternalMail == false)
            {
                return;
            }

            // Bare line feeds become CRLF only when the text holds no CRLF at all: "a\nb" becomes
            // "a\r\nb", while a text that already has one CRLF is left as it is.
            if (!message.Contains("\r\n") && message.Contains("\n"))
                message = message.Replace("\n", "\r\n");

            Event mbi = new Event()
            {
                MessageType = EventType.InternalMail,
                Image = Image.WebPath,
                Subject = subject,
                Message = message,
                From = UserPath,
                FromDisplay = DisplayName,
                FromEmail = EmailAddress,
                Time = DateTime.Now,
            };

            // Cloned before To and Seen are set, so recipients get a copy with no To text and the
            // Seen value from the constructor, while the sender's copy gets both.
            Event internalMail = (Event)ByteArrayUtil.GetObjectClone(mbi);


            List<string> recipientNodes = new List<string>();

            if (recipients.Length > 0)
            {
                string recStr = "";

                // Each entry is read as a string path and resolved from the main node; only paths
                // that resolve to a User are kept.
                foreach (string recipientPath in recipients)
                {
                    User user = (User)Host.MainNode.GetObject(recipientPath);

                    if (user != null)
                    {
                        recipientNodes.Add(recipientPath);
                        recStr += user.DisplayName + "; ";
                    }
                }

                // Cuts the trailing "; " separator: "Ann; Bob; " becomes "Ann; Bob". When no
                // recipient resolved the string is empty and Remove is skipped, since a start
                // index of -2 would throw.
                if (recipientNodes.Count >= 1)
                    recStr = recStr.Remove(recStr.Length - 2);

                mbi.To = recStr;


                // Recipients are looked up again by path before delivery and skipped if the lookup
                // now returns null.
                foreach (var p in recipientNodes)
                {
                    var receiver = (User)Host.MainNode.GetObject(p);

                    if (receiver != null)
                    {
                        receiver.MessageReceived(internalMail);
                    }
                }
            }
            else
            {
                // Broadcast case: the sender's copy shows "Everyone" and each other user under the
                // users host gets the mail.
                mbi.To = "Everyone";

                foreach (User usr in Host.UsersHost.GetObjects<User>())
                {
                    if (usr != this)
                    {
                        usr.MessageReceived(internalMail);
                    }
                }
            }
            // The sender's own copy is marked seen before it goes into the sender's timeline, so
            // it does not raise NewMail.
            mbi.Seen = true;

            SendEvent2(mbi);
        }

        /// <summary>
        /// Clones again for each recipient, so marking the mail seen for one user does not change
        /// it for another.
        /// </summary>
        private void MessageReceived(Event internalMail)
        {
            SendEvent2((Event)ByteArrayUtil.GetObjectClone(internalMail));
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// The subject is the translation of "Alert" in this user's language; only the message
        /// comes from the caller.
        /// </summary>
        [NodeFunction(DisplayName = "Send Alert", Description = "Send alert message to user.")]
        public void SendAlert(CMString message)
        {
            Event mbi = new Event()
            {
                Subject = Host.GetTranslation("Alert", Language),
                MessageType = EventType.Alert,
                Message = message.GetTranslatedString(Language)
            };

            SendEvent2(mbi);
        }

        /// <summary>
        /// Like SendAlert but with a caller-supplied subject, image, sound and text-to-speech text
        /// and delay, each text translated into this user's language.
        /// </summary>
        [NodeFunction(Hidden = true, DisplayName = "Send Alert Message", Description = "Send alert message to user.")]
        public void SendAlertMessage(CMString subject, ImageReference image, CMString message, PlaySound sound, CMString ttsText, int ttsDelay)
        {
            Event mbi = new Event()
            {
                MessageType = EventType.Alert,
                Image = image.WebPath,
                Subject = subject.GetTranslatedString(Language),
                Message = message.GetTranslatedString(Language),
                TTSText = ttsText.GetTranslatedString(Language),
                Sound = sound.Sound,
                TTSDelay = ttsDelay
            };

            SendEvent2(mbi);
        }

        /// <summary>
        /// The type is left at its default and the time is set to now; the subject is the
        /// translation of "Event".
        /// </summary>
        [NodeFunction(DisplayName = "Send Event", Description = "Send event message to user.")]
        public void SendEvent(CMString message)
        {
            Event mbi = new Event()
            {
                Subject = Host.GetTranslation("Event", Language),
                Message = message.GetTranslatedString(Language),
                Time = DateTime.Now
            };

            SendEvent2(mbi);
        }

        /// <summary>
        /// Lets the caller choose the event type, so the type decides whether SendEvent2 treats the
        /// event as an alert, as mail or as neither.
        /// </summary>
        [NodeFunction(DisplayName = "Send Event Message", Description = "Send event message to user.")]
        public void SendEventMessage(EventType type, CMString subject, ImageReference image, CMString message, PlaySound sound, CMString ttsText, int ttsDelay)
        {
            Event mbi = new Event()
            {
                MessageType = type,
                Image = image.WebPath,
                Subject = subject.GetTranslatedString(Language),
                Message = message.GetTranslatedString(Language),
                TTSText = ttsText.GetTranslatedString(Language),
                Sound = sound.Sound,
                TTSDelay = ttsDelay
            };

            SendEvent2(mbi);
        }

        /// <summary>
        /// Shared sink for every event: publishes LastEvent, stores the event, then applies
        /// per-type side effects. Each new event is published twice, once as LastEvent and once
        /// inside the Events list.
        /// </summary>
        private void SendEvent2(Event mbi)
        {
            LastEvent = mbi;
            Host.PropertyChanged(nameof(LastEvent), LastEvent);

            Events.Add(mbi);

            // The oldest entry is dropped once the list reaches 1000 after the add: 999 entries
            // become 1000 and then 999 again, so the list never stays above 999.
            if (Events.Count >= 1000)
                Events.RemoveAt(0);

            Host.PropertyChanged(nameof(Events), Events);

            // Alerts fan out to email, SMS and push; internal mail only republishes the
            // unread-mail count; other types end after the list update.
            if (mbi.MessageType == EventType.Alert)
            {
                Host.PropertyChanged(nameof(NewAlerts), NewAlerts);

                if (this.ForwardAlertsToEmailAddress)
                {
                    // The alert is wrapped into an email body that names the server from the
                    // license before being sent.
                    var emailBody = EmailGenerator.GenerateAlertEmail(mbi.Subject, mbi.Message, Host.Server.License.ServerName);

                    SendEmail(mbi.Subject, emailBody);
                }

                if (this.ForwardAlertsToSMS && !string.IsNullOrEmpty(GSMNumber))
                {
                    mParentFolder.SendSMSThroughGateway(GSMNumber, mbi.Message);
                }

                // Pushes the alert text to every Android and iOS client device that
                // Host.GetObjects returns, whatever their other settings.
                foreach (AndroidClient android in Host.GetObjects<AndroidClient>())
                {
                    android.SendNotification(mbi.Message);
                }

                foreach (iOSClient ios in Host.GetObjects<iOSClient>())
                {
                    ios.SendNotification(mbi.Message);
                }
            }
            else if (mbi.MessageType == EventType.InternalMail)
            {
                Host.PropertyChanged(nameof(NewMail), NewMail);
            }
        }

        /// <summary>
        /// True whenever an email address is set; there is no separate switch.
        /// </summary>
        public bool ForwardAlertsToEmailAddress
        {
            get
            {
                return !string.IsNullOrEmpty(EmailAddress);
            }
        }

        public bool ForwardAlertsToSMS
        {
            get
            {
                return !string.IsNullOrEmpty(GSMNumber);
            }
        }

        /// <summary>
        /// Translates both texts into this user's language and sends them only when an email
        /// address is set; otherwise the call does nothing.
        /// </summary>
        [NodeFunction(DisplayName = "Send Email", Description = "Send email message to user.")]
        public void SendEmail(CMString subject, CMString message)
        {
            string bodyStr = message.GetTranslatedString(Language);
            string subjectStr = subject.GetTranslatedString(Language);

            if (!string.IsNullOrEmpty(EmailAddress))
            {
                mParentFolder.SendEmailThroughGateway(EmailAddress, subjectStr, bodyStr);
            }
        }

        /// <summary>
        /// Takes already-built text, used for alert emails whose body comes from EmailGenerator.
        /// </summary>
        private void SendEmail(string subject, string content)
        {
            if (!string.IsNullOrEmpty(EmailAddress))
            {
                mParentFolder.SendEmailThroughGateway(EmailAddress, subject, content);
            }
        }

        /// <summary>
        /// Translated message goes through the parent folder's SMS gateway only when a GSM number
        /// is set.
        /// </summary>
        [NodeFunction(DisplayName = "Send SMS", Description = "Send sms message to user.")]
        public void SendSMS(CMString message)
        {
            string messageStr = message.GetTranslatedString(Language);

            if (!string.IsNullOrEmpty(GSMNumber))
            {
                mParentFolder.SendSMSThroughGateway(GSMNumber, messageStr);
            }
        }

        /// <summary>
        /// Walks this user's client devices and sends the translated text to each Android and iOS
        /// client; other device types are skipped.
        /// </summary>
        [NodeFunction(DisplayName = "Send Push", Description = "Send push notification to user's iOS and Android devices.")]
        public void SendPush(CMString message)
        {
            string messageStr = message.GetTranslatedString(Language);

            foreach (ClientDevice device in Host.GetObjects<ClientDevice>())
            {
                if (device is AndroidClient ac)
                {
                    ac.SendNotification(messageStr);
                }

                if (device is iOSClient ios)
                {
                    ios.SendNotification(messageStr);
                }
            }
        }

        [NodeFunction(DisplayName = "Clear Events", Description = "Clear user's event log.")]
        public void ClearEvents()
        {
            Events.Clear();
        }

        #endregion

        /// <summary>
        /// Registers or refreshes the device a client logs in from. It returns the device node
        /// object, or null when devices are disabled, the name belongs to another user, the name is
        /// rejected or the OS is unknown.
        /// </summary>
        public ClientDevice SetClientDevice(string ip, string deviceName, string os, string pushToken)
        {
            if (!EnableDevices)
            {
                return null;
            }

            // An existing device with the same name is marked online with the new IP, and its push
            // token is updated only when the reported OS matches the device type.
            foreach (ClientDevice cd in Host.GetObjects<ClientDevice>())
            {
                if (cd.DeviceName == deviceName)
                {
                    cd.SetOnline(true, ip);

                    if (cd is AndroidClient and && os == "Android")
                    {
                        and.SetToken(pushToken);
                    }

                    if (cd is iOSClient ios && os == "iOS")
                    {
                        ios.SetToken(pushToken);
                    }

                    return cd;
                }
            }

            // Looks for devices with this name anywhere under the parent folder; if any belongs to
            // a different user, the name is refused rather than duplicated.
            if (Host.Parent.GetSubobjects<ClientDevice>().Where(x => x.DeviceName == deviceName).Any(x => x.Host.Parent != Host))
            {
                return null;
            }

            // A device node is created only when CheckIfObjectContainsIllegalChars returns false
            // for the name.
            if (!ConfigurationValidators.CheckIfObjectContainsIllegalChars(deviceName))
            {
                NodeHost device = null;
                // Only "Android", "iOS" and "Windows" create a device; any other OS leaves device
                // null, so null is returned through the null-conditional.
                if (os == "Android")
                {
                    device = Host.AddSubnode(deviceName, new AndroidClient { PushToken = pushToken });
                    ((AndroidClient)device.NodeObject).SetOnline(true, ip);
                }
                else if (os == "iOS")
                {
                    device = Host.AddSubnode(deviceName, new iOSClient { PushToken = pushToken });
                    ((iOSClient)device.NodeObject).SetOnline(true, ip);
                }
                else if (os == "Windows")
                {
                    device = Host.AddSubnode(deviceName, new WindowsClient());
                    ((WindowsClient)device.NodeObject).SetOnline(true, ip);
                }
                return (ClientDevice)device?.NodeObject;
            }

            return null;
        }

        /// <summary>
        /// Queues the sound as a client action; clients pick it up through GetClientActions.
        /// </summary>
        [NodeFunction(DisplayName = "Play Sound", Description = "Plays audio file on connected client devices.")]
        public void PlaySound(PlaySound sound)
        {
            SetClientAction(sound);
        }

        [NodeFunction(DisplayName = "Speak Text", Description = "Starts text to speech on connected client devices.")]
        public void SpeakText(CMString text)
        {
            SpeakText ttsReceiver = new SpeakText
            {
                Text = text.GetTranslatedString(Language)
            };

            SetClientAction(ttsReceiver);
        }

        /// <summary>
        /// Init binds the panel reference to this host before its LinkString is read.
        /// </summary>
        [NodeFunction(DisplayName = "Show Panel", Description = "Shows a theme panel on connected client devices.")]
        public void ShowPanel(ThemePanelReference panelPath)
        {
            panelPath.Init(Host, null);

            ShowPanel showPanel = new ShowPanel
            {
                PanelPath = panelPath.LinkString
            };

            SetClientAction(showPanel);
        }

        /// <summary>
        /// Write-only trigger: reading always gives "", and writing calls SetUser with the value as
        /// email and all other fields empty.
        /// </summary>
        [NodeValue(DisplayName = "Set User Value")]
        public string SetUserValue
        {
            get
            {
                return "";
            }
            set
            {
                SetUser(new CMString(value), new CMString(), new CMString(), new CMString(), new CMString());
            }
        }

        /// <summary>
        /// Turns this node into a new account keyed by email. It returns false, changing nothing,
        /// when the email is empty or already used, and otherwise sets the contact fields, sets a
        /// random password and emails the welcome details.
        /// </summary>
        [NodeFunction(DisplayName = "Set User")]
        public bool SetUser(CMString email, CMString firstName, CMString lastName, CMString phoneNumber, CMString language)
        {
            if (string.IsNullOrEmpty(email.ToString()))
            {
                return false;
            }

            // UserNameExists is passed this user's path along with the name; a true result returns
            // before any field is touched.
            if (((Users)Host.UsersHost.NodeObject).UserNameExists(Host.Path, email.ToString()))
            {
                return false;
            }

            // The current session is closed before the credentials change.
            Host.Server.CloseSession(this);

            Username = email.ToString();
            SettingChanged(nameof(Username), Username);

            EmailAddress = email.ToString();
            SettingChanged(nameof(EmailAddress), EmailAddress);

            FirstName = firstName.ToString();
            SettingChanged(nameof(FirstName), FirstName);

            LastName = lastName.ToString();
            SettingChanged(nameof(LastName), LastName);

            GSMNumber = phoneNumber.ToString();
            SettingChanged(nameof(GSMNumber), GSMNumber);

            // A fresh 10-character password is hashed by the Password setter; the plain text is
            // kept in a local only to be put into the welcome email.
            string password = GenerateRandomPassword(10);
            Password = password;
            SettingChanged(nameof(Password), Password);

            // An unknown culture name falls back to English; an empty one uses the language of the
            // building's region.
            if (!string.IsNullOrEmpty(language.ToString()))
            {
                try
                {
                    Language = new CultureInfo(language.ToString());
                }
                catch
                {
                    Language = new CultureInfo("en");
                }

                Host.PropertyChanged(nameof(Language), Language);
            }
            else
            {
                Language = new CultureInfo(((Building)BOSCommon.Helpers.Instance.BOSServerInstance.Server.Configuration.MainNode.NodeObject).Region.TwoLetterISOLanguageName);
                Host.PropertyChanged(nameof(Language), Language);
            }

            string sr = Host.Server.License.AccessID;
            string servn = Host.Server.License.ServerName;
            string emailSubject = servn;
            // Username is interpolated from the CMString email, and the web address is built from
            // the new username and the plain password.
            string emailContent = "<h2>Welcome to " + servn + "</h2>" +
                "<p><b>Profile</b><br>" +
                "Access ID: " + sr + "<br>" +
                $"Username: {email}<br>" +
                "Password: " + password + "<br>" +
                "</p>" +
                "<p><b>Access</b><br>" +
                "Browser: " + Host.Server.License.GetWebAddress(Username, password) + "<br>" +
                "</p>" +
                "<p><b>Applications</b><br>" +
                "bOS Client iOS: " + Host.Server.License.GetiOSApp() + "<br>" +
                "bOS Client Android: " + Host.Server.License.GetAndroidApp() + "<br>" +
                "bOS Client Windows: " + Host.Server.License.GetWindowsApp(BOSUrls.WebsiteUrl) + "<br>" +
                "</p>" +
                "<p>Sent from <a href=\"" + BOSUrls.WebsiteUrl + "\">RenriLia</a> bOS</p>";

            mParentFolder.SendEmailThroughGateway(EmailAddress, emailSubject, emailContent);

            // Saved only after the email is handed to the gateway.
            Host.SaveSettings();

            return true;
        }

        /// <summary>
        /// Client-side profile edit. It returns "" on success or a bracketed key for the client to
        /// translate; on either error nothing is changed.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public string SetUserDetailsClient(string username, string firstName, string lastName, string email, string phoneNumber)
        {
            // Item1 of the validator result is the pass/fail flag; the second argument is passed
            // as null.
            if (!Helpers.EmailValidator.ValidateEmail(email, null).Item1)
            {
                return "[EmailFormatWarning]";
            }

            if (((Users)Host.UsersHost.NodeObject).UserNameExists(Host.Path, username))
            {
                return "[ErrorChangingUsername]";
            }

            // Each field is written and announced only when it differs from the current value.
            if (email != EmailAddress)
            {
                EmailAddress = email;
                SettingChanged(nameof(EmailAddress), EmailAddress);
            }

            if (firstName != FirstName)
            {
                FirstName = firstName;
                SettingChanged(nameof(FirstName), FirstName);
            }

            if (lastName != LastName)
            {
                LastName = lastName;
                SettingChanged(nameof(LastName), LastName);
            }

            if (phoneNumber != GSMNumber)
            {
                GSMNumber = phoneNumber;
                SettingChanged(nameof(GSMNumber), GSMNumber);
            }

            // The session is closed only when the username changes, so other profile edits keep
            // the user logged in.
            if (username != Username)
            {
                Username = username;
                SettingChanged(nameof(Username), Username);
                Host.Server.CloseSession(this);
            }

            Host.SaveSettings();

            return "";
        }

        [NodeFunction(DisplayName = "Google Home Request Sync", Description = "Request Sync will tell Google to make a SYNC call.")]
        public void RequestSync()
        {
            // The lowercased email address identifies the user in the sync request; a null address
            // is passed as null.
            if (SollaRex.Common.Helpers.RequestSync.Request(EmailAddress?.ToLower()))
            {
                WriteDebug(DebugLogSourceType.API, "Sync request successful.");
            }
            else
            {
                WriteDebug(DebugLogSourceType.API, "Sync request failed.");
            }
        }

        /// <summary>
        /// Before adding, drops queued actions older than one minute: an action queued at 10:00:00
        /// is removed by the first call made after 10:01:00.
        /// </summary>
        private void SetClientAction(object action)
        {
            foreach (ActionAndTime at in ClientActions.Where(at => at.Time < DateTime.Now.AddMinutes(-1)).ToList())
            {
                ClientActions.Remove(at);
            }

            ClientActions.Add(new ActionAndTime(action, DateTime.Now));
        }

        /// <summary>
        /// Returns actions queued after lastCheckTime, plus the named device's own actions; any
        /// exception yields an empty list so a polling client never gets an error.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public List<ActionAndTime> GetClientActions(DateTime lastCheckTime, string deviceName)
        {
            try
            {
                List<ActionAndTime> actions = new List<ActionAndTime>();

                foreach (ActionAndTime at in ClientActions)
                {
                    if (at.Time > lastCheckTime)
                    {
                        actions.Add(at);
                    }
                }

                if (!string.IsNullOrEmpty(deviceName))
                {
                    // Only devices under this user whose DeviceName equals the name contribute
                    // their own pending actions.
                    foreach (List<ActionAndTime> ls in Host.GetObjects<ClientDevice>().Where(nh => nh.DeviceName == deviceName).Select(nh => nh.GetClientActions(lastCheckTime)))
                    {
                        actions.AddRange(ls);
                    }
                }

                return actions;
            }
            catch (Exception)
            {
                return new List<ActionAndTime>();
            }
        }

        /// <summary>
        /// Defaults for a newly created user: enabled, English, Owner privileges, devices allowed
        /// and both client prompts on.
        /// </summary>
        protected override void OnCreate()
        {
            base.OnCreate();
            Enabled = true;
            Language = new CultureInfo("en");
            Theme = new NodeReference();
            AccessAlexa = new NodeReference();
            AccessGoogleHome = new NodeReference();
            Events = new List<Event>();
            Username = "";
            // Goes through the setter, so the default password is stored hashed.
            Password = "Pass";
            Privileges = UserType.Owner;
            EnableDevices = true;
            Image = new ImageReference();
            GoogleHomeAPIConnected = false;
            PasswordWarning = true;
            EmailPrompt = true;
        }

        /// <summary>
        /// Not restored from saved values: OnInit always starts it empty, so queued actions do not
        /// survive a restart.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public List<ActionAndTime> ClientActions { get; set; }

        /// <summary>
        /// Clamps action times that now lie in the future to the new clock. For example, an action
        /// stamped 12:05 after the clock is set back to 12:00 becomes 12:00, so it can still be
        /// pruned after one minute.
        /// </summary>
        public override void ClockSentBackInTime(DateTime currentTime)
        {
            foreach (ActionAndTime at in ClientActions)
            {
                if (at.Time > currentTime)
                {
                    at.Time = currentTime;
                }
            }
        }

        /// <summary>
        /// Rebuilds runtime state. The parent folder, an empty action list and the saved Events all
        /// need to be in place before any messaging or action method runs.
        /// </summary>
        protected override void OnInit()
        {
            base.OnInit();

            // A user without a username takes the node's name and announces it.
            if (string.IsNullOrEmpty(this.Username))
            {
                this.Username = this.Host.Name;
                this.Host.PropertyChanged(nameof(Username), this.Username);
            }

            mParentFolder = (Users)Host.GetParentObject(typeof(Users));

            ClientActions = new List<ActionAndTime>();

            if (string.IsNullOrEmpty(Username))
            {
                Username = Host.Name;
            }

            // Events come back from the saved value, or as an empty list when none was saved.
            Events = (List<Event>)Host.GetSavedValue(nameof(Events), new List<Event>());

            mUserPath = Host.Path;
        }

        /// <summary>
        /// Ends any open session for this user when the node stops.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();

            Host.Server.CloseSession(this);
        }

        /// <summary>
        /// Returns 0 on success, -3 for a password shorter than 8 characters and -2 when the new
        /// username is taken; an error leaves both the username and the password unchanged.
        /// </summary>
        [NodeFunction(DisplayName = "Change Login", Description = "Updates the user's username and password (min. 8 characters). ⚠ Use with caution!")]
        public int ChangeLogin(CMString newUsername, CMString newPassword)
        {
            if ((newPassword).ToString().Length < 8)
            {
                return -3;
            }

            if (string.IsNullOrEmpty(newPassword.ToString()))
            {
                return -1;
            }

            // The username is saved before the password is set, and only when it differs.
            if (newUsername.ToString() != this.Username)
            {
                bool nameExists = ((Users)Host.UsersHost.NodeObject).UserNameExists(Host.Path, newUsername.ToString());

                if (!nameExists)
                {
                    this.Username = newUsername.ToString();

                    this.SettingChanged("Username", this.Username);
                    this.Host.SaveSettings();
                }
                else
                {
                    return -2;
                }
            }

            this.Password = newPassword.ToString();
            this.SettingChanged("Password", this.Password);
            this.Host.SaveSettings();

            // The session is closed last, after both settings are saved.
            Host.Server.CloseSession(this);

            return 0;
        }

        /// <summary>
        /// Blanks this user's login and contact data. It refuses, returning false, unless another
        /// user with a different username, not a UserRemoteSupport, is an enabled Owner.
        /// </summary>
        [NodeFunction(DisplayName = "Clear User", Description = "Clear all user information including Username and Password. This user will no longer be able to log in!")]
        public bool ClearUser()
        {
            // Example: if this Owner's only other Owner is disabled, the count is 0 and nothing is
            // cleared, so an account stays able to administer the system.
            if (mParentFolder.GetAllUsers().Where(user => user.Username != this.Username && !(user is UserRemoteSupport)).Count(user => user.Privileges == UserType.Owner && user.Enabled) == 0)
            {
                return false;
            };

            Host.Server.CloseSession(this);

            // With Username empty, CheckLogin returns false at once, so this account can no longer
            // log in.
            this.Username = "";

            this.SettingChanged("Username", this.Username);

            this.EmailAddress = "";

            this.SettingChanged("EmailAddress", this.EmailAddress);

            this.FirstName = "";

            this.SettingChanged("FirstName", this.FirstName);

            this.LastName = "";

            this.SettingChanged("LastName", this.LastName);

            this.GSMNumber = "";

            this.SettingChanged("GSMNumber", this.GSMNumber);

            this.Password = "";

            this.SettingChanged("Password", this.Password);

            this.Language = new CultureInfo("en");

            this.SettingChanged("Language", this.Language);

            return true;
        }

        [System.ComponentModel.Browsable(false)]
        [NodeValue(Hidden = true)]
        public DevicesLog LastServerMessage
        {
            get { return mLastServerMessage; }
            set { mLastServerMessage = value; }
        }

        /// <summary>
        /// Only Owner and SuperUser users track server messages; for them every non-Info message
        /// raises the unread count.
        /// </summary>
        public void OnServerMessageSend(string assembly, DevicesLog msg)
        {
            if (Privileges != UserType.Owner && Privileges != UserType.SuperUser)
                return;

            if (msg.Type != BOSCommon.Log.Common.MessageType.Info)
                this.NewErrorMessages++;

            // A new DevicesLog is built with the reporting assembly, and the icon of the reporting
            // node is added when that node is found.
            mLastServerMessage = new DevicesLog(msg.Type, assembly, msg.Device, msg.Message);

            NodeHost nh = Host?.MainNode?.GetNode(msg.Device);
            if (nh != null)
                mLastServerMessage.Image = nh.NodeTypeInfo.IconPath;

            Host?.PropertyChanged(nameof(LastServerMessage), mLastServerMessage);
        }

        /// <summary>
        /// The setter announces the new value whenever a host is present; without one it only
        /// stores it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [NodeValue(Hidden = true)]
        public int NewErrorMessages
        {
            get { return mNewErrorMessages; }
            set
            {
                if (Host == null)
                {
                    mNewErrorMessages = value;
                    return;
                }

                mNewErrorMessages = value;

                if (Host != null)
                    Host.PropertyChanged(nameof(NewErrorMessages), mNewErrorMessages);
            }
        }

        /// <summary>
        /// Clears the building's Devices log and resets the unread counter.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public void ClearLog()
        {
            ((Building)Host.MainNode.NodeObject).ClearLog(nameof(Building.LogType.Devices));
            this.NewErrorMessages = 0;
        }

        /// <summary>
        /// Returns one page of the Devices log with node icons added. The keyword is searched both
        /// as device names and as message text, and the two result sets are merged.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public List<DevicesLog> GetLogMessagesJS(int currentPage, string keyword, string date)
        {
            List<DevicesLog> logMessages = new List<DevicesLog>();

            LogFilter filter = new LogFilter(this.Language)
            {
                CurrentPage = currentPage,
                Limit = this.mDisplayRows
            };

            // The date is parsed with the invariant culture and becomes the filter's end time; an
            // unparsable date makes DateTime.Parse throw.
            if (!date.IsNullOrBlank())
            {
                filter.EndTime = DateTime.Parse(date, CultureInfo.InvariantCulture);
            }

            List<LogDataCommon> messages;
            if (!keyword.IsNullOrBlank())
            {
                // For keyword "pump alarm" the first query searches "device:pump device:alarm" and
                // the second "message:pump message:alarm".
                filter.SearchText = string.Join(" ", keyword.Split(" ").Select(e => $"device:{e}").ToList());
                List<LogDataCommon> deviceNameMessages = ((Building)Host.MainNode.NodeObject).GetDeviceLog(nameof(Building.LogType.Devices), filter);
                filter.SearchText = string.Join(" ", keyword.Split(" ").Select(e => $"message:{e}").ToList());
                List<LogDataCommon> eventMessages = ((Building)Host.MainNode.NodeObject).GetDeviceLog(nameof(Building.LogType.Devices), filter);
                // Distinct drops entries that occur in both results, as defined by the entry
                // type's own equality.
                messages = deviceNameMessages.Concat(eventMessages).Distinct().ToList();
            }
            else
            {
                messages = ((Building)Host.MainNode.NodeObject).GetDeviceLog(nameof(Building.LogType.Devices), filter);
            }

            // The foreach casts every entry to DevicesLog; each entry whose node is found gets
            // that node's icon path.
            foreach (DevicesLog message in messages)
            {
                NodeHost nh = Host.MainNode.GetNode(message.Device);
                if (nh != null)
                {
                    message.Image = nh.NodeTypeInfo.IconPath;
                }

                logMessages.Add(message);
            }

            // Fetching a page counts as reading the log, so the unread counter goes back to zero.
            NewErrorMessages = 0;
            logMessages.Reverse();
            return logMessages;
        }

        /// <summary>
        /// Returns one page of this user's events before the given date, matched against the
        /// keyword in message or subject, paged from newest backwards but ordered oldest first
        /// within the page; every returned event is marked seen.
        /// </summary>
        [NodeFunction(Hidden = true)]
        public List<Event> GetTimeline(int currentPage, string keyword, string date)
        {
            DateTime endTime;

            if (!date.IsNullOrBlank())
            {
                endTime = DateTime.Parse(date, CultureInfo.InvariantCulture);
            }
            else
            {
                endTime = DateTime.Now;
            }

            int skip = currentPage * this.mDisplayRows;

            List<Event> eventsList = new List<Event>();

            foreach (Event e in Events)
            {
                if (e != null)
                {
                    bool containsKeyword = false;

                    // A null keyword matches everything; an empty string also matches any event
                    // whose message or subject is not null, since every string contains "".
                    if (keyword != null)
                    {
                        bool messageContains = e.Message != null && e.Message.Contains(keyword, StringComparison.OrdinalIgnoreCase);
                        bool subjectContains = e.Subject != null && e.Subject.Contains(keyword, StringComparison.OrdinalIgnoreCase);
                        containsKeyword = messageContains || subjectContains;
                    }

                    // The end time is exclusive: an event stamped exactly at the end time is left
                    // out.
                    bool isEarlierThanRequestedTime = e.Time < endTime;

                    if (keyword != null)
                    {
                        if (containsKeyword && isEarlierThanRequestedTime)
                        {
                            eventsList.Add(e);
                        }
                    }
                    else if (isEarlierThanRequestedTime)
                    {
                        eventsList.Add(e);
                    }
                }
            }

            List<Event> displayEvents = new List<Event>();

            // Pages count back from the newest. With 120 matches and 50 rows, page 0 takes indexes
            // 119–70, page 1 takes 69–20, page 2 takes 19–0 because the lower bound -30 is
            // clamped, and page 3 is empty.
            if (skip < eventsList.Count)
            {
                int lastIndex = eventsList.Count - skip - mDisplayRows;
                if (lastIndex < 0)
                    lastIndex = 0;

                for (int i = eventsList.Count - 1 - skip; i >= lastIndex; i--)
                {
                    Event e = eventsList[i];
                    e.Seen = true;
                    displayEvents.Add(e);
                }
                // The slice was collected newest first, so it is reversed into stored order.
                displayEvents.Reverse();

                // Counts are republished because marking events seen changes NewAlerts and
                // NewMail.
                Host.PropertyChanged(nameof(NewAlerts), NewAlerts);
                Host.PropertyChanged(nameof(NewMail), NewMail);
            }

            return displayEvents;
        }

        /// <summary>
        /// With no first name the node name is used; otherwise "First Last", trimmed at the end, so
        /// FirstName "Ann" with a null LastName gives "Ann".
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(this.FirstName))
                    return this.Host.Name;

                return (FirstName + " " + LastName).TrimEnd(' ');
            }
        }

        /// <summary>
        /// Falls back to the path cached in OnInit when the node is detached.
        /// </summary>
        public string UserPath
        {
            get
            {
                if (Host == null)
                    return this.mUserPath;

                return this.Host.Path;
            }
        }

        /// <summary>
        /// The path is always included; a display name is added in front only when a first name is
        /// set.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(this.FirstName))
                return (DisplayName + " (" + UserPath + ")");

            return UserPath;
        }

        /// <summary>
        /// Each character is drawn independently from the set by the cryptographic generator;
        /// GetInt32's upper bound is exclusive, so every index in the set can be chosen. A length
        /// of 0 gives an empty string.
        /// </summary>
        public static string GenerateRandomPassword(int length)
        {
            const string valid = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789!@$?_-*&#+";
            char[] chars = new char[length];

            for (int i = 0; i < length; i++)
            {
                chars[i] = valid[RandomNumberGenerator.GetInt32(0, valid.Length)];
            }

            return new string(chars);
        }

        /// <summary>
        /// Fails at once when the username or the stored hash is empty, which is how cleared users
        /// are locked out.
        /// </summary>
        public bool CheckLogin(LoginParams par, bool requireAdmin)
        {
            if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(mPasswordHashAndSalt))
                return false;

            // Grouping: (name matches and password verifies and enabled) or (development mode and
            // Owner), and then, when requireAdmin is set, the user must also be an Owner. In
            // development mode an Owner passes without a password check.
            return (this.Username == par.UserName && VerifyPassword(par.Password) && this.Enabled || Development.InDevelopment && this.Privileges == UserType.Owner) && (!requireAdmin || this.Privileges == UserType.Owner);
        }
    }
}

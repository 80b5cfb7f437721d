/*
 * Holds a controller login and validates it for WPF through IDataErrorInfo. When the view asks the
 * indexer about a field, the matching check runs, updates the Messages dictionary keyed by
 * property name, and returns its message, with an empty string meaning valid. IsDefinitionValid
 * runs all three checks before saving. Changing either password raises change events for both, so
 * the view re-checks the match whenever one side changes.
 */
using Newtonsoft.Json;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.Omega.Services.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace JaldeMex.Omega.Services.Controllers
{
    public class UserAccount : NotifyPropertyChangedBase, IDataErrorInfo
    {
        private string userName;
        private string password;
        private string repeatPassword;
        private readonly Dictionary<string, string> messages;

        /// <summary>
        /// Takes the password before the user name. The repeat starts as an empty string, so the
        /// match check fails until it is re-entered, unless the password is also empty.
        /// </summary>
        public UserAccount(string pass, string user)
        {
            userName = user;
            password = pass;
            repeatPassword = "";
            messages = new Dictionary<string, string>();
        }

        public UserAccount()
        {
            messages = new Dictionary<string, string>();
        }


        public string UserName
        {
            get { return userName; }
            set { if (userName != value) { userName = value; OnPropertyChanged("UserName"); } }
        }

        public string Password
        {
            get { return password; }
            set { if (password != value) { password = value; OnPropertyChanged("Password"); OnPropertyChanged("RepeatPassword"); } }
        }

        public string RepeatPassword
        {
            get { return repeatPassword; }
            set { if (repeatPassword != value) { repeatPassword = value; OnPropertyChanged("Password"); OnPropertyChanged("RepeatPassword"); } }
        }

        [JsonIgnore]
        public string Error => null;

        [JsonIgnore]
        public Dictionary<string, string> Messages => messages;

        [JsonIgnore]
        public bool IsAdminUser => "admin".Equals(UserName?.ToLower());

        /// <summary>
        /// Keeps the first message stored for a field; a later call does not replace it, but still
        /// raises the change event.
        /// </summary>
        private void AddErrorMessage(string field, string error)
        {
           if (!Messages.ContainsKey(field))
            {
                Messages.Add(field, error);
            }
            OnPropertyChanged(nameof(Messages));
        }
        private void RemoveErrorMessage(string field)
        {
            if (Messages.ContainsKey(field))
            {
                Messages.Remove(field);
            }
            OnPropertyChanged(nameof(Messages));
        }

        public bool IsDefinitionValid()
        {
            ValidateUserName();
            ValidatePassword();
            ValidateRepeatPassword();
            // Each check clears or records its own field, so the count reflects all three current
            // values.
            return Messages.Count == 0;
        }

        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;
                switch (columnName)
                {
                    case "UserName": result = ValidateUserName(); break;
                    case "Password": result = ValidatePassword(); break;
                    case "RepeatPassword": result = ValidateRepeatPassword(); break;
                }
                return result;
            }
        }


        private string ValidateUserName()
        {
            string msg = string.Empty;
            RemoveErrorMessage("UserName");
            // Checked in order and the first hit wins: "a" fails the length rule (2 to 20), "ab
            // cd" fails the pattern because of the space, and "Admin" passes both but fails the
            // admin rule. The old entry is removed first, so the stored message always matches the
            // current name.
            if ((UserName?.Length ?? 0) < 2 || UserName?.Length > 20)
            {
                msg = Resources_Preferences.txtLoginLength;
                AddErrorMessage("UserName", msg);
            }
            else if (UserName != null && !Regex.IsMatch(UserName, "^[a-zA-Z0-9-_]+$"))
            {
                msg = Resources_Preferences.txtLoginCharacters;
                AddErrorMessage("UserName", msg);
            }
            else if (IsAdminUser)
            {
                msg = string.Format(Resources_Preferences.txtLoginAdminNotAllowed, UserName);
                AddErrorMessage("UserName", msg);
            }
            return msg;
        }

        private string ValidatePassword()
        {
            string msg = string.Empty;
            if ((Password?.Length ?? 0) < 6 || Password?.Length > 20)
            {
                // The limits 6 and 20 are filled into the resource text, so a 5-character password
                // fails.
                msg = String.Format(Resources_Preferences.txtPasswordLength, 6, 20);
                AddErrorMessage("Password", msg);
            }
            else
            {
                RemoveErrorMessage("Password");
            }
            return msg;
        }
        private string ValidateRepeatPassword()
        {
            string msg = string.Empty;
            // string.Equals is ordinal and case-sensitive, so "Abc123" and "abc123" do not match.
            if (!string.Equals(RepeatPassword, Password))
            {
                msg = Resources_Preferences.txtDifferentPasswords;
                AddErrorMessage("RepeatPassword", msg);
            }
            else
            {
                RemoveErrorMessage("RepeatPassword");
            }
            return msg;
        }
    }
}

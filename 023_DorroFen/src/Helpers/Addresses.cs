/*
 * Holds a serializable list of Person entries that limits which users a setting applies to, where
 * an empty list means everyone. OnInit links each Person back to this list, HasUser answers
 * membership by object name, and ToString renders the selection as text.
 */
using BOSCommon.Node.Object;
using BOSCommon.Object.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace DorroFen.Helpers
{
    [Serializable]
    public class Addresses : HostObject
    {
        public Addresses()
        {
            Persons = new();
        }

        /// <summary>
        /// Within this class MaxChecks is read only by ToString, and only while Persons is empty.
        /// </summary>
        public Addresses(int maxChecks)
        {
            Persons = new();
            MaxChecks = maxChecks;
        }

        public Addresses(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
            Persons = (List<Person>?)info.GetValue("Persons", typeof(List<Person>));
        }

        public override string ToString()
        {
            if (Persons!.Count > 0)
            {
                // Appends each person followed by ", " and then trims trailing spaces and commas,
                // so persons A and B give "A, B, " and then "A, B".
                return Persons.Aggregate("", (current, person) => current + (person + ", ")).TrimEnd(new char[] { ' ', ',' });
            }
            else if (MaxChecks > 0)
            {
                return $"[First {MaxChecks}]";
            }

            return "[Everyone]";
        }

        [SettingInfo()]
        public List<Person>? Persons { get; set; }

        [SettingInfo(Hidden = true)]
        public int MaxChecks { get; set; }

        protected override void OnInit()
        {
            base.OnInit();

            foreach (Person person in Persons!)
            {
                person.Addresses = this;
            }
        }

        /// <summary>
        /// An empty list admits every path; otherwise the path must exactly equal some person's
        /// ObjectName.
        /// </summary>
        public bool HasUser(string userPath)
        {
            if (Persons!.Count > 0)
            {
                if (Persons.FirstOrDefault(x => x.ObjectName == userPath) != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }
    }
}

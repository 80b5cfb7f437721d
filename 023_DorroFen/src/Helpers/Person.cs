/*
 * A serializable reference to a person, with a name and a link to the Addresses holder whose
 * Persons list contains it. On init it copies its name from the referenced host when there is one.
 * When the target goes away it clears the reference and removes itself from that list.
 */
using System;
using System.Runtime.Serialization;
using BOSCommon;
using BOSCommon.Extensions;
using BOSCommon.Object.Attributes;
using BOSCommon.References.Common;
using DorroFen.Properties;

namespace DorroFen.Helpers
{
	/// <summary>
	/// Holds person info
	/// </summary>
	[Serializable]
	public sealed class Person : ReferenceBase
	{
		public Person()
		{
		}

		public Person(SerializationInfo info, StreamingContext ctxt)
			: base(info, ctxt)
		{
		}

		/// <summary>
		/// Name of this person
		/// </summary>
		[SettingInfo]
		public string Name 
		{ 
			get; 
			set; 
		}

		public Addresses Addresses { get; set; }

        public override string ToString()
		{
            // Empty is checked before Error, so an empty reference shows "[Empty]" even when Error
            // is also set.
            if (Empty)
            {
                return "[Empty]";
            }
            else if (Error)
            {
                return "[Error]" + Name;
            }
            return Name;
        }

        protected override void OnInit()
		{
			base.OnInit();
			if (ReferencedHost != null)
			{
				Name = ReferencedHost.Name;
			}
		}

		public override void TargetRemoved()
		{
			// Lost our target controller
			ReferencedHost = null;
			if (Addresses != null && Addresses.Persons.Contains(this))
			{
				Addresses.Persons.Remove(this);
			}
		}
	}
}

/*
 * Holds one add-on's type, name, version and identifier, where an identifier such as "12-34" is
 * parsed into developer 12 and item 34, and any other text is kept as it is. Equality, ordering
 * and hashing all use only type, developer and item, so two add-ons with text-only identifiers and
 * the same type count as equal.
 */
using System;
using System.Linq;

namespace Velvalin.Datatypes
{
	public class VersionInfo : IComparable<VersionInfo>
	{
		/// <summary>
		/// Set only when no number could be parsed, so the getter below can return the original
		/// text instead of a rebuilt one.
		/// </summary>
		private string identifier;
		public VersionInfo(AddonType type, string identifier, string name, string version)
		{
			AddonType = type;
			SplitIdentifier(identifier);
			Name = name;
			Version = version;
		}

		#region Properties
		public int DeveloperID { get; private set; }
		public int ID { get; private set; }
		public AddonType AddonType { get; private set; }
		public string Name { get; private set; }
		public string Version { get; private set; }

		public string Identifier
		{
			get
			{
				if(!string.IsNullOrWhiteSpace(identifier))
				{
					return identifier;
				}
				// Rebuilds the parsed form, e.g. developer 12 and item 34 give "12-34".
				return DeveloperID + "-" + ID;
			}
		}
		#endregion

		#region Methods

		#region Identifier functions
		/// <summary>
		/// Each number is set only if its part parses, so "abc-7" sets ID 7 and keeps DeveloperID
		/// unchanged. Text is kept only if both numbers end up 0, e.g. "x-y" or "0-0".
		/// </summary>
		public void SplitIdentifier(string identifier)
		{
			if(identifier.Contains("-"))
			{
				var Identifier = identifier.Split('-');

				int ID = 0;
				if(int.TryParse(Identifier[0], out ID))
				{
					DeveloperID = ID;
				}
				if(Identifier.Length > 1 && int.TryParse(Identifier[1], out ID))
				{
					this.ID = ID;
				}
				if(DeveloperID == 0 && this.ID == 0)
				{
					this.identifier = identifier;
				}
			}
			else
			{
				this.identifier = identifier;
			}
		}
		#endregion

		#region Comparison
		public static bool operator == (VersionInfo @this, VersionInfo other)
		{
			if(ReferenceEquals(@this, other))
			{
				return true;
			}
			if (@this is null || other is null)
			{
				return false;
			}
			return @this.Equals(other);
		}

		public static bool operator !=(VersionInfo @this, VersionInfo other)
		{
			return !(@this == other);
		}

		public static bool operator >(VersionInfo @this, VersionInfo other)
		{
			if(ReferenceEquals(@this, other))
			{
				return false;
			}
			// Any comparison involving null is false in both directions.
			if (@this is null || other is null)
			{
				return false;
			}
			return @this.CompareTo(other) > 0;
		}

		public static bool operator <(VersionInfo @this, VersionInfo other)
		{
			if(ReferenceEquals(@this, other))
			{
				return false;
			}
			if(@this is null || other is null)
			{
				return false;
			}
			return @this.CompareTo(other) < 0;
		}

		public int CompareTo(VersionInfo other)
		{
			// The comparison order is type, then developer, then item.
			if(AddonType != other.AddonType)
			{
				return (byte) AddonType - (byte)other.AddonType;
			}
			if(DeveloperID != other.DeveloperID)
			{
				return DeveloperID - other.DeveloperID;
			}

			return ID - other.ID;
		}

		public bool Equals(VersionInfo other)
		{
			if(other is null)
			{
				return false;
			}

			return CompareTo(other) == 0;
		}

		public override bool Equals(object obj)
		{
			if(!(obj is VersionInfo other))
			{
				return false;
			}
			return Equals(other);
		}

		public override int GetHashCode()
		{
			// Uses the same three fields as CompareTo, so values that are equal get equal hashes.
			return (byte) AddonType ^ DeveloperID ^ ID;
		}
		#endregion
		#endregion
	}
}

/*
 * Pairs a master SymbolCategory with an ordered list of subcategory strings, and gives the pair a
 * text form, value equality, ordering and a hash. ToString writes the master name, then a colon
 * and the comma-joined subcategories. Equals, GetHashCode and CompareTo all check the master first
 * and then the subcategories in order.
 */
using Selsatia.Common.Core.Extension;
using System;
using System.Text;

namespace de.cyteza.config_lib.Addons.Symbol
{
	[Serializable()]
	public sealed class SymbolCategoryEntity : IComparable<SymbolCategoryEntity>, IEquatable<SymbolCategoryEntity>
	{
		public const Char MasterCategoriesSeparator = ';';
		public const Char MasterSubCategoriesSeparator = ':';
		public const Char SubCategoriesSeparator = ',';

		public SymbolCategoryEntity(SymbolCategory category, params string[] subCategories)
		{
			Master = category;
			SubCategories = subCategories;
		}

		/// <summary>
		/// Builds a new one-element array on every read, holding None with no subcategories.
		/// </summary>
		public static SymbolCategoryEntity[] DefaultCategories => new[] { new SymbolCategoryEntity(SymbolCategory.None) };

		public SymbolCategory Master { get; private set; }
		public String[] SubCategories { get; private set; }

		public override String ToString()
		{
			StringBuilder builder = new StringBuilder();

			builder.Append(Master);
			// Leaves out the suffix when the array is null or empty, or when its first entry is
			// null or empty. For example, Lights with "a","b" gives "Lights:a,b", and Lights with
			// "" gives "Lights".
			if (SubCategories.IsNotNullOrEmpty() && !String.IsNullOrEmpty(SubCategories[0]))
			{
				// append SubCategories only if present
				builder.Append(MasterSubCategoriesSeparator);
				int i = 0;
				foreach (String cat in SubCategories)
				{
					builder.Append(cat);
					if (SubCategories.Length > 1)
					{
						// Adds a comma after every entry except the last.
						if (++i < SubCategories.Length)
						{
							builder.Append(SubCategoriesSeparator);
						}
					}
				}
			}
			return builder.ToString();
		}

		public Int32 CompareTo(SymbolCategoryEntity other)
		{
			// Orders by the enum's numeric value, then puts a null array before a non-null one,
			// then orders by array length, then compares entry by entry with culture-sensitive
			// string comparison.
			Int32 retVal = Master.CompareTo(other.Master);
			if (retVal == 0)
			{
				if (SubCategories != null && other.SubCategories == null)
				{
					retVal = 1;
				}
				else if (SubCategories == null && other.SubCategories != null)
				{
					retVal = -1;
				}
				else if (SubCategories != null)
				{
					retVal = SubCategories.Length.CompareTo(other.SubCategories.Length);
					if (retVal == 0)
					{
						for (int i = 0; i < SubCategories.Length; ++i)
						{
							retVal = SubCategories[i].CompareTo(other.SubCategories[i]);
							if (retVal != 0)
							{
								break;
							}
						}
					}
				}
			}

			return retVal;
		}

		public Boolean Equals(SymbolCategoryEntity other)
		{
			if (other == null)
			{
				return false;
			}
			Boolean retVal = Master == other.Master;
			if (retVal)
			{
				// Null and empty subcategory arrays count as equal here.
				if (SubCategories == null)
				{
					retVal = other.SubCategories == null || other.SubCategories.Length == 0;
				}
				else if (other.SubCategories == null)
				{
					retVal = SubCategories == null || SubCategories.Length == 0;
				}
				else
				{
					retVal = SubCategories.Length == other.SubCategories.Length;
					if (retVal)
					{
						for (int i = 0; i < SubCategories.Length; ++i)
						{
							// Entries must match exactly, case included.
							retVal = SubCategories[i].Equals(other.SubCategories[i]);
							if (!retVal)
							{
								break;
							}
						}
					}
				}
			}
			return retVal;
		} // Equals()

		public override Boolean Equals(object obj)
		{
			if (!(obj is SymbolCategoryEntity other))
			{
				return false;
			}
			return Equals(other);
		}

		public override Int32 GetHashCode()
		{
			Int32 hash = Master.GetHashCode();

			// Null or empty arrays add nothing to the hash, just as Equals treats them alike. For
			// example, one entry "x" gives (h ^ 1) * 23 + the hash of "x".
			if (SubCategories.IsNotNullOrEmpty())
			{
				hash ^= SubCategories.Length;
				foreach (String s in SubCategories)
				{
					hash = hash * 23 + (s != null ? s.GetHashCode() : 0);
				}
			}

			return hash;
		}
	} // type: SymbolCategoryEntity
} // namespace

/*
 * Wraps one split point of the underlying project model and finds the SDK object that the split
 * sits on. Cookie and SplitObjectType read straight through to the wrapped record. SplitRootObject
 * checks the type of the underlying root and searches the parent installation for the wrapper
 * whose DeagleObject is that same object. Areas and their lines are searched two levels deep,
 * while trades and building parts are searched recursively through their whole trees. The first
 * match found is cached in _splitObject, so later reads skip the search.
 */
using System;
using Cyteza.Ets.Common.Types;
using Cyteza.Ets.Common.Types.Enumerations;
using Cyteza.Ets.Common.Types.Exceptions;
using Cyteza.Ets.ObjectModel;
using Cyteza.Ets.ObjectModel.Project;

namespace Cyteza.Ets.Sdk.Project
{
	/// <summary>
	/// Represents location of split points within the project structure
	/// </summary>
	public sealed class SplitInfo : ProjectRelatedObject
	{
		/// <summary>
		/// Holds the resolved SDK wrapper. It stays null until a search finds a match, so a failed
		/// lookup is not cached and runs again on the next read.
		/// </summary>
		ProjectRelatedObject _splitObject;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="deagleObject"></param>
		/// <param name="parent"></param>
		/// <param name="parentCollection"></param>
		internal SplitInfo(Cyteza.Ets.ObjectModel.DomObject deagleObject, DomObject parent, DomCollectionBase parentCollection)
			: base(deagleObject, parent, parentCollection)
		{
		}

		/// <summary>
		/// Returns GUID of the split point 
		/// </summary>
		public Guid Cookie
		{
			get
			{
				return TypedDeagleObject.Cookie;
			}
		}

		/// <summary>
		/// Get the parent of the split info object
		/// </summary>
		public new Installation Parent
		{
			get
			{
				// The cast assumes the parent is always an Installation. Any other parent throws
				// InvalidCastException here.
				return (Installation)this.ParentInternal;
			}
		}

		/// <summary>
		/// Gets the parent collection of this split info object
		/// </summary>
		public new SplitInfoCollection ParentCollection
		{
			get
			{
				return (SplitInfoCollection)this.ParentCollectionInternal;
			}
		}

		/// <summary>
		/// Return type of the split point object
		/// </summary>
		public SplitObjectTypes SplitObjectType
		{
			get
			{
				return TypedDeagleObject.SplitObjectType;
			}
		}

		/// <summary>
		/// Returns the split point object 
		/// </summary>
		public ProjectRelatedObject SplitRootObject
		{
			get
			{
				Cyteza.Ets.ObjectModel.Project.Trade trade;
				Cyteza.Ets.ObjectModel.Project.BuildingPart buildingpart;

				// The search runs only while the cache is empty. A found object is never looked up
				// again, even if the project tree changes later.
				if (_splitObject == null)
				{
					if (TypedDeagleObject.SplitRootObject is Cyteza.Ets.ObjectModel.Project.Area)
					{
						_splitObject = this.GetAreaSplitRootObject(TypedDeagleObject.SplitRootObject as Cyteza.Ets.ObjectModel.Project.Area);
					}
					else if (TypedDeagleObject.SplitRootObject is Cyteza.Ets.ObjectModel.Project.Line)
					{
						_splitObject = this.GetLineSplitRootObject(TypedDeagleObject.SplitRootObject as Cyteza.Ets.ObjectModel.Project.Line);
					}
					else if (TypedDeagleObject.SplitRootObject is Cyteza.Ets.ObjectModel.Project.Trade)
					{
						trade = TypedDeagleObject.SplitRootObject as Cyteza.Ets.ObjectModel.Project.Trade;

						// Each top-level trade is compared first, then its subtree is searched,
						// before the loop moves to the next top-level trade. So the search is
						// depth-first, in collection order.
						foreach (Sdk.Project.Trade tr in this.Parent.Trades)
						{
							if (tr.DeagleObject == trade)
							{
								_splitObject = tr;
								break;
							}
							else if (tr.Trades.Count > 0)
							{
								// A null result does not end the loop, so the remaining top-level
								// trades are still searched. Only a non-null result breaks out.
								_splitObject = this.GetTradeSplitRootObject(trade, tr);

								if (_splitObject != null)
								{
									break;
								}
							}
						}
					}
					else if (TypedDeagleObject.SplitRootObject is Cyteza.Ets.ObjectModel.Project.BuildingPart)
					{
						buildingpart = TypedDeagleObject.SplitRootObject as Cyteza.Ets.ObjectModel.Project.BuildingPart;

						// This uses the same depth-first scheme as trades, starting from the
						// installation's Buildings collection. If the root is none of the four
						// handled types, no branch runs and null is returned.
						foreach (Sdk.Project.BuildingPart bldg in this.Parent.Buildings)
						{
							if (bldg.DeagleObject == buildingpart)
							{
								_splitObject = bldg;
								break;
							}
							else if (bldg.BuildingParts.Count > 0)
							{
								_splitObject = this.GetBuildingPartSplitRootObject(buildingpart, bldg);
								if (_splitObject != null)
								{
									break;
								}
							}
						}
					}
				}

				return _splitObject;
			}
		}

		private Area GetAreaSplitRootObject(Cyteza.Ets.ObjectModel.Project.Area deagleObject)
		{
			foreach (Area area in this.Parent.Areas)
			{
				if (area.DeagleObject == deagleObject)
				{
					return area;
				}
			}

			return null;
		}

		/// <summary>
		/// Only lines that sit directly under an area are checked.
		/// </summary>
		private Line GetLineSplitRootObject(Cyteza.Ets.ObjectModel.Project.Line deagleObject)
		{
			foreach (Area area in this.Parent.Areas)
			{
				foreach (Line line in area.Lines)
				{
					if (line.DeagleObject == deagleObject)
					{
						return line;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Only the descendants of buildingPart are compared, never buildingPart itself, because
		/// the caller has already checked the top level. For example, with building B &gt; part P
		/// &gt; part Q and a target of Q, the search compares P, recurses into P and returns Q.
		/// </summary>
		private BuildingPart GetBuildingPartSplitRootObject(Cyteza.Ets.ObjectModel.Project.BuildingPart deagleObject, BuildingPart buildingPart)
		{
			foreach (BuildingPart bldg in buildingPart.BuildingParts)
			{
				if (bldg.DeagleObject == deagleObject)
				{
					return bldg;
				}
				else if (bldg.BuildingParts.Count > 0)
				{
					BuildingPart found = this.GetBuildingPartSplitRootObject(deagleObject, bldg);
					if (found != null)
					{
						return found;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// This mirrors the building-part search. The passed trade is skipped and its sub-trades
		/// are searched depth-first, returning the first wrapper whose DeagleObject matches.
		/// </summary>
		private Trade GetTradeSplitRootObject(Cyteza.Ets.ObjectModel.Project.Trade deagleObject, Trade trade)
		{
			foreach (Trade tr in trade.Trades)
			{
				if (tr.DeagleObject == deagleObject)
				{
					return tr;
				}
				else if (tr.Trades.Count > 0)
				{
					Trade found = this.GetTradeSplitRootObject(deagleObject, tr);
					if (found != null)
					{
						return found;
					}
				}
			}

			return null;
		}

		#region Internal

		/// <summary>
		/// The cast throws InvalidCastException if the wrapped object is not a split-info record.
		/// </summary>
		internal Cyteza.Ets.ObjectModel.Project.SplitInfo TypedDeagleObject
		{
			get
			{
				return (Cyteza.Ets.ObjectModel.Project.SplitInfo)this.DeagleObject;
			}
		}

		#endregion // Internal
	}
}

/*
 * Builds a bar chart frame whose data comes either from recorded archives or from simulation, and
 * overlays live values from subscribed tags. loadMoreXmlData reads two tag ids, two archive ids
 * and two aggregation modes from the frame's XML element, then calls CreateDataSource.
 * CreateDataSource picks a simulation source when the first archive id is not positive; otherwise
 * it picks an archive source. OnLoad subscribes onKOChanged for each positive tag id, and Stop
 * releases both ids before the base frame stops. Each tag update is routed to the series
 * configured with that tag id and forwarded through the data source's OnCurrentValue under that
 * series' layer.
 */
using dalnetix.UI.Module.Chart;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Module
{
	public class CBarChartFrame : BarChartFrame
	{
		#region MEMBERS

		/// <summary>
		/// Set only by CreateDataSource (true when ArchiveID_1 is 0 or -1). onKOChanged relies on
		/// it to decide which data source type to cast to.
		/// </summary>
		private Boolean simulation;

		#endregion

		public CBarChartFrame(XmlReader xml, LAYOUT_TYPE type, Boolean singleMode) : base(xml, type, singleMode)
		{
		}

		public CBarChartFrame(XmlReader xml, LAYOUT_TYPE type, Boolean singleMode, String l10nPrefix) : base(xml, type, singleMode, l10nPrefix)
		{
		}

		public CBarChartFrame(XmlReader xml, LAYOUT_TYPE type, Boolean singleMode, SimulationData simulationData) : base(xml, type, singleMode, simulationData)
		{
		}

		public CBarChartFrame(XmlReader xml, LAYOUT_TYPE type, Boolean singleMode, SimulationData simulationData, String l10nPrefix) : base(xml, type, singleMode, simulationData, l10nPrefix)
		{
		}

		#region PROPERTIES

		public Int32 ArchiveID_1 { get; set; }

		public Int32 ArchiveID_2 { get; set; }

		public Int32 KoID_1 { get; set; }

		public Int32 KoID_2 { get; set; }

		public ARCHIVE_AGGREGATION Aggregation_Series1 { get; set; }

		public ARCHIVE_AGGREGATION Aggregation_Series2 { get; set; }

		#endregion

		public override void Start()
		{
			// A source already built by loadMoreXmlData is kept, so the source is only created
			// here when none exists yet.
			if (DataSource == null)
			{
				CreateDataSource();
			}

			base.Start();
		}

		public override void Stop()
		{
			// Both ids are released here without the "> 0" check that OnLoad applies before
			// registering; base.Stop runs afterwards.
			CQuadEnvironment._item.releaseTag(KoID_1, onKOChanged);
			CQuadEnvironment._item.releaseTag(KoID_2, onKOChanged);
			base.Stop();
		}

		protected override void OnLoad(Object sender, RoutedEventArgs args)
		{
			base.OnLoad(sender, args);

			// A missing or unparsable co1/co2 attribute leaves the id at 0, so no live
			// subscription is made for that series.
			if (KoID_1 > 0)
			{
				CQuadEnvironment._item.registerTag(KoID_1, onKOChanged);
			}

			if (KoID_2 > 0)
			{
				CQuadEnvironment._item.registerTag(KoID_2, onKOChanged);
			}
		}

		protected override void onClickBack()
		{
			// An attached close handler takes precedence over the base back navigation and
			// receives 0.
			if (OnClose != null)
			{
				OnClose(0);
			}
			else
			{
				base.onClickBack();
			}
		}

		protected override void loadMoreXmlData(XmlReader xml)
		{
			Int32 tmp1;
			// A failed TryParse sets tmp1/tmp2 to 0; a tag id of 0 means "no live tag" in OnLoad.
			Int32.TryParse(xml.GetAttribute("co1"), out tmp1);
			Int32 tmp2;
			Int32.TryParse(xml.GetAttribute("co2"), out tmp2);
			KoID_1 = tmp1;
			KoID_2 = tmp2;

			Int32 archiveId1;
			// Missing or invalid archive ids become -1, not 0. This distinction matters in
			// CreateDataSource: with ArchiveID_2 = 0 a simulated second series is added, but with
			// -1 it is not.
			ArchiveID_1 = Int32.TryParse(xml.GetAttribute("archive1"), out archiveId1) ? archiveId1 : -1;
			Int32 archiveId2;
			ArchiveID_2 = Int32.TryParse(xml.GetAttribute("archive2"), out archiveId2) ? archiveId2: -1;

			Aggregation_Series1 = ParseAggregation(xml.GetAttribute("aggregation_series1"));
			Aggregation_Series2 = ParseAggregation(xml.GetAttribute("aggregation_series2"));

			// The source is rebuilt after every XML load so that it reflects the ids just parsed.
			CreateDataSource();
		}

		private void CreateDataSource()
		{
			DataSource dataSource = null;

			this.simulation = ArchiveID_1 <= 0;
			if (simulation)
			{
				dataSource = new SimulationDataSource();
			}
			else
			{
				dataSource = new ArchiveDataSource();
			}

			// In simulation this is always true, so the first series exists even when ArchiveID_1
			// is -1.
			if (ArchiveID_1 > 0 || simulation)
			{
				var archiveSetConfiguration1 = new ArchiveDataSetConfiguration(ArchiveID_1, KoID_1);
				// The layer number identifies the series; onKOChanged reports live values under
				// this same layer.
				archiveSetConfiguration1.Layer = 1;
				archiveSetConfiguration1.AggregationType = Aggregation_Series1;
				if (simulation)
				{
					(dataSource as SimulationDataSource).AppendArchive(archiveSetConfiguration1);
					(dataSource as SimulationDataSource).SimulationData = SimulationData;
				}
				else
				{
					(dataSource as ArchiveDataSource).AppendArchive(archiveSetConfiguration1);
				}
			}

			// && binds tighter than ||, so this reads ArchiveID_2 > 0 || (simulation &&
			// ArchiveID_2 >= 0). For example, archive1 missing and archive2="0" gives two
			// simulated series, while archive1=5 and archive2="0" gives one archive series.
			if (ArchiveID_2 > 0 || simulation && ArchiveID_2 >= 0)
			{
				var archiveSetConfiguration2 = new ArchiveDataSetConfiguration(ArchiveID_2, KoID_2);
				archiveSetConfiguration2.Layer = 2;
				archiveSetConfiguration2.AggregationType = Aggregation_Series2;
				if (simulation)
				{
					(dataSource as SimulationDataSource).AppendArchive(archiveSetConfiguration2);
					(dataSource as SimulationDataSource).SimulationData = SimulationData;
				}
				else
				{
					(dataSource as ArchiveDataSource).AppendArchive(archiveSetConfiguration2);
				}
			}

			DataSource = dataSource;
		}

		/// <summary>
		/// The text value is ignored; only the numeric value is wrapped. Tag ids that match no
		/// configured series are dropped silently.
		/// </summary>
		private void onKOChanged(Int32 tagId, Double numValue, String textValue)
		{
			DataValue newValue = new DataValue(numValue);
			ArchiveDataSetConfiguration setConfig = null;

			newValue.ShortName = null;
			newValue.Name = null;
			if (simulation)
			{
				setConfig = (DataSource as SimulationDataSource).GetArchiveConfigurationByKoID(tagId);
			}
			else
			{
				setConfig = (DataSource as ArchiveDataSource).GetArchiveConfigurationByKoID(tagId);
			}

			if (setConfig != null)
			{
				setConfig.CurrentValue = newValue;
				if (DataSource.OnCurrentValue != null)
				{
					DataSource.OnCurrentValue(setConfig.Layer, newValue);
				}
			}
		}
	}
}

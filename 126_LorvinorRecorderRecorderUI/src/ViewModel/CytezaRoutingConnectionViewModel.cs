/*
 * Edits the MulticastAddress key of a routing connection string as text, normalizing it through
 * IPAddress and raising PropertyChanged so the owner writes the builder back.
 */
using System.Data.Common;
using System.Net;
using Lorvinor.Recorder.Engine.Sources;
using Lorvinor.Recorder.RecorderUI.Properties;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class CytezaRoutingConnectionViewModel : CytezaConnectionViewModel
{
	public CytezaRoutingConnectionViewModel(DbConnectionStringBuilder connectionString) : base(connectionString)
	{
	}

	[LocalizedDisplayName(nameof(Resources.PropName_CytezaRouting_MulticastAddress))]
	[LocalizedDescription(nameof(Resources.PropDesc_CytezaRouting_MulticastAddress))]
	public string? MulticastAddress
	{
		set
		{
			if (!Equals(value, MulticastAddress))
			{
				// A null or empty value stores null, and unparsable text throws from
				// IPAddress.Parse before the builder is touched.
				var address = !string.IsNullOrEmpty(value) ? IPAddress.Parse(value) : null;
				ConnectionStringBuilder["MulticastAddress"] = address?.ToString();
				OnPropertyChanged(nameof(MulticastAddress));
			}
		}
		get => ConnectionStringBuilder.ContainsKey("MulticastAddress") ? (string) ConnectionStringBuilder["MulticastAddress"] : null;
	}
}

/*
 * Edits the HostAddress and UseNAT keys of a tunneling connection string in the shared builder,
 * and each setter raises PropertyChanged so the owning source rewrites its connection string. The
 * host address also serves as the short display text.
 */
using System.ComponentModel;
using System.Data.Common;
using System.Net;
using Lorvinor.Recorder.Engine.Sources;
using Lorvinor.Recorder.RecorderUI.Properties;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class CytezaTunnelingConnectionViewModel : CytezaConnectionViewModel
{
	[Browsable(false)]
	public override string? ShortConnectionString => IPAddress;

	public CytezaTunnelingConnectionViewModel(DbConnectionStringBuilder connectionString) : base(connectionString)
	{
	}

	[LocalizedDisplayName(nameof(Resources.PropName_CytezaTunneling_IPAddress))]
	[LocalizedDescription(nameof(Resources.PropDesc_CytezaTunneling_IPAddress))]
	public string? IPAddress
	{
		set
		{
			if (!Equals(value, IPAddress))
			{
				// Null or empty clears the key to null, and invalid text throws from
				// IPAddress.Parse before the builder changes.
				var address = !string.IsNullOrEmpty(value) ? System.Net.IPAddress.Parse(value) : null;
				ConnectionStringBuilder["HostAddress"] = address?.ToString();
				OnPropertyChanged(nameof(IPAddress));
			}
		}
		get => ConnectionStringBuilder.ContainsKey("HostAddress") ? (string) ConnectionStringBuilder["HostAddress"] : null;
	}

	[LocalizedDisplayName(nameof(Resources.PropName_CytezaTunneling_UseNAT))]
	[LocalizedDescription(nameof(Resources.PropDesc_CytezaTunneling_UseNAT))]
	public bool UseNAT
	{
		set
		{
			if (!Equals(value, UseNAT))
			{
				ConnectionStringBuilder["UseNAT"] = value;
				OnPropertyChanged(nameof(UseNAT));
			}
		}
		// A missing key, or text that bool.TryParse rejects such as "yes", reads as false.
		get => ConnectionStringBuilder.ContainsKey("UseNAT")
			       && bool.TryParse((string) ConnectionStringBuilder["UseNAT"], out bool b)
				       ? b
				       : false;
	}
}

/*
 * Wraps a connection-string builder shared with the owning source view model. Subclasses add typed
 * properties that edit keys in that same builder.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using CommunityToolkit.Mvvm.ComponentModel;
using Lorvinor.Recorder.Engine.Sources;

namespace Lorvinor.Recorder.RecorderUI.ViewModel;

public class CytezaConnectionViewModel : ObservableObject
{
	private readonly DbConnectionStringBuilder _connectionString;

	[Browsable(false)]
	public virtual string? ShortConnectionString => _connectionString.ContainsKey("Type")
		? _connectionString["Type"].ToString() 
		: null;

	[Browsable(false)]
	internal DbConnectionStringBuilder ConnectionStringBuilder => _connectionString;

	public CytezaConnectionViewModel(DbConnectionStringBuilder connectionString)
	{
		_connectionString = connectionString;
	}

	public override string ToString() => _connectionString.ToString();
}

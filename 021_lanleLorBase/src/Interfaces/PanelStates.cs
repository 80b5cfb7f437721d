/*
 * Panel identifiers as bit flags, each a distinct power of two so they can be combined; for
 * example, Overview | Settings is 2 + 256 = 258.
 */
using System;

namespace lanleLor.Base.Interfaces
{
	[Flags]
	public enum PanelStates
	{
		FirstRun = 1,
		Overview = 2,
		Changelog = 4,
		License = 8,
		ConnectionError = 16,
		Simulation = 32,
		Welcome = 64,
		Connection = 128,
		Settings = 256,
		Updates = 512,
		Firmwares = 1024,
		ConnectionType = 2048,
		Invalid = 4096,
		Information = 8192,
		Warning = 16384,
		ConnectionManager = 32768
	}
}

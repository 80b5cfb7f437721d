/*
 * Bundles a progress value, the estimated total and remaining update times, and a stopwatch into
 * one object; the constructor stores each argument unchanged, with no checks.
 */
using System;
using System.Diagnostics;

namespace NCytezaUpdateV4Lib;

public class CProgress
{
	public double muProgress;
	public TimeSpan mcEstimatedUpdateTime;
	public TimeSpan mcEstimatedUpdateTimeRemaining;
	/// <summary>
	/// This holds the caller's Stopwatch instance itself, not a copy, so later starts or stops by
	/// either side show in both.
	/// </summary>
	public Stopwatch mcProgressWatch;

	public CProgress(double uProgress, TimeSpan cEstimatedUpdateTime, TimeSpan cEstimatedUpdateTimeRemaining, Stopwatch cProgressWatch)
	{
		muProgress = uProgress;
		mcEstimatedUpdateTime = cEstimatedUpdateTime;
		mcEstimatedUpdateTimeRemaining = cEstimatedUpdateTimeRemaining;
		mcProgressWatch = cProgressWatch;
	}
}

/*
 * An analysis plug-in of the recorder UI: it examines the events of a recording and marks what it
 * finds with tags (which the analysis panel shows and filters on). The UI loads plug-ins from its
 * folder.
 */
using System;
using System.Collections.Generic;
using Lorvinor.Recorder.Core.Events;

namespace Lorvinor.Recorder.Evaluation.Analysis
{
    public interface IAnalysisPlugin
    {
        string MenuTitle { get; }

        void Analyze(IReadOnlyList<LoggerEvent> events, IServiceProvider serviceProvider);
    }
}

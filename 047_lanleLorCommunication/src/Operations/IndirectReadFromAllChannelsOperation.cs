/*
 * Runs the indirect read once for each output channel of the device and collects all per-channel
 * results into one list, each result relabelled with its loop channel. The channel passed to
 * Execute is not used. Any exception ends the sweep and returns an empty sequence, which discards
 * the results gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Base.Logger;

namespace lanleLor.Communication.Operations
{
    public class IndirectReadFromAllChannelsOperation : IndirectOperationBase
    {
        private readonly Logger _logger = Logger.GetLogger();

        public IndirectReadFromAllChannelsOperation(IOperationRequest operationRequest, Base.DeviceInfo deviceInfo)
            : base(operationRequest, deviceInfo)
        {
        }

        public override IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRate)
        {
            try
            {
                Stopwatch st = new Stopwatch();
                st.Start();

                var results = new List<OperationResult>();

                for (byte localChannel = 0; localChannel < DeviceInfo.NumberOfOutputChannels; localChannel++)
                {
                    // A null from Read, meaning a property that is not refreshable or a missing
                    // response, skips that channel.
                    var operationResults = Read(localChannel, deviceAccess)?.ToArray();
                    Base.Interfaces.Communication.ExecutionResult executionResult = ExecutionResult.Success;
                    if (operationResults != null)
                    {
                        if (operationResults.Any())
                        {
                            // Every result of a channel receives the Result of that channel's last
                            // entry; an empty set keeps Success.
                            executionResult = operationResults.Last().Result;
                        }

                        results.AddRange(operationResults.Select(operationResult => new OperationResult(operationResult.Property, localChannel, operationResult.Value, executionResult)));
                    }
                }

                return results;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "IndirectReadFromAllChannelsOperation: {0}", ex.Message);
                return Enumerable.Empty<OperationResult>();
            }
        }
    }
}

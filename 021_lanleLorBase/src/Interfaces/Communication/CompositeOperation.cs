/*
 * Runs a list of child operations in order as one unit and reports one combined result. Execute
 * calls ExecuteOperations, which runs each child and stops at the first one reporting anything but
 * Success. It checks only the first byte-array value with the verification function and joins
 * every byte-array value in order. On success the joined bytes go to the result handler and are
 * wrapped, together with the first child result, in a single CompositeOperationResult. On failure
 * the single CompositeOperationResult carries the failure code and no value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace lanleLor.Base.Interfaces.Communication {
  public class CompositeOperation : IOperation {
    private static readonly Logger.Logger Log = Logger.Logger.GetLogger();
    private readonly List<IOperation> _operations;
    private readonly Func<byte[], bool> _readValueVerificator;
    private readonly Action<byte[]> _resultHandler;

    /// <summary>
    /// Reading DeviceInfo, DeviceInfoProperty or Value always throws NotSupportedException.
    /// </summary>
    public DeviceInfo DeviceInfo => throw new NotSupportedException("DeviceInfo is not supported for CompositeOperation.");

    public IEnumerable<IOperation> Operations => _operations;

    public DeviceInfoProperty DeviceInfoProperty => throw new NotSupportedException("DeviceInfoProperty is not supported for CompositeOperation.");

    public object Value => throw new NotSupportedException("Value is not supported for CompositeOperation.");

    public IEnumerable<IOperationResult> Execute(IDeviceAccess deviceAccess, int channel, double timerRates) {
      var results = new List<IOperationResult>();
      var repeatNumber = 1;

      var result = ExecutionResult.Unknown;
      // With repeatNumber starting at 1 the loop body runs once. A failed pass adds nothing to
      // results; its failure code is then added below as the one result.
      while (repeatNumber > 0 && result != ExecutionResult.Success) {
        result = ExecuteOperations(results, deviceAccess, channel, timerRates);
        repeatNumber--;
      }

      if (result != ExecutionResult.Success) {
        results.Add(new CompositeOperationResult(channel, result));
      }

      return results;
    }

    private ExecutionResult ExecuteOperations(List<IOperationResult> results, IDeviceAccess deviceAccess, int channel, double timerRates) {
      var verificationSuccessSet = false;
      var receivedBytes = new List<byte>();
      IOperationResult firstResult = null;
      try {
        var position = 1;
        foreach (var op in _operations) {
          var subResults = op.Execute(deviceAccess, channel, timerRates).ToArray();
          // Any non-Success sub-result ends the whole unit with that child's code, so bytes
          // gathered so far are dropped and the handler is not called.
          var failedResult = subResults.FirstOrDefault(opRes => opRes.Result != ExecutionResult.Success);
          if (failedResult != null) {
            Log.LogError($"Potential issue with CompositeOperation {op.UserFriendlyName} (part {position}/{_operations.Count}), operation will be cancelled.");
            return failedResult.Result;
          }

          foreach (var subResult in subResults) {
            if (firstResult == null) {
              firstResult = subResult;
            }

            if (subResult.Value is byte[] bytes) {
              // Only the first byte array across all children is verified: children yielding
              // {0x01,0x02} then {0x03} verify {0x01,0x02} and produce {0x01,0x02,0x03}.
              if (_readValueVerificator != null && !verificationSuccessSet) {
                if (!_readValueVerificator(bytes)) {
                  Log.LogError("Validation for " + Name + ": failed. Received bytes: " + string.Join(",", bytes.Select<byte, string>(b => "0x" + b.ToString("X2")).ToArray()));
                  return ExecutionResult.RepeatRequired;
                }

                receivedBytes.AddRange(bytes);
                verificationSuccessSet = true;
              } else {
                receivedBytes.AddRange(bytes);
              }
            }
          }

          position++;
        }

        // If no child yielded any sub-result, Success is returned without calling the handler or
        // adding a result.
        if (firstResult != null) {
          var receivedBytesArray = receivedBytes.ToArray();
          _resultHandler?.Invoke(receivedBytesArray);
          results.Add(new CompositeOperationResult(firstResult, receivedBytesArray));
        }

        return ExecutionResult.Success;
      } catch (Exception ex) {
        Log.LogError("Operation failed. Details " + ex.Message);
        return ExecutionResult.Error;
      }
    }

    public string Name { get; }

    public string UserFriendlyName { get; set; }

    /// <summary>
    /// Leaves Name and the handler null, and children are added later with AddOperation.
    /// </summary>
    public CompositeOperation(Func<byte[], bool> readVerification) {
      _operations = new List<IOperation>();
      _readValueVerificator = readVerification;
    }

    public CompositeOperation(IEnumerable<IOperation> operations, string name, Func<byte[], bool> readVerification, Action<byte[]> resultHandler) {
      _operations = new List<IOperation>(operations);
      _readValueVerificator = readVerification;
      _resultHandler = resultHandler;
      Name = name;
      UserFriendlyName = name;
    }

    public void AddOperation(IOperation operation) {
      _operations.Add(operation);
    }

    /// <summary>
    /// Equality and the hash depend only on Name, so two unnamed instances of the same type compare
    /// equal.
    /// </summary>
    protected bool Equals(CompositeOperation other) {
      return string.Equals(Name, other.Name);
    }

    public override bool Equals(object obj) {
      if (obj is null) return false;
      if (ReferenceEquals(this, obj)) return true;
      return obj.GetType() == GetType() && Equals((CompositeOperation) obj);
    }

    public override int GetHashCode() {
      return Name != null ? Name.GetHashCode() : 0;
    }
  }
}

/*
 * Holds the state of one session. This covers the two directional keys fixed at construction, a
 * message counter for each direction, the characteristics the controller subscribed to for events,
 * and timed-write deadlines keyed by pid.
 */
using ZalraNor.HAP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalraNor.Driver.Common
{
  public class HAPSessionData
  {
    public byte[] AccessoryToControllerKey
    {
      get;
    }

    public byte[] ControllerToAccessoryKey
    {
      get;
    }

    public uint ControllerToAccessoryCounter
    {
      get;
      set;
    }

    public uint AccessoryToControllerCounter
    {
      get;
      set;
    }

    public List<HAPCharacteristic> CharacteristicsEventSubscriptions
    {
      get;
      set;
    }

    public Dictionary<ulong, DateTime> TimedWriteProcedure
    {
      get;
      set;
    }

    public HAPSessionData(byte[] accessoryToControllerKey, byte[] controllerToAccessoryKey)
    {
      AccessoryToControllerKey = accessoryToControllerKey;
      ControllerToAccessoryKey = controllerToAccessoryKey;
      ControllerToAccessoryCounter = 0;
      AccessoryToControllerCounter = 0;
      CharacteristicsEventSubscriptions = new List<HAPCharacteristic>();
      TimedWriteProcedure = new Dictionary<ulong, DateTime>();
    }

    /// <summary>
    /// The current value is returned and then incremented, so the first call returns 0 and the next
    /// returns 1. Past uint.MaxValue it wraps to 0 in an unchecked context.
    /// </summary>
    public uint GetControllerToAccessoryCounter()
    {
      return ControllerToAccessoryCounter++;
    }

    public uint GetAccessoryToControllerCounter()
    {
      return AccessoryToControllerCounter++;
    }

    public void AddCharacteristicSubscription(uint aid, uint iid)
    {
      // At most one entry is kept per aid/iid pair, which lets RemoveCharacteristicSubscription
      // use SingleOrDefault; subscribing again to the same pair does nothing.
      if (!CharacteristicsEventSubscriptions.Any(x => x.Aid == aid && x.Iid == iid))
      {
        CharacteristicsEventSubscriptions.Add(new HAPCharacteristic() { Aid = aid, Iid = iid});
      }
    }

    public void RemoveCharacteristicSubscription(uint aid, uint iid)
    {
      HAPCharacteristic characteristic = CharacteristicsEventSubscriptions.SingleOrDefault(x => x.Aid == aid && x.Iid == iid);
      if (characteristic != null)
      {
        CharacteristicsEventSubscriptions.Remove(characteristic);
      }
    }

    public void AddOrUpdateTimedWrite(ulong pid, uint ttl)
    {
      PurgeTimedWriteOperation();
      // ttl is in milliseconds, so a ttl of 2500 set at time T gives a deadline of T plus 2.5
      // seconds. A pid that is already present just has its deadline moved.
      DateTime processTimeoutDate = DateTime.UtcNow.AddMilliseconds(ttl);
      if (TimedWriteProcedure.ContainsKey(pid))
      {
        TimedWriteProcedure[pid] = processTimeoutDate;
      }
      else
      {
        TimedWriteProcedure.Add(pid, processTimeoutDate);
      }
    }
    
    public bool IsTimedWriteOperationValid(ulong pid)
    {
      if (TimedWriteProcedure.TryGetValue(pid, out DateTime timeoutDate))
      {
        // The deadline must be strictly later than now. This check does not purge, so expired
        // entries stay until the next AddOrUpdateTimedWrite.
        if (timeoutDate > DateTime.UtcNow)
          return true;
      }
      return false;
    }

    private void PurgeTimedWriteOperation()
    {
      // Expired entries are collected into a list first so the dictionary is not modified while it
      // is being enumerated.
      List<KeyValuePair<ulong, DateTime>> timedOutPid = TimedWriteProcedure.Where(x => x.Value < DateTime.UtcNow).ToList();
      foreach (KeyValuePair<ulong, DateTime> timeoutPid in timedOutPid)
      {
        TimedWriteProcedure.Remove(timeoutPid.Key);
      }
    }
  }
}

/*
 * Keeps the latest value of each changed characteristic, keyed by aid and iid, so each session can
 * pull the changes it has not yet seen and has subscribed to. Both public methods lock the list
 * and first purge entries older than twice the sending delay.
 */
using ZalraNor.HAP;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalraNor.Driver.Common
{
  public class CharacteristicsChangeList
  {
    private readonly List<CharacteristicChangeData> mChangedCharacteristicsList;
    private readonly uint mPurgeTimeInMs;

    public CharacteristicsChangeList(uint sendingEventDelayInMs)
    {
      mChangedCharacteristicsList = new List<CharacteristicChangeData>();
      // For example, a delay of 500 ms keeps each change for 1000 ms after its last update.
      mPurgeTimeInMs = sendingEventDelayInMs * 2;
    }

    public void CharacteristicChanged(uint aid, uint iid, object value)
    {
      lock (mChangedCharacteristicsList)
      {
        PurgeChanges();

        CharacteristicChangeData charChangeData = mChangedCharacteristicsList.SingleOrDefault(x => x.Characteristic.Aid == aid && x.Characteristic.Iid == iid);
        if (charChangeData == null)
        {
          charChangeData = new CharacteristicChangeData(new HAPCharacteristic() { Aid = aid, Iid = iid, Value = value });
          mChangedCharacteristicsList.Add(charChangeData);
        }
        else
        {
          // Updating in place keeps one entry per aid/iid pair, which the SingleOrDefault above
          // relies on. Clearing ReceivedSessions lets every session receive the new value.
          charChangeData.Characteristic.Value = value;
          charChangeData.ChangeTime = DateTime.UtcNow;
          charChangeData.ReceivedSessions.Clear();
        }
      }
    }

    public CharacteristicsList GetChanges(HAPSessionData session)
    {
      lock (mChangedCharacteristicsList)
      {
        PurgeChanges();

        IEnumerable<CharacteristicChangeData> charChangeData = mChangedCharacteristicsList.Where(x => !x.ReceivedSessions.Contains(session));

        CharacteristicsList characteristicsList = new CharacteristicsList();
        foreach (CharacteristicChangeData charChange in charChangeData)
        {
          if (session.CharacteristicsEventSubscriptions.Any(x => x.Aid == charChange.Characteristic.Aid && x.Iid == charChange.Characteristic.Iid))
            characteristicsList.Characteristics.Add(charChange.Characteristic);
          // The change is marked as received even when the session is not subscribed, so a later
          // subscription will not be sent it.
          charChange.ReceivedSessions.Add(session);
        }

        return characteristicsList;
      }
    }

    private void PurgeChanges()
    {
      // The loop walks backwards so that RemoveAt does not shift entries that are still to be
      // checked.
      for (int i = mChangedCharacteristicsList.Count - 1; i >= 0; i--)
      {
        if ((DateTime.UtcNow - mChangedCharacteristicsList[i].ChangeTime).TotalMilliseconds > mPurgeTimeInMs)
        {
          mChangedCharacteristicsList.RemoveAt(i);
        }
      }
    }
  }
}

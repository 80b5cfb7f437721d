/*
 * Records a single change to a HAP characteristic. It keeps the UTC time the record was built and
 * a session list that starts out empty.
 */
using ZalraNor.HAP;

namespace ZalraNor.Driver.Common;

public class CharacteristicChangeData
{
    public DateTime ChangeTime { get; set; }
    public HAPCharacteristic Characteristic { get; set; }
    public List<HAPSessionData> ReceivedSessions { get; set; }
    
    public CharacteristicChangeData(HAPCharacteristic characteristics)
    {
        Characteristic = characteristics;
        ChangeTime = DateTime.UtcNow;
        ReceivedSessions = [];
    }
}

/*
 * Serves HAP controllers over TCP: the first HTTP request on a connection decides whether it runs
 * pair setup or a pair-verify session. Pair setup reads TLV requests and feeds their state bytes
 * 1, 3 and 5 to one PairSetup object, and only one setup may run at a time. A pair-verify session
 * answers plain TLV verify steps until step 3 yields the two session keys. After that, every
 * request is read as a ChaCha20-Poly1305 frame, routed by method and path to accessories,
 * characteristics, prepare or pairings, and every reply is encrypted the same way. Changes
 * reported through ListCharacteristicChange go into one list shared by all sessions, and each
 * session polls it to push them as event frames.
 */
using BOSCommon.Drivers;
using BOSCommon.Interfaces;
using BOSCommon.Log.Data;
using BOSCommon.Services.Http;
using ZalraNor.Common;
using ZalraNor.Devices.Base;
using ZalraNor.Driver.Common;
using ZalraNor.Driver.Enums;
using ZalraNor.Driver.Pairing;
using ZalraNor.HAP;
using ZalraNor.HAP.Service;
using NaCl.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace ZalraNor.Driver
{
    /// <summary>
    /// Each connection is served synchronously inside BeginReceive until its exchange ends. Send,
    /// IsConnected and AbortSource are inherited members used by every loop below.
    /// </summary>
    internal class HAPServer : BOSTcpServer
    {
        /// <summary>
        /// Supplies devices, users, the accessory tree, logging and the event delay. It is passed
        /// to the base class and to every pairing and framing helper.
        /// </summary>
        private readonly Endpoints mEndpoints;
        /// <summary>
        /// Set when a pair setup starts and cleared when it ends. While it is true, a new
        /// pair-setup request gets a Busy error instead of a second setup.
        /// </summary>
        private bool mPairingInProgress;
        /// <summary>
        /// Filled through ListCharacteristicChange and read by every verified session in
        /// HandleConnection, so it is shared state across all connections of this server.
        /// </summary>
        private readonly Common.CharacteristicsChangeList mCharacteristicsChangeList;

        /// <summary>
        /// Port defaults to 0. The change list gets the same delay that HandleConnection later uses
        /// as the interval between its event checks.
        /// </summary>
        public HAPServer(Endpoints endpoints, int port = 0) : base(endpoints, port)
        {
            mEndpoints = endpoints;
            mPairingInProgress = false;
            mCharacteristicsChangeList = new CharacteristicsChangeList(mEndpoints.GetDelayBetweenEventsInMs());
        }

        /// <summary>
        /// Reads one HTTP request and branches on its name. Pair setup goes to HandlePairSetup,
        /// pair verify goes to HandleConnection, and any other name is only logged, so the method
        /// returns without sending a reply.
        /// </summary>
        public override void BeginReceive(NetworkStream stream, TcpClient client)
        {
            mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, $"New connection to HAPServer from {client.Client.RemoteEndPoint}");

            // FromStream consumes the first request here. That request is handed on as
            // firstRequest so the handlers process it before reading anything else.
            HttpRequest request = new HttpRequest();
            request.FromStream(stream);

            mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Received " + request.Name);
            if (request.Name == Constants.HttpRequestPairSetup)
            {
                // The Busy reply is sent on this connection only; the setup already running on
                // another connection is not touched.
                if (mPairingInProgress)
                {
                    // Busy is reported with HTTP 403 and the first argument 2, and nothing else is
                    // read from this connection.
                    byte[] response = PairingHelpers.AuthenticationError(2, mEndpoints, HttpStatusCode.Forbidden403, ErrorCode.Busy);
                    Send(stream, response);
                }
                else
                {
                    try
                    {
                        // HandlePairSetup sets mPairingInProgress itself, so the flag is true only
                        // for the duration of this call.
                        HandlePairSetup(client, stream, request);
                    }
                    finally
                    {
                        // A step that ends by exception, such as a request without the state
                        // item, must not leave later attempts refused as busy.
                        mPairingInProgress = false;
                    }
                }
            }
            else if (request.Name == Constants.HttpRequestPairVerify)
            {
                // Pair verify starts the long-lived session on this same stream. All later
                // encrypted requests from this controller are handled inside this call.
                HandleConnection(client, stream, request);
            }

            mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, $"HAPServer connection closed for {client.Client.RemoteEndPoint}");
        }

        /// <summary>
        /// Only queues the new value under its aid and iid pair. Controllers see it when their
        /// session loop next polls the list, not at the time of this call.
        /// </summary>
        public void ListCharacteristicChange(uint aid, uint iid, object value)
        {
            mCharacteristicsChangeList.CharacteristicChanged(aid, iid, value);
        }

        /// <summary>
        /// Loops until PairSetup sets CloseConnection, the server aborts, or the client is found
        /// disconnected. Each pass handles one request: it decodes the TLV body, dispatches on the
        /// State byte, and sends whatever the matching PairSetup step returned.
        /// </summary>
        private void HandlePairSetup(TcpClient client, NetworkStream stream, HttpRequest firstRequest)
        {
            mPairingInProgress = true;
            // One PairSetup serves the whole attempt, so whatever M1 builds is still there when M3
            // and M5 arrive on this connection.
            PairSetup pairSetup = new PairSetup(mEndpoints);

            // Counts 100 ms idle waits. After the 11th wait (about 1.1 s) the connection is
            // checked and the counter restarts at 0, so the byte never overflows.
            byte delayCounter = 0;
            while (!AbortSource.IsCancellationRequested)
            {
                // The firstRequest test makes the first pass handle the request already read by
                // BeginReceive, even when no further bytes are waiting.
                if (stream.DataAvailable || firstRequest != null)
                {
                    HttpRequest requestM = new HttpRequest();
                    if (firstRequest != null)
                    {
                        requestM = firstRequest;
                        firstRequest = null;
                    }
                    else
                    {
                        requestM.FromStream(stream);
                    }

                    Dictionary<Enums.TlvType, List<byte>> requestContent = Common.Tlv.Decode(requestM.ReadContent().ToList());
                    // A state other than 1, 3 or 5 matches no branch, so the empty array below is
                    // what gets passed to Send.
                    byte state = requestContent[Enums.TlvType.State][0];
                    byte[] response = new byte[0];

                    if (state == 1)
                    {
                        mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Handle Pairing M1");
                        response = pairSetup.HandleM1();
                    }
                    if (state == 3)
                    {
                        mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Handle Pairing M3");
                        response = pairSetup.HandleM3(requestContent);
                    }
                    if (state == 5)
                    {
                        mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Handle Pairing M5");
                        response = pairSetup.HandleM5(requestContent);
                    }

                    Send(stream, response);

                    // PairSetup alone decides when the exchange is over, whether after a final
                    // step or after an error.
                    if (pairSetup.CloseConnection)
                    {
                        break;
                    }
                }
                else
                {
                    Task.Delay(100).Wait();
                    delayCounter++;


                    // A disconnect is noticed only at this check. While data keeps arriving, the
                    // counter is never advanced.
                    if (delayCounter > 10)
                    {
                        if (!IsConnected(client))
                        {
                            break;
                        }
                        delayCounter = 0;
                    }
                }
            }

            mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, $"HandlePairSetup loop exited for {client.Client.RemoteEndPoint}.");

            // Cleared on the normal exit path, so a setup that finished or broke off lets the next
            // attempt in.
            mPairingInProgress = false;
        }

        /// <summary>
        /// Runs in two phases. While authData is null, requests are plain HTTP carrying pair-verify
        /// TLV. After verify step 3, every read is an encrypted frame and every reply goes through
        /// EncodeHttpFrame. The same loop also pushes queued characteristic changes. Any exception
        /// ends the session, and only its message is logged.
        /// </summary>
        private void HandleConnection(TcpClient client, NetworkStream stream, HttpRequest firstRequest)
        {
            // Stays null until verify step 3. This single null test picks the plain or the
            // encrypted path and also holds back event sending until the keys exist.
            HAPSessionData authData = null;

            // Kept for the whole connection because its User, set during verify, later decides
            // whether /pairings requests are allowed.
            PairVerify pairVerify = new PairVerify(mEndpoints);
            // Idle waits are counted here. The connection is checked after the 51st wait, about
            // 5.1 s.
            ushort delayCounter = 0;
            DateTime prevEventCheck = DateTime.UtcNow;
            // The event interval in milliseconds. Since an idle loop sleeps 100 ms per pass,
            // events go out up to about 100 ms later than this interval.
            uint delayBetweenEvents = mEndpoints.GetDelayBetweenEventsInMs();

            try
            {
                while (!AbortSource.IsCancellationRequested)
                {
                    // Runs only after verify has finished. With an interval of 500, a check
                    // happens on the first pass at least 500 ms after the previous check.
                    if ((DateTime.UtcNow - prevEventCheck).TotalMilliseconds >= delayBetweenEvents && authData != null)
                    {
                        // The change list is given this session's data, and only the changes it
                        // returns for this session are sent.
                        CharacteristicsList changes = mCharacteristicsChangeList.GetChanges(authData);
                        if (changes.Characteristics.Count > 0)
                        {
                            // Null properties are left out of the JSON, so only the fields the
                            // change list filled in are sent.
                            string responseChangeJson = JsonConvert.SerializeObject(changes, Formatting.None,
                                                        new JsonSerializerSettings
                                                        {
                                                            NullValueHandling = NullValueHandling.Ignore
                                                        });

                            // The Event10 protocol version marks this as an unsolicited event
                            // rather than a response. It is encrypted with the same
                            // accessory-to-controller counter as replies, so events and responses
                            // share one nonce sequence.
                            byte[] responseChangeBytes = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(responseChangeJson).ToList(), HapContentType.HapJson, HttpStatusCode.OK200, HttpProtocolVersion.Event10, mEndpoints);
                            byte[] responseChangeBytesEncrypted = EncodeHttpFrame(responseChangeBytes, authData);

                            Send(stream, responseChangeBytesEncrypted);
                        }

                        // The timer restarts even when no change was sent, so checks stay one
                        // interval apart.
                        prevEventCheck = DateTime.UtcNow;
                    }

                    // firstRequest is non-null only on the first pass, when authData is still
                    // null, so the first request always takes the plain branch.
                    if (stream.DataAvailable || firstRequest != null)
                    {
                        if (authData != null)
                        {
                            // Reads and decrypts exactly one frame, and the request is parsed from
                            // that frame's plaintext alone.
                            byte[] dataDecoded = DecodeData(stream, authData);

                            HttpRequestHAP requestMHAP = new HttpRequestHAP();
                            requestMHAP.FromBytes(dataDecoded);

                            // Only GET accessories and GET characteristics send a reply; any other
                            // GET path leaves the controller without an answer.
                            if (requestMHAP.Type == "GET")
                            {
                                if (requestMHAP.Name == "accessories")
                                {
                                    // GetAccessoriesData returns an already encrypted frame, so it
                                    // is sent as it is, without another EncodeHttpFrame.
                                    byte[] response = GetAccessoriesData(authData);

                                    Send(stream, response);
                                }
                                else if (requestMHAP.Name == "characteristics")
                                {
                                    CharacteristicsList resultCharacteristicsList = new CharacteristicsList();

                                    // The id value lists aid.iid pairs separated by commas. For
                                    // example, "1.10,2.9" yields the pairs (1,10) and (2,9). A
                                    // request without id throws here, which ends the session
                                    // through the catch.
                                    string[] inputParams = requestMHAP.ParametersWithNames["id"].Split(',');

                                    bool includeMeta = false;
                                    bool includePerms = false;
                                    bool includeType = false;
                                    bool includeEv = false;

                                    string meta, perms, type, en;

                                    requestMHAP.ParametersWithNames.TryGetValue("meta", out meta);
                                    requestMHAP.ParametersWithNames.TryGetValue("perms", out perms);
                                    requestMHAP.ParametersWithNames.TryGetValue("type", out type);
                                    requestMHAP.ParametersWithNames.TryGetValue("ev", out en);

                                    // Each of these four flags is true only for the exact value
                                    // "1". An absent parameter or any other value, such as "true",
                                    // leaves it false.
                                    if (meta != null)
                                    {
                                        if (meta == "1")
                                            includeMeta = true;
                                    }
                                    if (perms != null)
                                    {
                                        if (perms == "1")
                                            includePerms = true;
                                    }
                                    if (type != null)
                                    {
                                        if (type == "1")
                                            includeType = true;
                                    }
                                    if (en != null)
                                    {
                                        if (en == "1")
                                            includeEv = true;
                                    }

                                    foreach (string inputPair in inputParams)
                                    {
                                        string[] pair = inputPair.Split('.');
                                        // uint.Parse throws on non-numeric text, and an entry
                                        // without a dot has no pair[1]. Either way the exception
                                        // ends the session.
                                        HAPCharacteristic resultCharacteristics = GetCharacteristic(uint.Parse(pair[0]), uint.Parse(pair[1]), includeMeta, includePerms, includeType, includeEv, authData);
                                        resultCharacteristicsList.Characteristics.Add(resultCharacteristics);
                                    }

                                    byte[] responseChatactristics;
                                    // When every Status is 0, the statuses are nulled so the
                                    // serializer drops them and the reply is 200. Otherwise all
                                    // entries and their statuses go out as 207. For example,
                                    // "1.10,5.2" with no device for aid 5 gives 5.2 the status
                                    // -70409, so both entries are sent as 207. A null Status
                                    // compares as not equal to 0 and also leads to 207.
                                    if (!resultCharacteristicsList.Characteristics.Any(x => x.Status != 0))
                                    {
                                        foreach (HAPCharacteristic characteristic in resultCharacteristicsList.Characteristics)
                                        {
                                            characteristic.Status = null;
                                        }

                                        string jsonContentMultiStatus = JsonConvert.SerializeObject(resultCharacteristicsList, Formatting.None,
                                                               new JsonSerializerSettings
                                                               {
                                                                   NullValueHandling = NullValueHandling.Ignore
                                                               });

                                        responseChatactristics = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(jsonContentMultiStatus).ToList(), HapContentType.HapJson, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
                                    }
                                    else
                                    {
                                        string jsonContent = JsonConvert.SerializeObject(resultCharacteristicsList, Formatting.None,
                                                                new JsonSerializerSettings
                                                                {
                                                                    NullValueHandling = NullValueHandling.Ignore
                                                                });

                                        responseChatactristics = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(jsonContent).ToList(), HapContentType.HapJson, HttpStatusCode.MultiStatus207, HttpProtocolVersion.Http11, mEndpoints);
                                    }

                                    byte[] responseChatactristicsEncrypted = EncodeHttpFrame(responseChatactristics, authData);

                                    Send(stream, responseChatactristicsEncrypted);
                                }
                            }
                            else if (requestMHAP.Type == "PUT")
                            {
                                if (requestMHAP.Name == "characteristics")
                                {
                                    // The body is parsed as a characteristic list. Each entry may
                                    // carry a value to write, an r flag to read the value back,
                                    // and an event on/off flag.
                                    CharacteristicsList requested = JsonConvert.DeserializeObject<CharacteristicsList>(Encoding.UTF8.GetString(requestMHAP.Data2));
                                    CharacteristicsList result = new CharacteristicsList();

                                    List<HAPCharacteristic> characteristics = new List<HAPCharacteristic>();
                                    // Writes are allowed unless the body carries a pid. In that
                                    // case, the session must hold a valid timed write for that
                                    // pid, and otherwise every entry is answered with InvalidValue
                                    // and nothing is written.
                                    bool validWrite = true;

                                    if (requested != null)
                                    {
                                        if (requested.PID != null)
                                        {
                                            validWrite = authData.IsTimedWriteOperationValid(requested.PID.Value);
                                        }

                                        foreach (HAPCharacteristic characteristicW in requested.Characteristics)
                                        {
                                            HAPStatusCodes? responseStatusCode = null;
                                            object responseValue = null;

                                            if (validWrite)
                                            {
                                                // A missing device leaves accessory null. The ?.
                                                // calls then leave responseStatusCode null, and the
                                                // fallback below picks the status.
                                                HAPDevice accessory = mEndpoints.GetDeviceByAid(characteristicW.Aid.Value);

                                                if (characteristicW.Value != null)
                                                {
                                                    responseStatusCode = accessory?.UpdateValueByIid(characteristicW.Iid, characteristicW.Value);

                                                    // The value is read back only when r is explicitly
                                                    // true, and only after the write was attempted.
                                                    if (characteristicW.R != null)
                                                    {
                                                        if (characteristicW.R.Value == true)
                                                        {
                                                            responseValue = accessory?.GetValueByIid(characteristicW.Iid);
                                                        }
                                                    }
                                                }

                                                // Event subscriptions are kept per session in
                                                // authData, so one controller's subscriptions do not
                                                // affect another's.
                                                if (characteristicW.EventNotifications != null)
                                                {
                                                    if (characteristicW.EventNotifications.Value == true)
                                                    {
                                                        authData.AddCharacteristicSubscription(characteristicW.Aid.Value, characteristicW.Iid);
                                                    }
                                                    else
                                                    {
                                                        authData.RemoveCharacteristicSubscription(characteristicW.Aid.Value, characteristicW.Iid);
                                                    }

                                                    // When an entry carries both a value and an event
                                                    // flag, the status is Success, whatever the write
                                                    // returned.
                                                    responseStatusCode = HAPStatusCodes.Success;
                                                }
                                            }
                                            else
                                            {
                                                responseStatusCode = HAPStatusCodes.InvalidValue;
                                            }

                                            HAPCharacteristicInt tempChar = new HAPCharacteristicInt()
                                            { Aid = characteristicW.Aid, Iid = characteristicW.Iid };

                                            if (responseValue != null)
                                            {
                                                characteristicW.Value = responseValue;
                                            }

                                            // Status choice: use the status produced above if
                                            // there is one. With no status, aid 1 counts as 0 and
                                            // any other aid gets -70409. For example, a write to
                                            // aid 7 with no device and no event flag ends with
                                            // -70409.
                                            if (responseStatusCode != null)
                                            {
                                                tempChar.Status = (int?)responseStatusCode;
                                            }
                                            else if (characteristicW.Aid == 1)
                                            {
                                                tempChar.Status = 0;
                                            }
                                            else
                                            {
                                                tempChar.Status = -70409;
                                            }

                                            characteristics.Add(tempChar);
                                        }
                                    }

                                    byte[] responsePUT;

                                    // When all statuses are 0, or when the body parsed to null and
                                    // the list is empty, the reply is 204 with no body. One
                                    // nonzero entry makes it 207, listing every entry.
                                    if (!characteristics.Any(x => x.Status != 0))
                                    {
                                        responsePUT = HapHttpFrame.CreateFrame(new List<byte>(), HapContentType.HapJson, HttpStatusCode.NoContent204, HttpProtocolVersion.Http11, mEndpoints);
                                    }
                                    else
                                    {
                                        result.Characteristics = characteristics;
                                        string jsonContent = JsonConvert.SerializeObject(result, Formatting.None,
                                                                new JsonSerializerSettings
                                                                {
                                                                    NullValueHandling = NullValueHandling.Ignore
                                                                });

                                        responsePUT = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(jsonContent).ToList(), HapContentType.HapJson, HttpStatusCode.MultiStatus207, HttpProtocolVersion.Http11, mEndpoints);
                                    }

                                    byte[] responsePUTEncrypted = EncodeHttpFrame(responsePUT, authData);

                                    Send(stream, responsePUTEncrypted);
                                }
                                else if (requestMHAP.Name == "prepare" && requestMHAP.Data2 != null)
                                {
                                    // Stores the pid with its ttl in this session, so a later PUT
                                    // carrying the same pid passes IsTimedWriteOperationValid.
                                    // When the body parses to null, no reply is sent.
                                    PrepareRequest request = JsonConvert.DeserializeObject<PrepareRequest>(Encoding.UTF8.GetString(requestMHAP.Data2));
                                    if (request != null)
                                    {
                                        authData.AddOrUpdateTimedWrite(request.PID, request.TTL);

                                        // The reply body is the fixed JSON object {"status":0}.
                                        string jsonContent = JsonConvert.SerializeObject(new JObject
                                        {
                                            ["status"] = 0
                                        });

                                        byte[] responsePrepare = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(jsonContent).ToList(), HapContentType.HapJson, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
                                        byte[] responsePrepareEncrypted = EncodeHttpFrame(responsePrepare, authData);

                                        Send(stream, responsePrepareEncrypted);
                                    }
                                }
                            }
                            else if (requestMHAP.Type == "POST")
                            {
                                byte[] responsePOST = null;
                                // Only the pairings path is handled. Any other POST leaves
                                // responsePOST null, so nothing is sent.
                                if (requestMHAP.Name == "pairings")
                                {
                                    // Rights come from the user identified during pair verify on
                                    // this connection. A non-admin controller gets an
                                    // Authentication error, and no pairing is read or changed.
                                    if (pairVerify.User.Admin)
                                    {
                                        if (requestMHAP.Data2 != null)
                                        {
                                            Dictionary<TlvType, List<byte>> requestContent = Tlv.Decode(requestMHAP.Data2.ToList());
                                            // Methods 3, 4 and 5 are handled below. Any other
                                            // method byte sends no reply.
                                            byte method = requestContent[Enums.TlvType.Method][0];

                                            mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, Enum.GetName(typeof(TlvMethods), method));

                                            if (method == 3) //AddPairing
                                            {
                                                // Bytes become uppercase hex without dashes. For
                                                // example, {0xAB, 0x01} becomes "AB01", which is the
                                                // form in which the public key is compared to the
                                                // stored DeviceLTPK.
                                                string identifier = BitConverter.ToString(requestContent[TlvType.Identifier].ToArray()).Replace("-", string.Empty);
                                                string publicKey = BitConverter.ToString(requestContent[TlvType.PublicKey].ToArray()).Replace("-", string.Empty);
                                                byte permissions = requestContent[TlvType.Permissions][0];

                                                User user = mEndpoints.GetUserByPairingId(identifier);
                                                // A known identifier with a different key is refused
                                                // with Unknown. A known identifier with the same key
                                                // only gets its permissions updated. An unknown
                                                // identifier is added with the given permissions.
                                                if (user != null && publicKey != user.DeviceLTPK)
                                                {
                                                    responsePOST = PairingHelpers.AuthenticationError(2, mEndpoints, HttpStatusCode.OK200, ErrorCode.Unknown);
                                                }
                                                else
                                                {
                                                    if (user != null)
                                                    {
                                                        mEndpoints.UpdateUser(identifier, null, null, permissions);
                                                    }
                                                    else
                                                    {
                                                        mEndpoints.AddUser(identifier, publicKey, false, permissions);
                                                    }

                                                    List<byte> responseTlv = new List<byte>();
                                                    // A success reply is just a TLV with State 2.
                                                    responseTlv.AddRange(Tlv.Encode(TlvType.State, new List<byte> { 0x02 }));

                                                    responsePOST = HapHttpFrame.CreateFrame(responseTlv, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
                                                }

                                            }
                                            else if (method == 4) //RemovePairing
                                            {
                                                string identifier = BitConverter.ToString(requestContent[TlvType.Identifier].ToArray()).Replace("-", string.Empty);
                                                User user = mEndpoints.GetUserByPairingId(identifier);

                                                // An identifier with no stored user leaves user
                                                // null, and the exception ends the session. A
                                                // controller removing its own pairing clears every
                                                // user, reports the Users change and marks the
                                                // accessory unpaired. Removing anyone else deletes
                                                // only that user.
                                                if (user.DevicePairingID == pairVerify.User.DevicePairingID) //if removing itself
                                                {
                                                    mEndpoints.Users.Clear();
                                                    mEndpoints.PropertyChanged("Users", mEndpoints.Users);
                                                    mEndpoints.SetPaired(false);
                                                }
                                                else
                                                {
                                                    mEndpoints.RemoveUser(user.DevicePairingID);
                                                }

                                                List<byte> responseTlv = new List<byte>();
                                                responseTlv.AddRange(Tlv.Encode(TlvType.State, new List<byte> { 0x02 }));

                                                responsePOST = HapHttpFrame.CreateFrame(responseTlv, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
                                            }
                                            else if (method == 5) //ListPairings
                                            {
                                                List<byte> responseTlv = new List<byte>();
                                                responseTlv.AddRange(Tlv.Encode(TlvType.State, new List<byte> { 0x02 }));
                                                foreach (User item in mEndpoints.Users)
                                                {
                                                    // The State TLV alone is 3 bytes, so the first user
                                                    // gets no separator and every later user is preceded
                                                    // by one.
                                                    if (responseTlv.Count > 3)
                                                    {
                                                        responseTlv.AddRange(Tlv.Encode(TlvType.Separator, new List<byte>()));
                                                    }
                                                    // Each user is written as identifier, public key and
                                                    // permissions, in that order.
                                                    responseTlv.AddRange(Tlv.Encode(TlvType.Identifier, item.DevicePairingID.ToByteArray().ToList()));
                                                    responseTlv.AddRange(Tlv.Encode(TlvType.PublicKey, item.DeviceLTPK.ToByteArray().ToList()));
                                                    responseTlv.AddRange(Tlv.Encode(TlvType.Permissions, new List<byte> { item.Permissions }));
                                                }
                                                responsePOST = HapHttpFrame.CreateFrame(responseTlv, HapContentType.PairingTlv8, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The state argument is 2 here as well, and the
                                        // Authentication error is sent with HTTP 200, not 403.
                                        responsePOST = PairingHelpers.AuthenticationError(2, mEndpoints, HttpStatusCode.OK200, ErrorCode.Authentication);
                                    }
                                }

                                // Pairing replies are encrypted like every other reply once the
                                // session is verified.
                                if (responsePOST != null)
                                {
                                    byte[] responsePOSTEncrypted = EncodeHttpFrame(responsePOST, authData);
                                    Send(stream, responsePOSTEncrypted);
                                    mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Sent response to /pairings POST.");
                                }
                            }
                        }
                        else
                        {
                            // On the first pass this is the request BeginReceive already read.
                            // Later verify steps are read from the stream.
                            HttpRequest request = new HttpRequest();
                            if (firstRequest != null)
                            {
                                request = firstRequest;
                                firstRequest = null;
                            }
                            else
                            {
                                request.FromStream(stream);
                            }

                            Dictionary<Enums.TlvType, List<byte>> requestContent = Common.Tlv.Decode(request.ReadContent().ToList());
                            // A body without a State item throws. The catch below then ends the
                            // session.
                            byte state = requestContent[Enums.TlvType.State][0];

                            byte[] response = new byte[0];

                            // State 1 and 3 go to the same PairVerify object. Any other state
                            // sends an empty response.
                            if (state == 1)
                            {
                                mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Handle Pair Verify M1");
                                response = pairVerify.HandleM1(requestContent);
                            }
                            if (state == 3)
                            {
                                mEndpoints.WriteDebug(DebugLogSourceType.HomeKit, "Handle Pair Verify M3");
                                response = pairVerify.HandleM3(requestContent);

                                // The keys are taken right after step 3, even before knowing
                                // whether it failed. If it did, IsError ends the loop before any
                                // encrypted read takes place.
                                authData = new HAPSessionData(pairVerify.AccessoryToControllerKey, pairVerify.ControllerToAccessoryKey);
                            }

                            // The step 3 answer itself still goes out unencrypted. Only the frames
                            // after it use authData.
                            Send(stream, response);

                            // A failed verify step closes the session at once, so an unverified
                            // controller never reaches the encrypted branch.
                            if (pairVerify.IsError)
                            {
                                break;
                            }

                        }
                    }
                    else
                    {
                        Task.Delay(100).Wait();
                        delayCounter++;


                        // Same disconnect check as in pair setup, but after 51 waits instead of
                        // 11.
                        if (delayCounter > 50)
                        {
                            if (!IsConnected(client))
                            {
                                break;
                            }
                            delayCounter = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, whether bad input, a missing key or a failed read, ends up here.
                // The session ends, and BeginReceive then logs the close.
                mEndpoints.WriteDebug(DebugLogSourceType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Builds the answer for one aid and iid pair. Aid 1 is answered by mEndpoints directly and
        /// never gets an event flag. An unknown device gives an entry with status -70409. For other
        /// aids, the event flag is set only when requested and the session holds a matching
        /// subscription.
        /// </summary>
        private HAPCharacteristic GetCharacteristic(uint aid, uint iid, bool includeMeta, bool includePerms, bool includeType, bool includeEv, HAPSessionData session)
        {
            if (aid == 1)
            {
                return mEndpoints.GetCharacteristics(aid, iid, includeMeta, includePerms, includeType);
            }

            HAPDevice device = mEndpoints.GetDeviceByAid(aid);

            // The stub entry keeps the request's aid and iid, so the 207 reply can name what
            // failed.
            if (device == null)
            {
                return new HAPCharacteristic()
                {
                    Aid = aid,
                    Iid = iid,
                    Status = -70409
                };
            }

            HAPCharacteristic characteristic = device.GetCharacteristics(aid, iid, includeMeta, includePerms, includeType);

            if (includeEv)
            {
                // SingleOrDefault throws if the session holds the same aid and iid pair twice.
                if (session.CharacteristicsEventSubscriptions.SingleOrDefault(x => x.Aid == aid && x.Iid == iid) != null)
                {
                    characteristic.EventNotifications = true;
                }
            }

            return characteristic;
        }

        /// <summary>
        /// Fetches the full accessory tree and marks each characteristic this session subscribed
        /// to. It then serializes the tree, frames it as 200 and returns the encrypted bytes, ready
        /// to send.
        /// </summary>
        private byte[] GetAccessoriesData(HAPSessionData authData)
        {
            Accessories responseAccessories = mEndpoints.GetAccessories();

            // A subscription whose aid or iid is not in the tree is skipped without error.
            foreach (HAPCharacteristic subscription in authData.CharacteristicsEventSubscriptions)
            {
                Accessory accessory = responseAccessories.AccessoriesList.SingleOrDefault(x => x.Aid == subscription.Aid);
                if (accessory != null)
                {
                    foreach (HAPService service in accessory.Services)
                    {
                        // SingleOrDefault throws if a single service lists the same iid twice.
                        HAPCharacteristic characteristic = service.Characteristics.SingleOrDefault(x => x.Iid == subscription.Iid);
                        if (characteristic != null)
                        {
                            characteristic.EventNotifications = true;

                            // Only the first service that holds the iid gets marked; later
                            // services with the same iid are not checked.
                            break; //stop second loop
                        }
                    }
                }
            }

            string responseAccessoriesJson = JsonConvert.SerializeObject(responseAccessories, Formatting.None,
                                             new JsonSerializerSettings
                                             {
                                                 NullValueHandling = NullValueHandling.Ignore
                                             });
            //replace value null with real null in json
            responseAccessoriesJson = responseAccessoriesJson.Replace("\"null\"", "null");

            byte[] accessoriesResponse = HapHttpFrame.CreateFrame(Encoding.UTF8.GetBytes(responseAccessoriesJson).ToList(), HapContentType.HapJson, HttpStatusCode.OK200, HttpProtocolVersion.Http11, mEndpoints);
            return EncodeHttpFrame(accessoriesResponse, authData);
        }

        /// <summary>
        /// Splits the plaintext into chunks of 1024 bytes and encrypts each one as its own frame,
        /// using one counter value per chunk. For example, 2500 bytes become chunks of 1024, 1024
        /// and 452 bytes, giving 2500 + 3 × 18 = 2554 bytes in total. An empty input yields an
        /// empty array.
        /// </summary>
        private byte[] EncodeHttpFrame(byte[] frameData, HAPSessionData authData)
        {
            List<byte> tmpFrame = new List<byte>();

            for (int i = 0; i < frameData.Length; i += 1024)
            {
                byte[] buffer = EncodeBytes(frameData.Skip(i).Take(1024).ToArray(), authData);
                tmpFrame.AddRange(buffer);
            }
            return tmpFrame.ToArray();
        }

        /// <summary>
        /// Output layout: 2-byte little-endian length, then the ciphertext, then the 16-byte tag.
        /// The length bytes are also the associated data, so they are authenticated without being
        /// encrypted.
        /// </summary>
        private byte[] EncodeBytes(byte[] data, HAPSessionData authData)
        {
            //counter to nonce
            byte[] nounce = CounterToNounce(authData.GetAccessoryToControllerCounter());

            //encrypt
            ChaCha20Poly1305 encryptor = new ChaCha20Poly1305(authData.AccessoryToControllerKey);
            // Chunks are at most 1024 bytes, so the length always fits in a short. For example,
            // 1024 gives {0x00, 0x04}.
            byte[] aad = Short2Le((short)data.Length);
            byte[] encrypted = new byte[data.Length];
            byte[] mac = new byte[16];
            // The ciphertext is the same length as the plaintext, and the tag is written
            // separately into mac.
            encryptor.Encrypt(nounce, data, encrypted, mac, aad);

            List<byte> frame = encrypted.ToList();
            frame.InsertRange(0, aad);
            frame.AddRange(mac);
            return frame.ToArray();
        }

        /// <summary>
        /// Mirror of EncodeBytes for the other direction. It uses the controller-to-accessory key
        /// and counter, and returns the plaintext of a single frame.
        /// </summary>
        private byte[] DecodeData(Stream stream, HAPSessionData authData)
        {
            byte[] buffer = new byte[10000];
            // Reads exactly one frame, over as many reads as it takes: the two-byte length, then
            // that many bytes of ciphertext and the 16-byte tag. A frame sent right behind it
            // stays in the stream for the next call.
            int read = 0;
            // Starts with only the 2 length bytes as the target, then widens it once they are in.
            int frameLength = 2;
            while (read < frameLength)
            {
                int count = stream.Read(buffer, read, frameLength - read);
                if (count == 0)
                {
                    throw new EndOfStreamException("The controller closed the connection inside a frame.");
                }
                read += count;
                if (read == 2)
                {
                    // For example, length bytes 0x2C, 0x01 mean 300, so the whole frame is 2 + 300
                    // + 16 = 318 bytes.
                    frameLength = 2 + (buffer[0] | (buffer[1] << 8)) + 16;
                }
            }
            // Only the bytes actually read are copied, so the slices below see exactly one frame.
            byte[] dataW = new byte[read];
            for (int i = 0; i < read; i++)
            {
                dataW[i] = buffer[i];
            }

            // One counter value is taken per frame, so frames must be decoded in the order the
            // controller sent them.
            byte[] nounce = CounterToNounce(authData.GetControllerToAccessoryCounter());

            // Splits the frame into ciphertext, the final 16-byte tag and the two leading length
            // bytes, which served as associated data when the frame was encrypted.
            byte[] encryptedData = dataW.Skip(2).Take(dataW.Length - 2 - 16).ToArray();
            byte[] mac = dataW.Skip(dataW.Length - 16).ToArray();
            byte[] aad = dataW.Take(2).ToArray();

            ChaCha20Poly1305 decryptor2 = new ChaCha20Poly1305(authData.ControllerToAccessoryKey);
            byte[] data = new byte[encryptedData.Length];
            // The plaintext is the same length as the ciphertext.
            decryptor2.Decrypt(nounce, encryptedData, mac, data, aad);

            return data;
        }

        /// <summary>
        /// Builds the 12-byte nonce: four zero bytes, then the counter as 8 little-endian bytes.
        /// For example, counter 1 gives 00 00 00 00 01 00 00 00 00 00 00 00.
        /// </summary>
        private byte[] CounterToNounce(long counter)
        {
            return new byte[] {
                0x00, 0x00, 0x00, 0x00,
                (byte)(counter),
                (byte)((counter >> 8) & 0xFF),
                (byte)((counter >> 16) & 0xFF),
                (byte)((counter >> 24) & 0xFF),
                (byte)((counter >> 32) & 0xFF),
                (byte)((counter >> 40) & 0xFF),
                (byte)((counter >> 48) & 0xFF),
                (byte)((counter >> 56) & 0xFF),
            };
        }

        /// <summary>
        /// Little-endian, low byte first. For example, 300 gives {0x2C, 0x01}.
        /// </summary>
        private byte[] Short2Le(short data)
        {
            return new byte[] { (byte)(data), (byte)((data >> 8) & 0xff) };
        }
    }
}

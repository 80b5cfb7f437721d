/*
 * Answers smart home intents for the Device subobjects under the host and pushes their state
 * changes out to every linked user. ProcessRequest handles SYNC, QUERY, EXECUTE and DISCONNECT
 * intents, and a SYNC also restarts a 15-second one-shot timer that queues every device's state
 * when it fires. Queued states are merged per device ID in a shared pending list under one lock. A
 * 3-second one-shot timer, restarted on each enqueue, sends the whole list as one batch, which is
 * posted once per agent user ID the users host returns. Both timers and the list are created in
 * OnInit, so ProcessRequest and EnqeueReportState depend on it having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Text;
using System.Timers;
using BOSCommon.Helpers;
using BOSCommon.Node.Attributes;
using BOSCommon.Node.Common;
using BOSCommon.Node.Object;
using SollaRex.Common;
using SollaRex.Common.Data;
using SollaRex.Common.Enums;
using SollaRex.Common.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SollaRex
{
    [Serializable]
    [NodeInfo(DisplayName = "Devices", 
              Icon = "GoogleSmartHome.svg", 
              Info = "Google smart home devices node.",
              Parents = "SollaRex.GoogleSmartHome, SollaRex")]
    public class Devices : NodeBase
    {
        /// <summary>
        /// Guards mPendingStates and the restarts of the delay timer, because enqueue callers and
        /// the timer's Elapsed handler can run on different threads.
        /// </summary>
        private readonly object mLock = new object();

        /// <summary>
        /// Holds at most one entry per DeviceId, because a later enqueue for the same ID replaces
        /// that entry's State instead of adding a new one.
        /// </summary>
        private List<DeviceInfo> mPendingStates;

        private Timer mReportStateDelay;

        private Timer mSyncReportStateTimer;

        public Devices() { }

        public Devices(SerializationInfo info,
                       StreamingContext ctxt) : base(info, ctxt)
        { }

        protected override void OnInit()
        {
            base.OnInit();

            // With AutoReset false the timer fires once per Start, so the Stop/Start pair in
            // EnqeueReportState pushes the deadline back; five changes 1 s apart give one report 3
            // s after the last.
            mReportStateDelay = new Timer(3000)
            {
                AutoReset = false,
            };
            mReportStateDelay.Elapsed += OnReportStateDelayElapsed;
            mSyncReportStateTimer = new Timer(15000d)
            {
                AutoReset = false,
            };
            mSyncReportStateTimer.Elapsed += SyncReportStateTimer_Elapsed;

            lock (mLock)
            {
                mPendingStates = new List<DeviceInfo>();
            }
        }

        protected override void OnStop()
        {
            base.OnStop();

            // The null checks let OnStop run more than once, or before OnInit, without throwing.
            if (mReportStateDelay != null)
            {
                mReportStateDelay.Elapsed -= OnReportStateDelayElapsed;
                mReportStateDelay.Stop();
                mReportStateDelay.Dispose();
                mReportStateDelay = null;
            }
            if (mSyncReportStateTimer != null)
            {
                mSyncReportStateTimer.Elapsed -= SyncReportStateTimer_Elapsed;
                mSyncReportStateTimer.Stop();
                mSyncReportStateTimer.Dispose();
                mSyncReportStateTimer = null;
            }
        }

        /// <summary>
        /// Returns the response for the first input whose intent matches one of the four cases, and
        /// ignores any later inputs. Unknown intents are skipped, so null comes back when nothing
        /// matched; DISCONNECT returns an empty JObject.
        /// </summary>
        public object ProcessRequest(Request request)
        {
            foreach (RequestInput subrequest in request.Inputs)
            {
                switch (subrequest.Intent)
                {
                    case "action.devices.SYNC":
                        Host.UsersHost.CallFunction("GoogleHomeAPISetConnectedStatus", request.Email, true);
                        // Restarting the countdown means repeated SYNCs move the follow-up state
                        // push to 15 s after the last one.
                        mSyncReportStateTimer.Stop();
                        mSyncReportStateTimer.Start();
                        ResponseSyncPayload syncResponse = Sync(request.Email);
                        return new Response(request.RequestId, JObjectConvert.GetJObject(syncResponse));
                    case "action.devices.QUERY":
                        ResponseQueryPayload queryResponse = Query(subrequest);
                        return new Response(request.RequestId, JObjectConvert.GetJObject(queryResponse));
                    case "action.devices.EXECUTE":
                        ResponseExecutePayload execResponse = Execute(subrequest);
                        return new Response(request.RequestId, JObjectConvert.GetJObject(execResponse));
                    case "action.devices.DISCONNECT":
                        Host.UsersHost.CallFunction("GoogleHomeAPISetConnectedStatus", request.Email, false);
                        return new JObject();
                }
            }
            return null;
        }

        /// <summary>
        /// Inputs with an empty State are dropped. For example, enqueuing device A with s1 and then
        /// with s2 inside 3 s leaves one A entry holding s2, and the report goes out 3 s after the
        /// second call.
        /// </summary>
        public void EnqeueReportState(DeviceInfo deviceInfo)
        {
            if (deviceInfo.State.Count <= 0)
            {
                return;
            }
            lock (mLock)
            {
                DeviceInfo existingDeviceInfo = mPendingStates.FirstOrDefault(x => x.DeviceId == deviceInfo.DeviceId);
                if (existingDeviceInfo != null)
                {
                    existingDeviceInfo.State = deviceInfo.State;
                }
                else
                {
                    mPendingStates.Add(deviceInfo);
                }

                mReportStateDelay.Stop();
                mReportStateDelay.Start();
            }
        }

        /// <summary>
        /// Goes around the pending list and the delay, reporting this one device at once.
        /// </summary>
        public void SendNotification(DeviceInfo deviceInfo)
        {
            ReportStateAndNotification(new List<DeviceInfo>()
            {
                deviceInfo
            });
        }

        private void OnReportStateDelayElapsed(object sender,
                                               ElapsedEventArgs e)
        {
            lock (mLock)
            {
                if (mPendingStates?.Count > 0)
                {
                    // ReportStateAndNotification is async void, and it copies each entry into its
                    // own maps before its first await. Clearing the list right after the call
                    // therefore leaves the outgoing report intact.
                    ReportStateAndNotification(mPendingStates);
                    mPendingStates.Clear();
                }
            }
        }

        /// <summary>
        /// The maps are keyed by DeviceId through Dictionary.Add, which throws on a repeat. Both
        /// callers pass unique IDs: one device here, or the pending list kept unique by the enqueue
        /// merge.
        /// </summary>
        private async void ReportStateAndNotification(List<DeviceInfo> devices)
        {
            Dictionary<string, object> mapStates = new Dictionary<string, object>();
            Dictionary<string, object> mapNotifications = new Dictionary<string, object>();
            foreach (DeviceInfo deviceInfo in devices)
            {
                if (deviceInfo.State != null)
                {
                    mapStates.Add(deviceInfo.DeviceId, deviceInfo.State);
                }
                if (deviceInfo.Notification != null)
                {
                    mapNotifications.Add(deviceInfo.DeviceId, deviceInfo.Notification);
                }
            }

            ReportState report = new ReportState()
            {
                RequestId = Guid.NewGuid().ToString(),
                EventId = Guid.NewGuid().ToString(),
            };
            // A section is filled only when at least one device supplied it; otherwise it keeps
            // whatever ReportState sets by default.
            if (mapStates.Count > 0)
            {
                report.Payload.Devices.States = mapStates;
            }
            if (mapNotifications.Count > 0)
            {
                report.Payload.Devices.Notifications = mapNotifications;
            }

            // The recipients are looked up through the users host by this node's host path.
            List<string> agentIds = (List<string>)Host.UsersHost.CallFunction("GetUserEmailsByGoogleHomeDevicesPath", Host.Path);

            // An exception while posting ends the loop for the remaining agents and is discarded.
            try
            {
                HttpClient client = new HttpClient
                {
                    BaseAddress = new Uri(BOSCommon.Helpers.BOSUrls.WebsiteUrl),
                };
                foreach (string agentId in agentIds)
                {
                    // One report object is reused, and AgentUserId is overwritten before each
                    // serialization, so each post carries only its own recipient's ID.
                    report.AgentUserId = agentId;
                    StringContent content = new StringContent(JsonConvert.SerializeObject(JObjectConvert.GetJObject(report)), Encoding.UTF8,
                                                              "application/json");
                    HttpResponseMessage response = await client.PostAsync("api/GoogleSmartHome/ReportState", content);
                    string resp = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    // A reply body that contains the text "false" anywhere marks that agent as
                    // disconnected.
                    if (resp.Contains("false"))
                    {
                        Host.UsersHost.CallFunction("GoogleHomeAPISetConnectedStatus", agentId, false);
                    }
                }
            }
            catch
            {
            }
        }

        private ResponseSyncPayload Sync(string userEmail)
        {
            IEnumerable<Device> devices = Host.GetSubobjects<Device>();

            // The agent ID is lowercased, and devices whose GetAttributes returns null are left
            // out of the sync list.
            return new ResponseSyncPayload(userEmail.ToLower(), devices.Select(device => device.GetAttributes(Host.Name)).Where(x => x != null).ToList());
        }

        private ResponseQueryPayload Query(RequestInput request)
        {
            RequestPayloadDevices requestPayload = request.Payload.ToObject<RequestPayloadDevices>();
            ResponseQueryPayload queryResponse = new ResponseQueryPayload();

            // Distinct makes each device get queried once even if the request repeats its ID. IDs
            // with no matching device are left out of the response.
            List<string> ids = requestPayload.Devices.Select(x => x.Id).Distinct().ToList();

            foreach (string id in ids)
            {
                Device device = GetDevice(id);

                if (device != null)
                {
                    DeviceInfo deviceInfo = device.GetStates(false);
                    queryResponse.AddDeviceState(deviceInfo.DeviceId, deviceInfo.State);
                }
            }

            return queryResponse;
        }

        private ResponseExecutePayload Execute(RequestInput request)
        {
            ResponseExecutePayload response = new ResponseExecutePayload();
            RequestPayloadCommands requestPayload = request.Payload.ToObject<RequestPayloadCommands>();

            // Iterate over each command
            foreach (RequestCommand requestCommand in requestPayload.Commands)
            {
                // Iterate over each device of the command
                foreach (GoogleDevice googleDevice in requestCommand.Devices)
                {
                    // Get device
                    Device device = GetDevice(googleDevice.Id);
                    // Each targeted device yields one result, which is merged into the response by
                    // device ID.
                    ResponseExecuteCommand executeResponse;

                    // Check whether device exists
                    if (device != null)
                    {
                        executeResponse = device.Execute(requestCommand.Execution);
                    }
                    else
                    {
                        // Unknown IDs still get an ERROR entry carrying the ID, which also gives
                        // GroupExecuteResults the Ids[0] it reads.
                        executeResponse = new ResponseExecuteCommand();
                        executeResponse.Ids.Add(googleDevice.Id);
                        executeResponse.Status = ExecuteStateEnum.ERROR.ToString();
                    }

                    GroupExecuteResults(response, executeResponse);
                }
            }

            return response;
        }

        /// <summary>
        /// Matches on the first ID of the new result and appends it if no existing entry holds that
        /// ID. Otherwise it overwrites that entry's States and Status. If two commands both target
        /// device X, the response keeps one entry for X with the second command's outcome.
        /// </summary>
        private void GroupExecuteResults(ResponseExecutePayload response,
                                         ResponseExecuteCommand executeResponse)
        {
            // Get results for this device
            ResponseExecuteCommand results = response.Commands.SingleOrDefault(x => x.Ids.Contains(executeResponse.Ids[0]));

            if (results == null)
            {
                response.Commands.Add(executeResponse);
            }
            else
            {
                results.States = executeResponse.States;
                results.Status = executeResponse.Status;
            }
        }

        private Device GetDevice(string id)
        {
            // Devices are matched on their host's ID; with no match the result is null.
            return Host.GetSubobjects<Device>().SingleOrDefault(x => x.Host.ID == id);
        }

        private void SendStateReportWithDelay()
        {

            // ToList gathers every device's state before any enqueue. Each enqueue restarts the 3
            // s delay, so the full set goes out as one batch about 3 s after the last one, roughly
            // 18 s after the SYNC that started the timer.
            foreach (DeviceInfo deviceInfo in Host.GetSubobjects<Device>().Select(x => x.GetStates(true)).ToList())
            {
                EnqeueReportState(deviceInfo);
            }
        }

        private void SyncReportStateTimer_Elapsed(object sender,
                                                  ElapsedEventArgs e)
        {
            SendStateReportWithDelay();
        }
    }
}

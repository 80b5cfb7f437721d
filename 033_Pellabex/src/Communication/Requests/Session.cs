/*
 * Keeps a client session with the device open through a time window that each activity restarts.
 * BeginRead and BeginWrite check whether the window has lapsed. If it has, they request a new
 * client session, unless the controller already runs cyclical operations, and refuse to continue
 * if the needed permission is missing. Revoke and Stop send session-control requests and set the
 * start time to DateTime.MinValue, so the next Begin call opens a fresh session. Reset only
 * refreshes the window while cyclical operations run.
 */
using System;
using Pellabex.Communication.Responses;
using Pellabex.Utils;
using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Communication.PropertiesGenerator;

namespace Pellabex.Communication.Requests
{
    public class Session : ISession
    {
        private readonly IBuilder _builder;
        private readonly ICommunicationController _communicationController;
        private DateTime _sessionStartTime;
        /// <summary>
        /// True once more than the timeout minus one second has passed: with the default 20, after
        /// 19 seconds, one second before the full timeout.
        /// </summary>
        private bool _endOfSession => DateTime.Now.Subtract(_sessionStartTime).TotalSeconds > _standardTimeoutInSec - 1;

        #region Constructors

        public Session(ICommunicationController communicationController)
        {
            _builder = new OperationBasedBuilder();
            _communicationController = communicationController;

            // Starts one minute in the past, so the first BeginRead or BeginWrite finds the window
            // lapsed and opens a session.
            _sessionStartTime = DateTime.Now.Subtract(new TimeSpan(0, 1, 0));
        }

        #endregion

        /// <summary>
        /// Replaced only when a window has lapsed, so a timeout passed while the session is still
        /// active takes effect only at the next renewal.
        /// </summary>
        private int _standardTimeoutInSec = 20;
        public void BeginRead(int sessionTimeoutInSec = 20)
        {
            if (_endOfSession)
            {
                _standardTimeoutInSec = sessionTimeoutInSec;

                // With cyclical operations running no start request is sent, but the window is
                // still restarted.
                if (!_communicationController.HasCyclicalOperations)
                    StartSession(false);

                _sessionStartTime = DateTime.Now;
            }
            else
            {
                _sessionStartTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Same flow as BeginRead, but the started session must grant write permission, or
        /// SessionException is thrown.
        /// </summary>
        public void BeginWrite(int sessionTimeoutInSec = 20)
        {
            if (_endOfSession)
            {
                _standardTimeoutInSec = sessionTimeoutInSec;

                if (!_communicationController.HasCyclicalOperations)
                    StartSession(true);

                _sessionStartTime = DateTime.Now;
            }
            else
            {
                _sessionStartTime = DateTime.Now;
            }
        }

        /// <summary>
        /// A null response from a missing or wrong-length reply counts as refusal. The exception
        /// leaves the start time unchanged, so the window stays lapsed and the next Begin call
        /// tries again.
        /// </summary>
        private void StartSession(bool writeSession)
        {
            var response = CreateRequestClientSession(ClientSessionControl.StartClientSession);
            if (writeSession && (response == null || !response.CanWrite))
                throw new SessionException("Can't start write client session.");

            if (!writeSession && (response == null || !response.CanRead))
                throw new SessionException("Can't start read client session.");

            _sessionStartTime = DateTime.Now;
        }

        private RequestClientSessionResponse CreateRequestClientSession(ClientSessionControl clientSessionControl)
        {
            // The channel field is 0 and the single trailing byte is the control code, giving
            // length 3.
            var readDataPayload = RequestUtils.BuildRequestPayload(18,
                3, 0x00, new[] { (byte)clientSessionControl });

            RequestClientSessionResponse response = null;
            var operation = _builder.InvokeFunctionProperty(208, 0, readDataPayload, responseRaw =>
                {
                    // Only 9-byte replies are parsed; anything else leaves response null, which
                    // StartSession treats as refusal.
                    if (responseRaw == null || responseRaw.Length != 9)
                        return;
                    response = new RequestClientSessionResponse(responseRaw);
                })
                .BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadRequestClientSession, (int) clientSessionControl));

            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Medium);

            return response;
        }

        private ReadClientSessionInfoResponse CreateReadClientSesionInfo()
        {
            // With no trailing bytes the length is 2, covering the channel bytes only.
            var readDataPayload = RequestUtils.BuildRequestPayload(17,
                2, 0x00, new byte[0]);

            ReadClientSessionInfoResponse response = null;
            var operation = _builder.InvokeFunctionProperty(208, 0, readDataPayload, responseRaw =>
                {
                    if (responseRaw == null || responseRaw.Length != 9)
                        return;
                    response = new ReadClientSessionInfoResponse(responseRaw);
                })
                .BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadClientSessionInfo));

            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.Medium);

            return response;
        }

        public void Reset()
        {
            // Without cyclical operations this does nothing and leaves the window to lapse on its
            // own.
            if (_communicationController.HasCyclicalOperations) _sessionStartTime = DateTime.Now;
        }

        public void Revoke()
        {
            var readDataPayload = RequestUtils.BuildRequestPayload(18,
                3, 0x00, new byte[]
                {
                    (byte) ClientSessionControl.RevokeClientSession
                });

            var operation =
                _builder.InvokeFunctionProperty(208, 0, readDataPayload)
                    .BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadRequestClientSession, (int) ClientSessionControl.RevokeClientSession));

            // Queued asynchronously at high priority without waiting; the start time is cleared at
            // once, before the request has necessarily run.
            _communicationController.Schedule(operation, Priority.High, ExecutionMode.Asynchronously);
            _sessionStartTime = DateTime.MinValue;
        }

        public void Stop()
        {
            var readDataPayload = RequestUtils.BuildRequestPayload(18,
                3, 0x00, new byte[1]);//No Operation

            var operation =
                _builder.InvokeFunctionProperty(208, 0, readDataPayload)
                    .BuildOperation(OperationNameCreator.CreateOperationName(Command.ReadRequestClientSession, (int) ClientSessionControl.NoOperation));

            // The controller's queue is cleared before this request is scheduled and awaited at
            // high priority.
            _communicationController.Clear();
            _communicationController.ScheduleAndWaitUntilExecuted(operation, Priority.High);
            // MinValue makes the elapsed time huge, so the next BeginRead or BeginWrite starts a
            // new session.
            _sessionStartTime = DateTime.MinValue;

        }
    }
}

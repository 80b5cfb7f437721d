/*
 * Extends the synchronous communication class with group-data traffic. Two methods send a group
 * read or a read response through GroupData and turn any result other than
 * CytezaCmError_PermitNoError into a CytezaCommunicationException. Six public events report
 * confirmations and indications. Each private handler copies its event to a local before the null
 * check, so a subscriber removed on another thread between the check and the call cannot cause a
 * NullReferenceException. Subscribers receive address, routing count, error flag and data.
 */
namespace Cyteza.Ets.Sdk.Network
{
    using Common.Types.Enumerations;
    using Common.Types.Exceptions;
    using EIBA.Interop.Falcon;
    using Priority = EIBA.Interop.Falcon.Priority;

    public class CytezaCommunicationAsync : CytezaCommunicationSync
    {
        internal CytezaCommunicationAsync(Cyteza.Ets.BusConnection.Connection falconConnection, Root root)
            : base(falconConnection, root)
        {
        }

        public event GroupDataHandler GroupDataConfirmationReadEvent; 
        
        public event GroupDataHandler GroupDataConfirmationWriteEvent; 
        
        public event GroupDataHandler GroupDataConfirmationResponseEvent; 
        
        public event GroupDataHandler GroupDataIndicationReadEvent; 
        
        public event GroupDataHandler GroupDataIndicationWriteEvent; 
        
        public event GroupDataHandler GroupDataIndicationResponseEvent; 

        /// <summary>
        /// Confirmation handlers forward the error flag they receive; the handler signature has no
        /// priority parameter.
        /// </summary>
        private void GroupDataConfirmationRead(int groupAddress, int routingCnt, Priority prio, bool error, object data)
        {
            var confirmationConfirmationRead = GroupDataConfirmationReadEvent;
            if (confirmationConfirmationRead != null)
            {
                confirmationConfirmationRead(groupAddress, routingCnt, error, data);
            }
        }

        private void GroupDataConfirmationWrite(int groupAddress, int routingCnt, Priority prio, bool error, object data)
        {
            var confirmationConfirmationWrite = GroupDataConfirmationWriteEvent;
            if (confirmationConfirmationWrite != null)
            {
                confirmationConfirmationWrite(groupAddress, routingCnt, error, data);
            }
        }

        private void GroupDataConfirmationResponse(int groupAddress, int routingCnt, Priority prio, bool error, object data)
        {
            var confirmationConfirmationResponse = GroupDataConfirmationResponseEvent;
            if (confirmationConfirmationResponse != null)
            {
                confirmationConfirmationResponse(groupAddress, routingCnt, error, data);
            }
        }
        
        /// <summary>
        /// Indications carry no error value, so false is passed in its place; the same holds for
        /// the write and response indications below.
        /// </summary>
        private void GroupDataIndicationRead(int groupAddress, int routingCnt, Priority prio, object data)
        {
            var confirmationIndicationRead = GroupDataIndicationReadEvent;
            if (confirmationIndicationRead != null)
            {
                confirmationIndicationRead(groupAddress, routingCnt, false, data);
            }
        }

        private void GroupDataIndicationWrite(int groupAddress, int routingCnt, Priority prio, object data)
        {
            var confirmationIndicationWrite = GroupDataIndicationWriteEvent;
            if (confirmationIndicationWrite != null)
            {
                confirmationIndicationWrite(groupAddress, routingCnt, false, data);
            }
        }

        private void GroupDataIndicationResponse(int groupAddress, int routingCnt, Priority prio, object data)
        {
            var confirmationIndicationResponse = GroupDataIndicationResponseEvent;
            if (confirmationIndicationResponse != null)
            {
                confirmationIndicationResponse(groupAddress, routingCnt, false, data);
            }
        }

        /// <summary>
        /// Always sends at Priority.Low with routingCounter passed as given; a failed request is
        /// mapped to a CytezaCommunicationError by the base class and thrown.
        /// </summary>
        public void GroupCommunicationRead(object groupAddress, int routingCounter)
        {
            var error = GroupData.Read(groupAddress, Priority.Low, routingCounter);
            if (error != DeviceWriteError.CytezaCmError_PermitNoError)
            {
                var communicationError = MapDeviceWriteErrorToCytezaCommunicationError(error);
                throw new CytezaCommunicationException(communicationError, typeof(CytezaCommunicationSync), communicationError.ToString());
            }
        }

        /// <summary>
        /// Answers a group read at Priority.Low; less7Bits and data go to GroupData unchanged, and
        /// errors are raised the same way as in GroupCommunicationRead.
        /// </summary>
        public void GroupCommunicationSendReadResponse(object groupAddress, int routingCounter, bool less7Bits, object data)
        {
            var error = GroupData.SendReadResponse(groupAddress, EIBA.Interop.Falcon.Priority.Low, routingCounter, less7Bits, data);
            if (error != DeviceWriteError.CytezaCmError_PermitNoError)
            {
                var communicationError = MapDeviceWriteErrorToCytezaCommunicationError(error);
                throw new CytezaCommunicationException(communicationError, typeof(CytezaCommunicationSync), communicationError.ToString());
            }
        }
        
        /// <summary>
        /// Signature shared by all six events.
        /// </summary>
        public delegate void GroupDataHandler(int groupAddress, int routingCnt, bool error, object data);
    }
}

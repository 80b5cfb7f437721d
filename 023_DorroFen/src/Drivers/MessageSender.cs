/*
 * Sends email, SMTP and push messages one at a time, off the caller's thread. Each public Send
 * method wraps its arguments in a queue object, and Write puts it on a synchronized queue,
 * starting a background task when none is running. The task dequeues and sends in enqueue order
 * through the Messaging node's host, then clears the running flag once the queue is empty. An
 * exception ends the loop without a report, and items still queued wait until the next Write
 * starts a task.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using BOSCommon.Node;
using BOSCommon.Node.Object;
using DorroFen.Drivers.Common;

namespace DorroFen.Drivers
{
    public class MessageSender
    {
        private readonly Messaging mMessaging;
        private readonly Queue mWriteQueue;
        /// <summary>
        /// True while a worker task is draining the queue; Write checks it to start one.
        /// </summary>
        private bool mSenderTaskRunning;

        public MessageSender(Messaging messaging)
        {
            mMessaging = messaging;
            mWriteQueue = Queue.Synchronized(new Queue());
        }

        public void SendEmail(string address, string subject, string message)
        {
            Write(new EmailQueueObject(address, subject, message));
        }

        public void SendSMTP(string address, string subject, string message)
        {
            Write(new SMTPQueueObject(mMessaging, address, subject, message));
        }

        public void SendAndroid(string user, string device, string address, string message)
        {
            Write(new AndroidQueueObject(user, device, address, message));
        }

        public void SendiOS(string user, string device, string address, string message)
        {
            Write(new IOSQueueObject(user, device, address, message));
        }

        private void Write(MessageQueueObject item)
        {
            mWriteQueue?.Enqueue(item);

            if (!mSenderTaskRunning)
            {
                mSenderTaskRunning = true;
                Task.Run(DelayedWriterTask);
            }
        }

        /// <summary>
        /// Send results are discarded, so a null or failed result does not stop the loop; only an
        /// exception does.
        /// </summary>
        private void DelayedWriterTask()
        {
            try
            {
                while (mWriteQueue?.Count > 0)
                {
                    ((MessageQueueObject)(mWriteQueue?.Dequeue())).Send(mMessaging.Host, mMessaging);
                }
            }
            catch (Exception)
            {
            }
            // Cleared after the loop ends, normally or by exception, so the next Write starts a
            // new task.
            mSenderTaskRunning = false;
        }
    }
}

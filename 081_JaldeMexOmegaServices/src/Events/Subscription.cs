/*
 * Stores a handler as its method plus a weak reference to its target, so the subscription does not
 * keep the subscriber alive. CreatAction rebuilds the delegate on each publish. Dispose, or the
 * finalizer, removes the subscription from the aggregator.
 */
using System;

namespace JaldeMex.Omega.Services.Events
{
    public class Subscription<TMessage> : IDisposable
    {
        public readonly System.Reflection.MethodInfo MethodInfo;
        private readonly EventAggregator eventAggregator;
        public readonly WeakReference TargetObjet;
        public readonly bool IsStatic = false;
        private bool isDisposed;

        public Subscription(Action<TMessage> action, EventAggregator eventAggregator)
        {
            MethodInfo = action.Method;
            // A null target means a static method, and IsStatic lets CreatAction rebuild the
            // delegate without a target.
            if (action.Target == null)
            {
                IsStatic = true;
            }
            TargetObjet = new WeakReference(action.Target);
            this.eventAggregator = eventAggregator;
        }

        /// <summary>
        /// The aggregator's list holds each subscription strongly, so while it is registered this
        /// finalizer does not run. Removal then depends on calling Dispose.
        /// </summary>
        ~Subscription()
        {
            if (!isDisposed)
            {
                Dispose();
            }
        }

        public void Dispose()
        {
            eventAggregator.UnSubscribe(this);
            isDisposed = true;
        }

        public Action<TMessage> CreatAction()
        {
            // For an instance handler, the delegate is rebound to the live target. Once the target
            // is collected, this returns null.
            if (TargetObjet.Target != null && TargetObjet.IsAlive)
            {
                Delegate handler = Delegate.CreateDelegate(typeof(Action<TMessage>), TargetObjet.Target, MethodInfo);
				return handler as Action<TMessage>;
            }
            else if (IsStatic)
            {
                Delegate handler = Delegate.CreateDelegate(typeof(Action<TMessage>), MethodInfo);
                return handler as Action<TMessage>;
            }
            else
            {
                return null;
            }
        }
    }
}

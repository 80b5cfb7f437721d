/*
 * Declares how callers restrict the refreshable device properties with a predicate, with one
 * variant that also resets the queue immediately.
 */
using System;

using lanleLor.Base;
using lanleLor.Base.Interfaces;
using lanleLor.Base.Interfaces.Communication;
using lanleLor.Communication.Impl;

namespace lanleLor.Communication.Interfaces
{
    public interface ICommunicationFilterService
    {
        void FilterRefreshableProperties(Func<DeviceInfoProperty, bool> predicate);
        void FilterRefreshablePropertiesAndResetQueueImmediately(Func<DeviceInfoProperty, bool> predicate);
    }
}

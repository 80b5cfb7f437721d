using System;

namespace Cyteza.Ets.Telemetry.Abstractions.Logging
{
    public interface IExceptionLogEntryBuilder<TException>
        where TException : Exception
    {
        IExceptionLogEntryBuilder<TException> AddMetadata<TValue>((string Key, TValue) metadata);

        IExceptionLogEntryBuilder<TException> AddMetadata<TValue>(string key, Func<TException, TValue> extractor);

        ILogEntryBuilder Build();
    }
}

/*
 * Base exception type for this extension, carrying only a message.
 */
using System;

namespace Extension.Calbevio.Exceptions
{
    public class CalbevioException: Exception
    {
        public CalbevioException(string message) : base(message)
        {
        }
    }
}

/*
 * Thrown when a setting name has no built-in default.
 */
namespace lanleLor.Configuration
{
    using System;

    public class DefaultValueNotFoundException : Exception
    {
        public DefaultValueNotFoundException()
        {
        }
    }
}

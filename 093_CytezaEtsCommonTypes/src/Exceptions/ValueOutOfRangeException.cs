/*
 * Attaches the allowed values to an out-of-range error in one of two forms: minimum and maximum
 * bounds, set by four constructors, or a list of valid values, set by one. Each constructor fills
 * only its own form, so the other form's properties stay null, and callers tell the forms apart by
 * which is non-null.
 */
using System;
using System.Collections.Generic;

namespace Cyteza.Ets.Common.Types.Exceptions
{
	public sealed class ValueOutOfRangeException : ObjectModelException
	{
		/// <summary>
		/// Null unless the list constructor was used; the reference is kept as given, so a lazy
		/// sequence is enumerated only when ValidValues is read.
		/// </summary>
		private readonly IEnumerable<object> _validValues;

        /// <summary>
        /// The bounds are untyped and unchecked, so either may be null.
        /// </summary>
        private readonly object _minValue;
        private readonly object _maxValue;

        public object MinValue
        {
            get { return _minValue; }
        }

        public object MaxValue
        {
            get { return _maxValue; }
        }


        public ValueOutOfRangeException(object minValue, object maxValue, Type resourceType, string messageResourceName) : base(resourceType, messageResourceName)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public ValueOutOfRangeException(object minValue, object maxValue, Type resourceType, string formatResourceName, params object[] arguments)
            : base(resourceType, formatResourceName, arguments)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public ValueOutOfRangeException(object minValue, object maxValue, Type resourceType, string messageResourceName, Exception innerException) : base(resourceType, messageResourceName, innerException)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

        public ValueOutOfRangeException(object minValue, object maxValue, Exception innerException, Type resourceType, string formatResourceName, params object[] arguments) : base(innerException, resourceType, formatResourceName, arguments)
        {
            _minValue = minValue;
            _maxValue = maxValue;
        }

		/// <summary>
		/// The only list constructor, and it takes only the formatted-message form; MinValue and
		/// MaxValue stay null here.
		/// </summary>
		public ValueOutOfRangeException(IEnumerable<object> validValues, Type resourceType, string formatResourceName, params object[] arguments) : base(resourceType, formatResourceName, arguments)
		{
			_validValues = validValues;
		}

		public IEnumerable<object> ValidValues { get { return _validValues; } }
	}
}

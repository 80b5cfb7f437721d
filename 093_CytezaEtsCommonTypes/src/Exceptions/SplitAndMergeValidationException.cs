using System;
using System.Text;
using System.Resources;

namespace Cyteza.Ets.Common.Types.Exceptions
{
	/// <summary>
	/// Denotes the situation where split operation or merge operation cannot allow
	/// moving target device into selected destination subnet.
	/// </summary>
	public class SplitAndMergeValidationException : ObjectModelException
	{
		#region SplitAndMergeReason Enumeration
		/// <summary>
		/// Provides reasons why the validation of split and merge operation fails.
		/// </summary>
		public enum SplitAndMergeReason
		{
			/// <summary>
			/// Move is not allowed by a rule in plug-ins.
			/// </summary>
			NotAllowedBySplitAndMerge
		};
		#endregion

		#region Private Methods

		/// <summary>
		/// Private member
		/// </summary>
		private readonly SplitAndMergeReason _reason = SplitAndMergeReason.NotAllowedBySplitAndMerge;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitAndMergeValidationException"/> class
		/// with a resource name for localized error message.
		/// </summary>
		/// <param name="messageResourceName">Resource name for localized error message.</param>
		public SplitAndMergeValidationException(SplitAndMergeReason reason, Type resourceType, String messageResourceName)
			: base (resourceType, messageResourceName)
		{
			_reason = reason;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitAndMergeValidationException"/> class
		/// with a resource name for localized error message and format parameters.
		/// </summary>
		/// <param name="formatResourceName">Resource name for localized error message.</param>
		/// <param name="arguments">Format parameters for localized error message.</param>
		public SplitAndMergeValidationException(SplitAndMergeReason reason, Type resourceType, string formatResourceName, params object[] arguments)
			: base(resourceType, formatResourceName, arguments)
		{
			_reason = reason;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitAndMergeValidationException"/> class
		/// with a resource name for localized error message and reference to inner exception.
		/// </summary>
		/// <param name="messageResourceName">Resource name for localized error message.</param>
		/// <param name="innerException">Inner exception.</param>
		public SplitAndMergeValidationException(SplitAndMergeReason reason, Type resourceType, string messageResourceName, Exception innerException)
			: base(resourceType, messageResourceName, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SplitAndMergeValidationException"/> class
		/// with a resource name for localized error message, format parameters and reference to inner exception.
		/// </summary>
		/// <param name="formatResourceName">Resource name for localized error message.</param>
		/// <param name="innerException">Inner exception.</param>
		/// <param name="arguments">Format parameters for localized error message.</param>
		public SplitAndMergeValidationException(SplitAndMergeReason reason, Exception innerException, Type resourceType, string formatResourceName, params object[] arguments)
			: base(innerException, resourceType, formatResourceName, arguments)
		{
			_reason = reason;
		}
		#endregion
		#region Base Class Member Overrides

		/// <summary>
		/// Converts the value of the current exception to its equivalent string representation.
		/// </summary>
		/// <returns>A string representation of the current exception.</returns>
		public override string ToString()
		{
			ResourceManager rm = new ResourceManager(GetType());
			return rm.GetString(_reason.ToString());
		}
		#endregion
	}
}

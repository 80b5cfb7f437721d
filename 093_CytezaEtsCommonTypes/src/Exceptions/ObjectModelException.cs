/*
 * Provides a base for exceptions whose text comes from a resource file, which is looked up once
 * per culture. Each constructor fetches the same resource twice. The en-US text becomes
 * Exception.Message, and the current UI culture text becomes LocalizedMessage. When format
 * arguments are given, the same arguments fill both templates. A missing or empty resource string
 * throws ErrorMessageNotFoundException from inside the constructor, so the requested exception is
 * never created. Message also appends the messages of inner exceptions.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Text;

namespace Cyteza.Ets.Common.Types.Exceptions
{
    /// <summary>
    /// Represents the base class of the object model exceptions with localized messages.
    /// </summary>
    public abstract class ObjectModelException : Exception
    {
        #region Private Methods

        /// <summary>
        /// Fixes en-US for the base message, so Message reads the same whatever the UI language is.
        /// </summary>
        static readonly CultureInfo s_neutralCultureInfo = new CultureInfo("en-US");

        /// <summary>
        /// Gets a string from resources.
        /// </summary>
        static string GetResourceString(Type typeHoldingResource, string resourceName, bool neutralCulture)
        {
	        if (String.IsNullOrEmpty(resourceName))
            {
                // An empty name also raises ArgumentNullException, not ArgumentException.
                throw new ArgumentNullException("resourceName", "The argument resourceName cannot be null or empty.");
            }
			CultureInfo culture = neutralCulture ? s_neutralCultureInfo : CultureInfo.CurrentUICulture;
			// A new ResourceManager is built on every call; it uses the type's assembly and full
			// name to locate the resources.
			ResourceManager resourceManger = new ResourceManager(typeHoldingResource);
			string resourceString = resourceManger.GetString(resourceName, culture);
			// An empty resource string is treated the same as a missing one.
			if (String.IsNullOrEmpty(resourceString))
			{
				throw new ErrorMessageNotFoundException("The localized message with given resource name '{0}' was not found in resource file of '{1}'", resourceName, typeHoldingResource);
			}
			return resourceString;
		}

        #endregion

        #region Public Properties
		/// <summary>
		/// Gets localized error message.
		/// </summary>
		public string LocalizedMessage
		{
			get
			{
				return _localizedMessage;
			}
		}
		readonly string _localizedMessage;

        #endregion

        #region Constructors
        protected ObjectModelException(Type resourceType, string messageResourceName)
            : base(GetResourceString(resourceType, messageResourceName, true))
		{
            // This is the second lookup; when the UI culture is en-US, both texts are identical.
            _localizedMessage = GetResourceString(resourceType, messageResourceName, false);
		}

        protected ObjectModelException(Type resourceType, string formatResourceName, params object[] arguments)
            : base(String.Format(GetResourceString(resourceType, formatResourceName, true), arguments))
        {
            // A template whose placeholders exceed the arguments throws FormatException during
            // construction.
            _localizedMessage = String.Format(GetResourceString(resourceType, formatResourceName, false), arguments);
        }

        protected ObjectModelException(Type resourceType, string messageResourceName, Exception innerException)
            : base(GetResourceString(resourceType, messageResourceName, true), innerException)
		{
            _localizedMessage = GetResourceString(resourceType, messageResourceName, false);
		}

        protected ObjectModelException(Exception innerException, Type resourceType, string formatResourceName, params object[] arguments)
            : base(String.Format(GetResourceString(resourceType, formatResourceName, true), arguments), innerException)
        {
            _localizedMessage = String.Format(GetResourceString(resourceType, formatResourceName, false), arguments);
        }
        #endregion
        #region Base Class Member Overrides
        /// <summary>
		/// Gets the message description of the current exception.
		/// </summary>
		public override string Message
		{
			get
			{
                StringBuilder message = new StringBuilder(base.Message);
                // Walks down the inner chain and stops after the first ObjectModelException,
                // because that exception's Message already includes its own chain. For example,
                // with A→B(plain)→C(ObjectModel)→D, the result is A, B and C's Message, and C's
                // Message already contains D.
                for (Exception innerException = this.InnerException; innerException != null; innerException = innerException.InnerException)
                {
                    // Inner messages come from Message, not LocalizedMessage, so an
                    // ObjectModelException contributes its en-US text.
                    message.AppendFormat("{0}{1}", Environment.NewLine, innerException.Message);
                    if (innerException is ObjectModelException)
                    {
                        break;
                    }
                }
                return message.ToString();
			}
		}
        #endregion
    }
}

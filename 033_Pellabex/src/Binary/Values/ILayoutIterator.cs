using System;
using System.Collections.Generic;
using System.IO;
using Pellabex.Binary.Models;
using Pellabex.Binary.Values.Tokens;

namespace Pellabex.Binary.Values
{
	public interface ILayoutIterator
	{
		/// <summary>
		/// Iterates layouts and create values
		/// </summary>
		/// <param name="valuesStream">Stream that contains values</param>
		/// <param name="binaryLayouts">Layouts that will be used to iterate values.</param>
		void IterateLayouts(Stream valuesStream, IEnumerable<BinaryLayoutElement> binaryLayouts);

		/// <summary>
		/// Sets action that will be executed when iteration process hit element.
		/// </summary>
		/// <param name="onElementAction">Action to execute.</param>
		void SetOnElementAction(Action<BinaryLayoutElement> onElementAction);

		/// <summary>
		/// Sets action that will be executed when iteration process hit attibiute.
		/// </summary>
		/// <param name="onAttribiuteAction">Action to execute.</param>
		void SetOnAttribiuteAction(Action<AttributeElement, ValueToken> onAttribiuteAction);

		/// <summary>
		/// Sets actions that will be executed when iteration process manipulates xml.
		/// </summary>
		/// <param name="onUp">Action that will be executed when process go up in xml structure.</param>
		/// <param name="onDown">Action that will be executed when process go down in xml structure.</param>
		void SetXmlManipulatingActions(Action onUp, Action onDown);
	}
}

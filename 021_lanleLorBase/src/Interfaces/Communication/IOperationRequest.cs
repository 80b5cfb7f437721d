/*
 * Pairs an IOperation with a property, value and display texts; implementations must define
 * equality between requests.
 */
using System;
using lanleLor.Base.Interfaces.Communication;

namespace lanleLor.Base.Interfaces.Communication
{
	public interface IOperationRequest : IEquatable<IOperationRequest>
	{
		DeviceInfoProperty DeviceInfoProperty { get; }
		IOperation Operation { get; }
		object Value { get; }
		string Name { get; }
		string DetailedInformation { get; }
	}
}

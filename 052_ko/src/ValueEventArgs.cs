/*
 * Event arguments carrying one value of type T, set in the constructor and read-only afterwards.
 */
using System;

public class ValueEventArgs<T> : EventArgs
{
	public T Value
	{
		get
		{
			return this.value;
		}
	}

	public ValueEventArgs(T value)
	{
		this.value = value;
	}

	private T value;
}

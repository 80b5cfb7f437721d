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

	public ValueEventArgs(T c)
	{
		this.value = c;
	}

	private T value;
}

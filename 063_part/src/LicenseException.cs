/*
 * Exception carrying a license error message; only this assembly constructs it.
 */
using System;

public class LicenseException : Exception
{
	internal LicenseException(string message) : base(message)
	{
	}
}

/*
 * Lets a Nullable reference be used as a condition, true when it is not null.
 */
using System;

public class Nullable
{
	public static implicit operator bool(Nullable o)
	{
		return o != null;

	}

}

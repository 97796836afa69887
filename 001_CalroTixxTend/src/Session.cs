/*
 * Keeps one settable session id in a static property, shared application-wide.
 */
using System;


namespace CalroTix.xTend 
{
	public static class Session
	{
		public static Guid SessionId { get; set; }
	}
}

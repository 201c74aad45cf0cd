/*
 * Exception with a settable integer ErrorNumber and only a parameterless constructor.
 */
using System;

namespace Obbera.Application.Interfaces
{
	public class StartupException : Exception
	{
		public int ErrorNumber { get; set; }

		public StartupException()
		{}
	}
}

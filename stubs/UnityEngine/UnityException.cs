// Stand-in for UnityEngine's UnityException.
using System;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() : base("A Unity runtime error occurred!") { }
		public UnityException(string message) : base(message) { }
	}
}

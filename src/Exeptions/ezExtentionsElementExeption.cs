/*
 * Message-only exception, thrown when XPath element lookups exhaust their waiting time.
 */
using System;

namespace ezZPExtentions.Exeptions
{
	public class ezExtentionsElementExeption : Exception
	{
		public ezExtentionsElementExeption(string message) : base(message)
		{
		}
	}
}

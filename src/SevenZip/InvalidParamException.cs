/*
 * Exception whose parameterless constructor sets the message "Invalid Parameter".
 */
using System;

namespace SevenZip
{
	class InvalidParamException : ApplicationException
	{
		public InvalidParamException(): base("Invalid Parameter")
		{
		}
	}
}

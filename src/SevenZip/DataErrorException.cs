/*
 * Exception whose parameterless constructor sets the message "Data Error".
 */
using System;

namespace SevenZip
{
	class DataErrorException : ApplicationException
	{
		public DataErrorException(): base("Data Error")
		{
		}
	}
}

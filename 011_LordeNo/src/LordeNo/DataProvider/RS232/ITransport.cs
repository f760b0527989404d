/*
 * Defines a disposable channel that sends single characters and reads replies as whole lines.
 */
using System;
using System.IO.Ports;

namespace LordeNo.DataProvider.RS232
{
	public interface ITransport : IDisposable
	{
		void Open();
		void Close();

		void SendChar(char c);
		string ReadLine();
	}
}

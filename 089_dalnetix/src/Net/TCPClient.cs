/*
 * Wraps a TcpClient for sending ASCII text to a host. Connect remembers the host and port so Send
 * can reconnect when no client is held, and any failure drops the client through Disconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace dalnetix.Net
{
	public sealed class TCPClient
	{
		private TcpClient client;
		private String myHost = "";
		private int myPort;
		
		public TCPClient()
		{
		}

		public Boolean Connect(IPAddress _ipAdr, int _port)
		{
			return false;
		}
		
		public Boolean Connect(String _host, int _port)
		{
			// An empty host means this machine's own name. The field keeps the value as given, so
			// ReConnect repeats that choice.
			String h = (_host != "")?_host:Dns.GetHostName();
			myHost = _host;
			myPort = _port;
			try
			{
				client = new TcpClient(h, myPort);
				return true;
			}
			catch
			{
				Disconnect();
				return false;
			}
		}

		private Boolean ReConnect()
		{
			return this.Connect(myHost, myPort);
		}
		
		public void Disconnect()
		{
			if(client != null)
				client.Close();
			client = null;
		}
		
		public void Send(String _snd)
		{
			try
			{
				if(client == null)
					this.ReConnect();
				NetworkStream stream = null;
				if(client != null)
					stream = client.GetStream();
				Byte[] data = System.Text.Encoding.ASCII.GetBytes(_snd);
				stream.Write(data, 0, data.Length);
			}
			catch
			{
				Disconnect();
			}
		}

		public String SendWaitResponse(String _snd, String _response)
		{
			NetworkStream stream = null;
			if(client != null)
				stream = client.GetStream();
			Byte[] data = System.Text.Encoding.ASCII.GetBytes(_snd);
			stream.Write(data, 0, data.Length);
			
			// Only the length of _response is used. Exactly that many bytes are read, e.g. four
			// for "OK\r\n", unless the stream returns 0 first; then the partial text is returned.
			Byte[] response = new Byte[_response.Length];
			int totalRead = 0;
			int bytesRead;
			while (totalRead < _response.Length)
			{
				if ((bytesRead = stream.Read(response, totalRead, _response.Length - totalRead)) == 0)
				{
					return System.Text.Encoding.ASCII.GetString(response, 0, totalRead);
				}
				totalRead += bytesRead;
			}
			return System.Text.Encoding.ASCII.GetString(response, 0, totalRead);
		}

		/// <summary>
		/// Opens a fresh connection for this one message and closes it afterwards.
		/// </summary>
		public void Send(String _host, int _port, String _msg)
		{
			if (this.Connect(_host, _port))
			{
				this.Send(_msg);
				this.Disconnect();
			}
		}
	}
}

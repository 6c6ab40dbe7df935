// Stand-in for the door server, the device-side host that sends card swipes to the door desk program.
// It listens on 127.0.0.1:13579 and sends each line typed on its standard input, such as
// "2026-12-14 08:00:00|123456", to the connected client as one message. End it with Ctrl+D or Ctrl+C.
// Build and start: mcs -out:DoorServer.exe stubs/DoorServer.cs && mono DoorServer.exe
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class DoorServer
{
	static TcpListener mListener = new TcpListener(IPAddress.Loopback, 13579);
	static TcpClient mClient = null;

	static void Main()
	{
		mListener.Start();
		Thread thread = new Thread(Accept);
		thread.IsBackground = true;
		thread.Start();
		Console.WriteLine("Serwer drzwi: 127.0.0.1:13579");

		string line;
		while ((line = Console.ReadLine()) != null)
		{
			TcpClient client = mClient;
			if (client == null)
			{
				Console.WriteLine("Brak połączonego klienta.");
				continue;
			}
			try
			{
				byte[] data = Encoding.ASCII.GetBytes(line);
				client.GetStream().Write(data, 0, data.Length);
			}
			catch
			{
				Console.WriteLine("Klient rozłączony.");
				mClient = null;
			}
		}
		mListener.Stop();
	}

	static void Accept()
	{
		while (true)
		{
			mClient = mListener.AcceptTcpClient();
			Console.WriteLine("Połączono: " + mClient.Client.RemoteEndPoint);
		}
	}
}

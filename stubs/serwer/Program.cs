// Stand-in for the office server "serwer" (the Subiekt GT side that mobilny Subiekt talks to), used because that program can't be had
// here: a console program listening on a loopback port. Start: mono serwer.exe <port> [data file, by default dane.xml beside serwer.exe].
// Each connection gets its own serwer.test.RemoteObject (its session and search results); calls are framed as the ORB client sends them.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using org.fg;

namespace serwer
{
	public class Program
	{
		static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.WriteLine("Użycie: mono serwer.exe <port> [plik danych]");
				return;
			}
			string plik = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dane.xml");
			Start(int.Parse(args[0]), plik);
			Console.WriteLine("serwer: 127.0.0.1:" + args[0] + ", dane: " + plik);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Wczytuje dane i zaczyna przyjmować połączenia na 127.0.0.1:port (0 = wolny port, podaje go LocalEndpoint).</summary>
		public static TcpListener Start(int port, string plik)
		{
			serwer.test.RemoteObject.Wczytaj(plik);
			TcpListener nasluch = new TcpListener(IPAddress.Loopback, port);
			nasluch.Start();
			Thread t = new Thread(() =>
			{
				try
				{
					while (true)
					{
						TcpClient klient = nasluch.AcceptTcpClient();
						Thread obsluga = new Thread(() => Obsluz(klient));
						obsluga.IsBackground = true;
						obsluga.Start();
					}
				}
				catch (Exception) { } // nasłuch zatrzymany
			});
			t.IsBackground = true;
			t.Start();
			return nasluch;
		}

		// jedno wywołanie: nazwa metody, czy logowanie (wtedy skrót hasła), argument; odpowiedź: jeden obiekt
		static void Obsluz(TcpClient klient)
		{
			serwer.test.RemoteObject obiekt = new serwer.test.RemoteObject();
			FGSocketStream strumien = new FGSocketStream(klient.GetStream());
			Serializer s = new Serializer(strumien);
			Deserializer d = new Deserializer(strumien);
			try
			{
				while (true)
				{
					string metoda = d.readString();
					if (d.readBool())
						d.readString();
					object arg = d.readObject();
					d.endDataStructure();
					s.writeObject((FGSerializeable)obiekt.Wywolaj(metoda, arg));
					s.endDataStructure();
					s.flush();
				}
			}
			catch (IOException) { } // klient się rozłączył
			finally
			{
				klient.Close();
			}
		}
	}
}

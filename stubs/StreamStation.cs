// Stand-in for an internet radio station, since this machine has no internet. Started with a
// port, it listens on 127.0.0.1 only and answers every GET with an endless WAV stream: a header
// followed by a generated 440 Hz tone, sent at the real-time rate until the client goes away.
// Each client gets a thread of its own, so several can listen at once.
//   mono StreamStation.exe 8000   then record http://127.0.0.1:8000/radio.wav
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StreamStation
{
	public class Station
	{
		const int SampleRate = 8000;

		static void Main(string[] args)
		{
			TcpListener listener = Start(int.Parse(args[0]));
			Console.WriteLine("Streaming on http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
			Thread.Sleep(Timeout.Infinite);
		}

		// Port 0 takes a free port; the listener's LocalEndpoint tells which.
		public static TcpListener Start(int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Thread accept = new Thread(delegate()
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Thread serve = new Thread(delegate() { Serve(client); });
					serve.IsBackground = true;
					serve.Start();
				}
			});
			accept.IsBackground = true;
			accept.Start();
			return listener;
		}

		static void Serve(TcpClient client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string line = reader.ReadLine();
				while (!string.IsNullOrEmpty(reader.ReadLine()))
				{
				}
				if (line == null || !line.StartsWith("GET "))
				{
					Send(stream, Encoding.ASCII.GetBytes("HTTP/1.0 405 Method Not Allowed\r\nConnection: close\r\n\r\n"));
					return;
				}
				Send(stream, Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: audio/wav\r\nConnection: close\r\n\r\n"));
				Send(stream, WavHeader());
				// A tenth of a second of 8-bit mono samples, every tenth of a second.
				byte[] chunk = new byte[SampleRate / 10];
				long sample = 0;
				while (true)
				{
					for (int i = 0; i < chunk.Length; i++, sample++)
					{
						chunk[i] = (byte)(128 + 100 * Math.Sin(2 * Math.PI * 440 * sample / SampleRate));
					}
					Send(stream, chunk);
					Thread.Sleep(100);
				}
			}
			catch (IOException)
			{
				// The client went away.
			}
			finally
			{
				client.Close();
			}
		}

		static void Send(Stream stream, byte[] data)
		{
			stream.Write(data, 0, data.Length);
		}

		// A stream has no known length, so the sizes are the largest that fit.
		static byte[] WavHeader()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(Encoding.ASCII.GetBytes("RIFF"));
			w.Write(uint.MaxValue);
			w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
			w.Write(16);
			w.Write((short)1);
			w.Write((short)1);
			w.Write(SampleRate);
			w.Write(SampleRate);
			w.Write((short)1);
			w.Write((short)8);
			w.Write(Encoding.ASCII.GetBytes("data"));
			w.Write(uint.MaxValue - 36);
			return ms.ToArray();
		}
	}
}

// Stand-in for the Lightroom plugin, which cannot run here. It listens on 127.0.0.1 port 4242,
// as the plugin does, takes one connection after another, prints every line it receives to its
// standard output and sends each line straight back.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LrPlugin
{
    class Program
    {
        static void Main()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 4242);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:4242");
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                // Each connection is served on its own thread, so a connection the program left
                // open does not block the next one.
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Console.WriteLine(line);
                        writer.WriteLine(line);
                    }
                }
            }
            catch (IOException)
            {
                // The program closed the connection while a line was being echoed.
            }
        }
    }
}

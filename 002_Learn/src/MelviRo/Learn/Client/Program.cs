/*
 * Runs one of two client paths, chosen by the first command-line argument: a .NET Remoting call or
 * a WCF duplex call. Any exception is reduced to its message, and the console waits for Enter
 * before exit.
 */
using System;
using MelviRo.Learn.Remoting;
using MelviRo.Learn.RemoteInterface;
using MelviRo.Learn.WCF;

namespace MelviRo.Learn.Client
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("================= Start =====================");

            try
            {
                // The match is exact and case-sensitive, so no arguments or any other value runs
                // the WCF client.
                if (args.Length > 0 && args[0] == "RemotingClient")
                {
                    RemotingClient remotingClient = new RemotingClient();
                    remotingClient.Reg();
                    remotingClient.StartClient();
                }
                else
                {
                    WCFClient client = new WCFClient();
                    client.ClientRun();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            Console.WriteLine("================== End ======================");
            Console.ReadLine();
        }
    }
}

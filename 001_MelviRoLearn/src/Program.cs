/*
 * Runs one demo, chosen by the first command-line argument: a Remoting server, two in-process
 * Remoting tests, a duplex WCF host, a WSDL-to-C# client generator, a streamed upload, or a
 * certificate-secured call. With no argument, or one that matches no case, it runs the two-service
 * transaction demo.
 */
using System;
using MelviRo.Learn.WCF;
using MelviRo.Learn.Remoting;

namespace MelviRo.Learn {
    class Program {
        static void Main(string[] args) {            
            Console.WriteLine("================= Start =====================");
            //The first argument names the demo to run
            switch (args.Length > 0 ? args[0] : "") {
                case "RemoteingServer": new RemoteingServer().StartServer(); break;
                case "RemotingTest": RemotingTest.Run(); break;
                case "RemotingTest2": RemotingTest2.Run(); break;
                case "WCFTestServer": new WCFTestServer().RunTest(); break;
                case "PublishClientCode": new PublishClientCode().PublishClient(); break;
                case "WCFStream": new WCFStream().RunTest(); break;
                case "WCFTest":
                    WCFTest t = new WCFTest();
                    t.StartService();
                    t.RunTest();
                    break;
                default:
                    WCFTranscation w = new WCFTranscation();
                    w.StartService();
                    w.StartClient();
                    break;
            }
            Console.WriteLine("================== End ======================");            
            // Waits for Enter, so any hosts the demo opened in this process stay alive and keep
            // serving until then.
            Console.ReadLine();
        }
    }
}

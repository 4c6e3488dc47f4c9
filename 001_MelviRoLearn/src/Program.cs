using System;
using MelviRo.Learn.WCF;

namespace MelviRo.Learn {
    class Program {
        static void Main(string[] args) {            
            Console.WriteLine("================= Start =====================");
            WCFTranscation w = new WCFTranscation();
            w.StartService();
            w.StartClient();
            Console.WriteLine("================== End ======================");            
            Console.ReadLine();
        }
    }
}

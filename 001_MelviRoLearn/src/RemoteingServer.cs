/*
 * Exposes UserData over .NET Remoting TCP on port 801 as a singleton. Each remote AddUser call is
 * handed to a new Test, which prints the name pair on the server console.
 */
using System;
using MelviRo.Learn.RemoteInterface;
using System.Runtime.Remoting;
using System.ServiceModel;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;

namespace MelviRo.Learn {
    public class RemoteingServer {
        public void StartServer() {
            // StartServer returns as soon as the channel and type are registered, so the process
            // must stay running (Program waits on ReadLine) for calls to be served.
            TcpServerChannel server = new TcpServerChannel(801);
            ChannelServices.RegisterChannel(server, false);
            //Server Well-Known Type
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(UserData), "UserData", WellKnownObjectMode.Singleton);
            Console.WriteLine("Server is start....");
        }
    }

    /// <summary>
    /// Singleton mode means all clients reach one shared instance of this class.
    /// </summary>
    public class UserData : MarshalByRefObject, IUserData {
        public void AddUser(string name, string nickname) {
            Test test = new Test();
            test.TestRun(name, nickname);
        }
    }

    public class Test {
        public void TestRun(string name, string nickname) {
            Console.WriteLine(string.Format("{0} : {1} is add to server", name, nickname));
        }
    }
}

/*
 * Shows client-activated Remoting in one process: a second AppDomain listens on TCP port 802 under
 * the application name "Test" and registers RemoteData as an activated type, and the default
 * domain creates an instance there. Each activation gets its own server object, so both Where
 * calls report the same GUID.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Contexts;

namespace MelviRo.Learn.Remoting {
    public class RemotingTest2 {
        private static void Server() {
            AppDomain d2 = AppDomain.CreateDomain("server");
            d2.DoCallBack(delegate() {
                TcpServerChannel c = new TcpServerChannel(802);
                ChannelServices.RegisterChannel(c,false);
                RemotingConfiguration.ApplicationName = "Test";
                //Server Well-Known Type
                RemotingConfiguration.RegisterActivatedServiceType(typeof(RemoteData));
            });            
        }
        private static void Client() {
            TcpClientChannel c = new TcpClientChannel("802",null);
            ChannelServices.RegisterChannel(c,false);
            RemotingConfiguration.RegisterActivatedClientType(typeof(RemoteData),"tcp://localhost:802/Test");
            // Because of the activated-client registration, this builds the object in the server
            // domain and returns a proxy, so the constructor's timestamp comes from the server
            // side.
            RemoteData data = Activator.CreateInstance(typeof(RemoteData)) as RemoteData;
            data.Where();
            data.Where();
            // Prints True when data is a transparent proxy, which shows the registration took
            // effect.
            Console.WriteLine(string.Format("Is IsTransparentProxy : {0}", RemotingServices.IsTransparentProxy(data)));
        }
        [Serializable]
        private class RemoteData : MarshalByRefObject {
            private Guid id = Guid.NewGuid();
            public RemoteData() {
                Console.WriteLine(DateTime.Now);
            }
            public void Where() {
                Console.WriteLine("{0} in {1}",GetType().Name,AppDomain.CurrentDomain.FriendlyName);
                Console.WriteLine(DateTime.Now);
                Console.WriteLine(string.Format("GUID is : {0}",id.ToString()));
            }
        }

        public static void Run() {
            Server();
            Client();
        }
    }
}

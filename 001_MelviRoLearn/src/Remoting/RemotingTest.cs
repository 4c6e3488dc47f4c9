/*
 * Runs a Remoting server and client in one process: a second AppDomain named "server" registers
 * RemoteData as a well-known singleton on TCP port 801, and the default domain calls it through a
 * proxy. Lease times are cut to seconds so that expiry can be watched. An Identity travels to the
 * server through the logical call context. Server must run before Client, because the client
 * connects to the port the callback opens.
 */
using System;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Remoting.Lifetime;
using System.Threading;
using System.Runtime.Remoting.Channels.Tcp;

namespace MelviRo.Learn.Remoting {
    public class RemotingTest {
        private static void Server() {
            AppDomain d2 = AppDomain.CreateDomain("server");
            d2.DoCallBack(delegate() {
                // These process-wide lease defaults apply inside the server domain, and a 1-second
                // poll time means expired leases are noticed roughly once a second.
                LifetimeServices.LeaseTime = TimeSpan.FromSeconds(1);
                LifetimeServices.RenewOnCallTime = TimeSpan.FromSeconds(1);
                LifetimeServices.LeaseManagerPollTime = TimeSpan.FromSeconds(1);
                LifetimeServices.SponsorshipTimeout = TimeSpan.FromSeconds(1);

                TcpServerChannel c = new TcpServerChannel(801);
                ChannelServices.RegisterChannel(c,false);
                //Server Well-Known Type
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemoteData), "RemoteData", WellKnownObjectMode.Singleton);
            });            
        }
        private static void Client() {
            // The first argument is only a channel name, because a client channel listens on no
            // port.
            TcpClientChannel c = new TcpClientChannel("801",null);
            ChannelServices.RegisterChannel(c,false);
            // After this registration, new RemoteData() in this domain yields a proxy to the
            // server's singleton instead of a local object.
            RemotingConfiguration.RegisterWellKnownClientType(typeof(RemoteData),"tcp://localhost:801/RemoteData");
            //Set Data for Tesk LogicCallContext
            CallContext.SetData("identity",new Identity("user1","pass"));
            for (int i = 0; i < 3; i++) {
                RemoteData data = new RemoteData();
                ((data.GetLifetimeService()) as ILease).Renew(TimeSpan.FromSeconds(5));
                data.Where();
                Thread.Sleep(5000);
                //Reset Data for Tesk LogicCallContext
                CallContext.SetData("identity", new Identity("user" + i,"pass"));
            }
        }
        /// <summary>
        /// Serializable, so it crosses into the server domain by value as call-context data.
        /// </summary>
        [Serializable]
        public class Identity : ILogicalThreadAffinative {
            private string username;
            private string password;
            public Identity(string username, string password) {
                this.username = username;
                this.password = password;
            }
            public string Username {
                get { return username; }
                set { username = value; }
            }
            public string Password {
                get { return password; }
                set { password = value; }
            }
        }
        class RemoteData : MarshalByRefObject{
            /// <summary>
            /// Lease settings can only be changed while the lease is still in the Initial state;
            /// later calls return the active lease unchanged.
            /// </summary>
            public override object InitializeLifetimeService() {
                ILease l = (ILease)base.InitializeLifetimeService();
                if (l.CurrentState == LeaseState.Initial) {
                    l.InitialLeaseTime = TimeSpan.FromSeconds(1);
                    l.SponsorshipTimeout = TimeSpan.FromSeconds(1);
                    l.RenewOnCallTime = TimeSpan.FromSeconds(2);
                }
                return l;
            }
            private Guid id = Guid.NewGuid();
            public RemoteData() {
                Console.WriteLine(DateTime.Now);
            }
            public void Where() {
                Console.WriteLine("{0} in {1}",GetType().Name,AppDomain.CurrentDomain.FriendlyName);
                Console.WriteLine(DateTime.Now);
                Console.WriteLine(string.Format("GUID is : {0}",id.ToString()));
                // Calls InitializeLifetimeService again only to read the remaining lease time; the
                // lease is no longer Initial by then, so nothing is reset.
                Console.WriteLine((this.InitializeLifetimeService() as ILease).CurrentLeaseTime);
                //Fetch Data from LogicalCallContext
                Identity identity = CallContext.GetData("identity") as Identity;
                if (identity!=null && identity.Username == "user1" && identity.Password == "pass") {
                    Console.WriteLine("Test AppDomain:{0}", AppDomain.CurrentDomain.FriendlyName);
                }
            }
        }

        /// <summary>
        /// Server first, so port 801 is listening before the client's first call.
        /// </summary>
        public static void Run(){
            Server();
            Client();
        }
    }
}

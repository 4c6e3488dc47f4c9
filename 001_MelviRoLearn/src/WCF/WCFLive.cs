/*
 * Sets up a NetTcp service with transport security and certificates on both sides, hosts it in a
 * second AppDomain, and calls it once from the default domain. The server presents the MyServer
 * certificate from the current user's personal store and checks clients with
 * CustomX509CertificateValidator. The client presents Client1 and checks the server by peer or
 * chain trust. StartService must run before RunTest, so the listener is open when the call is
 * made.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace MelviRo.Learn.WCF {
    [ServiceContract]
    public interface IContract {
        [OperationContract]
        void Test();
    }

     /// <summary>
     /// With default per-session instancing, one instance serves the client's channel, and WCF
     /// calls Dispose when that instance ends.
     /// </summary>
     class MyService : IContract, IDisposable {
         public MyService(){
             Console.WriteLine(string.Format("{0}Service Construct MyService at {1}", new String(' ', 6), DateTime.Now));
        }
        public void Test() {
            Console.WriteLine("{0}Service Test Begin at :{1}", new String(' ', 6), DateTime.Now);
            // With certificate client credentials, the primary identity is derived from the
            // client's certificate; its authentication type and name are printed.
            Console.WriteLine("{0}{1}", new String(' ', 6), System.ServiceModel.ServiceSecurityContext.Current.PrimaryIdentity.AuthenticationType);
            Console.WriteLine("{0}{1}", new String(' ', 6), System.ServiceModel.ServiceSecurityContext.Current.PrimaryIdentity.Name);
            Console.WriteLine("{0}Service Test End at :{1}", new String(' ', 6), DateTime.Now);
        }

        #region IDisposable 成员

        public void Dispose() {
            Console.WriteLine(string.Format("{0}Dispose MyService ...", new String(' ', 6)));
        }

        #endregion
    }
    
    public class WCFTest{

        public void StartService() {            
            // Nothing closes this host, so it keeps listening for as long as the process runs.
            AppDomain.CreateDomain("Server").DoCallBack(delegate() {
                NetTcpBinding binding = new NetTcpBinding();
                binding.Security.Mode = SecurityMode.Transport;
                
                // EncryptAndSign both encrypts and signs the TCP traffic.
                binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Certificate;
                ServiceHost server = new ServiceHost(typeof(MyService));
                server.AddServiceEndpoint(typeof(IContract), binding, "net.tcp://127.0.0.1:8080/myservice");
                // Finds the certificate by subject name in CurrentUser\My and fails if no
                // certificate matches.
                server.Credentials.ServiceCertificate.SetCertificate(System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser, System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectName, "MyServer");
                // Custom mode hands the client-certificate decision to the validator set on the
                // next line.
                server.Credentials.ClientCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.Custom;
                server.Credentials.ClientCertificate.Authentication.CustomCertificateValidator = new CustomX509CertificateValidator();
                server.Open();
                Console.WriteLine(string.Format("{0}Application Server is start at {1}", new String(' ', 0), DateTime.Now));                
            });
        }

        public void RunTest() {            
            NetTcpBinding binding = new NetTcpBinding();
            binding.Security.Mode = SecurityMode.Transport;
            
            binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Certificate;            
            // The DNS identity MyServer must match the server certificate, or the client refuses
            // to talk to the service.
            EndpointAddress address = new EndpointAddress(new Uri("net.tcp://127.0.0.1:8080/myservice"), EndpointIdentity.CreateDnsIdentity("MyServer"), new AddressHeader[] { });
            ChannelFactory<IContract> factory = new ChannelFactory<IContract>(binding, address);
            factory.Credentials.ClientCertificate.SetCertificate(System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser, System.Security.Cryptography.X509Certificates.StoreName.My, System.Security.Cryptography.X509Certificates.X509FindType.FindBySubjectName, "Client1");
            // Accepts the server certificate if it is in the trusted people store or chains to a
            // trusted root.
            factory.Credentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;
            
            IContract proxy = factory.CreateChannel();
            // Using blocks dispose in reverse order, so the channel closes (ending the service
            // session) before the factory does.
            using (factory)
            using (proxy as IDisposable) {
                Console.WriteLine(string.Format("{0}Application Client is start at {1}", new String(' ', 3), DateTime.Now));
                proxy.Test();
                Console.WriteLine(string.Format("{0}Application Client is end at {1}", new String(' ', 3), DateTime.Now));
            }
        }
    }
}

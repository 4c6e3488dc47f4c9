using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace MelviRo.Learn.WCF {
    /// <summary>
    /// A callback needs a session channel to travel back on, so sessions are required and the
    /// binding must support them.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required,CallbackContract = typeof(ICallback))]
    public interface IContractServer {
        [OperationContract]
        void Test();
    }
    public interface ICallback {
        /// <summary>
        /// One-way, so the server does not wait for the client to handle the callback before it
        /// continues.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Call(DateTime d);
    }
    /// <summary>
    /// One instance per client session, so the constructor prints once for each connecting client.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class MyServiceServer : IContractServer,IServiceBehavior {
        public MyServiceServer() {
            Console.WriteLine("Init MyServiceServer");
        }
        #region IContract 成员

        public void Test() {
            Console.WriteLine(string.Format("Server Test Excute is : {0}", DateTime.Now));
            // The callback channel comes from the current operation context, so this only works
            // while a service call is in progress.
            ICallback proxy = OperationContext.Current.GetCallbackChannel<ICallback>();
            proxy.Call(DateTime.Now);
            //Current
            OperationContext current = OperationContext.Current;
            System.ServiceModel.Channels.MessageProperties message = current.IncomingMessageProperties;
            foreach (var item in message) {
                Console.WriteLine(string.Format("key: {0},value: {1}", item.Key, item.Value));
            }
            Console.WriteLine(System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name);
            // Looks up the remote-endpoint property under its well-known Name key; it holds the
            // caller's address and port.
            System.ServiceModel.Channels.RemoteEndpointMessageProperty endpoint = message[System.ServiceModel.Channels.RemoteEndpointMessageProperty.Name] as System.ServiceModel.Channels.RemoteEndpointMessageProperty;
            Console.WriteLine(string.Format("Hello your ip is :{0}, port is :{1}", endpoint.Address, endpoint.Port));
            
        }
        #endregion

        #region IServiceBehavior 成员

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase, System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) {
            Console.WriteLine("AddBindingParameters...");
        }

        /// <summary>
        /// Runs during host opening, once the channel dispatchers exist, and shares one
        /// ErrorHandler instance across all of them.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
            System.ServiceModel.Dispatcher.IErrorHandler eh = new ErrorHandler();
            foreach (System.ServiceModel.Dispatcher.ChannelDispatcher item in serviceHostBase.ChannelDispatchers) {
                item.ErrorHandlers.Add(eh);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) {
            Console.WriteLine("Validate...");
        }

        #endregion
    }

    public class WCFTestServer {
        public void RunTest() {            
            ServiceHost sh = new ServiceHost(typeof(MyServiceServer));
            sh.AddServiceEndpoint(typeof(IContractServer),new WSDualHttpBinding(),"http://127.0.0.1:8080/myservice");
            ServiceMetadataBehavior meta = new ServiceMetadataBehavior();
            meta.HttpGetEnabled = true;
            meta.HttpGetUrl = new Uri("http://127.0.0.1:8080/myservice");
            sh.Description.Behaviors.Add(meta);
            // ServiceHost adds a ServiceDebugBehavior by default, so Find returns it, and setting
            // this flag puts exception details into faults.
            ServiceDebugBehavior debug = sh.Description.Behaviors.Find<ServiceDebugBehavior>();
            debug.IncludeExceptionDetailInFaults = true;
            sh.Open();
            Console.WriteLine("Server is start...");
            // The host stays open until Enter is pressed; Close then ends all sessions.
            Console.ReadLine();
            sh.Close();
        }
    }
}

/*
 * Duplex WCF client that calls the service's Test operation over WSDualHttpBinding. A Callback
 * instance, bound through an InstanceContext, receives the service's one-way Call messages on a
 * client-side HTTP address.
 */
using System;

using System.ServiceModel;
using System.ServiceModel.Channels;

namespace MelviRo.Learn.WCF
{
    public class Callback : IContractServerCallback
    {
        #region IContractServerCallback 成员

        /// <summary>
        /// Prints the AppDomain name; the DateTime argument is not printed.
        /// </summary>
        public void Call(DateTime d)
        {
            Console.WriteLine("Client Call Execute at  AppDomain:{0}", AppDomain.CurrentDomain.FriendlyName);
        }

        #endregion
    }

    class WCFClient
    {
        public void ClientRun()
        {
            ContractServerClient myclient = null;
            try
            {
                WSDualHttpBinding bind = new WSDualHttpBinding();
                // The dual HTTP binding needs this listening address so the service can send
                // callbacks back to the client.
                bind.ClientBaseAddress = new Uri("http://127.0.0.1:8080/Client");
                EndpointAddress address = new EndpointAddress("http://127.0.0.1:8080/myservice");
                // 通过 Callback 我们创建了一个回调的实例（就是类 Callback 的对象）。
                // 然后在创建 ContractServerClient 的时候将这个对象传了过去。
                // 系统自动将实例和对应的 Session 关联起来了，当callback有消息的时候会自动调用 IContractServerCallback 里实现的方法。
                myclient = new ContractServerClient(new InstanceContext(new Callback()), bind, address);
                Console.WriteLine("Client Begin DateTime:{0}", DateTime.Now);
                myclient.Test();
                Console.WriteLine("Client End DateTime:{0}", DateTime.Now);
                myclient.Close();
            }
            catch (Exception ex)
            {
                // Abort is used rather than Close, since Close on a faulted channel throws again.
                if (myclient != null) myclient.Abort();
                Console.WriteLine(ex.Message);
            }
        }
    }
}

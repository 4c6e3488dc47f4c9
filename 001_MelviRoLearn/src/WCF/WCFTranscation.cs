/*
 * Runs a distributed transaction across two WCF services hosted in a second AppDomain:
 * TransactionService on net.tcp port 8080 and TransactionService2 on port 8081. Each service
 * inserts one row into the User table of DemoDb. The client opens a TransactionScope, calls both
 * services, and completes the scope only if both calls return, so both inserts commit or neither
 * does. Transaction flow must be on in the binding at both ends and allowed on each operation for
 * the client's transaction to reach the services.
 */
using System;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Transactions;

namespace MelviRo.Learn.WCF {
    /// <summary>
    /// A session is required because the operations set TransactionAutoComplete to false, which WCF
    /// allows only on sessionful contracts.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    interface ITransactionService {
        [OperationContract]
        //Method support TransactionFlow 
        [TransactionFlow(TransactionFlowOption.Allowed)]
        void Test();
    }
    [ServiceContract(SessionMode = SessionMode.Required)]
    interface ITransactionService2 {
        //Method support TransactionFlow 
        [TransactionFlow(TransactionFlowOption.Allowed)]
        [OperationContract]
        void Test();
    }

    /// <summary>
    /// Per-session instance, so the constructor prints when the client's first call arrives.
    /// </summary>
    public class TransactionService : ITransactionService {
        public TransactionService() {
            Console.WriteLine(string.Format("{0}Service Construct TransactionService at {1}", new String(' ', 6), DateTime.Now));
        }

        #region ITransactionService 成员
        //Methods support transaction
        [OperationBehavior(TransactionScopeRequired = true,TransactionAutoComplete =false)] 
        public void Test() {
            // With TransactionAutoComplete false, the service votes to commit only through
            // SetTransactionComplete at the end, so an exception before that leaves the flowed
            // transaction to roll back.
            Console.WriteLine("{0}Service Test Begin at :{1}", new String(' ', 6), DateTime.Now);
            string connStr = "Data Source=127.0.0.1;Initial Catalog=DemoDb;Persist " +
                "Security Info=True;User ID=sa;Password=<password>";
            using (SqlConnection conn = new SqlConnection(connStr))
            {
                // Opening the connection inside the ambient transaction enlists it, so the insert
                // belongs to the client's transaction; with two services involved, this becomes a
                // DTC-coordinated transaction.
                conn.Open();
                SqlCommand com = new SqlCommand("insert into [User] ([name]) values (@name)",conn);
                // A parameterized value; each call inserts exactly one row.
                com.Parameters.Add(new SqlParameter("@name","ZhangSan"));
                com.ExecuteNonQuery();
            }
            Console.WriteLine("{0}Service Test End at :{1}", new String(' ', 6), DateTime.Now);
            //Commit Transaction
            OperationContext.Current.SetTransactionComplete();
        }

        #endregion
    }
    /// <summary>
    /// Same as TransactionService, but inserts a different name through its own endpoint, so the
    /// transaction spans two services.
    /// </summary>
    public class TransactionService2 : ITransactionService2 {
        public TransactionService2() {
            Console.WriteLine(string.Format("{0}Service Construct TransactionService2 at {1}", new String(' ', 6), DateTime.Now));
        }

        #region ITransactionService 成员
        //Methods support transaction
        [OperationBehavior(TransactionScopeRequired = true, TransactionAutoComplete = false)]
        public void Test() {
            Console.WriteLine("{0}Service Test Begin at :{1}", new String(' ', 6), DateTime.Now);
            string connStr = "Data Source=127.0.0.1;Initial Catalog=DemoDb;Persist " +
                "Security Info=True;User ID=sa;Password=<password>";
            using (SqlConnection conn = new SqlConnection(connStr)) {
                conn.Open();
                SqlCommand com = new SqlCommand("insert into [User] ([name]) values (@name)", conn);
                com.Parameters.Add(new SqlParameter("@name", "LiSi"));
                com.ExecuteNonQuery();
            }
            Console.WriteLine("{0}Service Test End at :{1}", new String(' ', 6), DateTime.Now);
            // This is the last step, because no further transactional work is allowed after the
            // vote.
            OperationContext.Current.SetTransactionComplete();
        }

        #endregion
    }
    public class WCFTranscation {
        public void StartService() {
            AppDomain.CreateDomain("Server").DoCallBack(delegate() {
                // One binding object is shared by both endpoints, so both carry transaction flow.
                NetTcpBinding binding = new NetTcpBinding();
                //Support Transaction
                //if you want to support a transaction , you should open client and service TransactionFlow
                //Store Procedure Error? please Contact MSSQLServer StartUp Sevice Account is not equal DTC Sevice Account
                binding.TransactionFlow = true;

                // An empty base-address array, because each endpoint is given an absolute address.
                ServiceHost sh = new ServiceHost(typeof(TransactionService), new Uri[] { });
                sh.AddServiceEndpoint(typeof(ITransactionService), binding, "net.tcp://127.0.0.1:8080");
                sh.Open();
                Console.WriteLine(string.Format("{0}Application Server is start at {1}", new String(' ', 0), DateTime.Now));

                ServiceHost sh2 = new ServiceHost(typeof(TransactionService2), new Uri[] { });
                sh2.AddServiceEndpoint(typeof(ITransactionService2), binding, "net.tcp://127.0.0.1:8081");
                sh2.Open();
                Console.WriteLine(string.Format("{0}Application Server2 is start at {1}", new String(' ', 0), DateTime.Now));
            });
        }
        
        public void StartClient() {
            NetTcpBinding binding = new NetTcpBinding();
            //open TransactionFlow
            binding.TransactionFlow = true;
            ITransactionService proxy = ChannelFactory<ITransactionService>.CreateChannel(binding, new EndpointAddress("net.tcp://127.0.0.1:8080"));
            ITransactionService2 proxy2 = ChannelFactory<ITransactionService2>.CreateChannel(binding, new EndpointAddress("net.tcp://127.0.0.1:8081"));
            // The scope's transaction becomes ambient, so both proxy calls below carry it to the
            // services.
            using (TransactionScope scope = new TransactionScope())
            {
                Console.WriteLine(string.Format("{0}Application Client is start at {1}", new String(' ', 3), DateTime.Now));                
                try
                {
                    // If either call throws, Complete is skipped and disposing the scope rolls
                    // back both inserts; for example, if the first call succeeds and the second
                    // fails, the first row is undone too.
                    proxy.Test();

                    proxy2.Test();
                    scope.Complete();
                }
                finally
                {
                    // These empty using blocks just close each channel, before the scope is
                    // disposed and the outcome is decided.
                    using (proxy as IDisposable) { }
                    using (proxy2 as IDisposable) { }
                }
                // Reached only when no exception escaped the try block.
                Console.WriteLine(string.Format("{0}Application Client is end at {1}", new String(' ', 3), DateTime.Now));                

            }
        }
    }
}

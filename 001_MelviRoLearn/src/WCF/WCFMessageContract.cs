/*
 * ErrorHandler logs every exception that escapes a service operation it is attached to. For an
 * IOException it replaces the fault with a SOAP fault carrying the integer detail 123; any other
 * exception keeps WCF's default fault. ExceptionData is a data contract with a single message
 * field.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.IO;

namespace MelviRo.Learn.WCF {
    [DataContract]
    public class ExceptionData {
        [DataMember]
        public string Message;
    }

    public class ErrorHandler : IErrorHandler {
        #region IErrorHandler 成员

        public bool HandleError(Exception error) {
            Console.WriteLine("HandleError:{0}",error.Message);
            // Returning false tells WCF the error is not fully handled, so it may abort the
            // session and instance context as usual.
            return false;
        }

        public void ProvideFault(Exception error, System.ServiceModel.Channels.MessageVersion version, ref System.ServiceModel.Channels.Message fault) {
            //将异常转换成Soap信息
            if (error is IOException) {
                FaultException<int> exception = new FaultException<int>(123, "IO Exception...");
                System.ServiceModel.Channels.MessageFault mf = exception.CreateMessageFault();
                // Replacing fault changes what the client receives; when it is left as it is, WCF
                // sends its default fault.
                fault = System.ServiceModel.Channels.Message.CreateMessage(version, mf, exception.Action);
            }
        }

        #endregion
    }
}

using System.CodeDom.Compiler;
using System.Security.Permissions;
using System.ServiceModel;
using System.Xml.Serialization;

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[ServiceContract(ConfigurationName = "IContractServer", CallbackContract = typeof(IContractServerCallback), SessionMode = SessionMode.Required)]
public interface IContractServer
{

    [OperationContract(Action = "http://tempuri.org/IContractServer/Test", ReplyAction = "http://tempuri.org/IContractServer/TestResponse")]
    void Test();
}

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
public interface IContractServerCallback
{

    [OperationContract(IsOneWay = true, Action = "http://tempuri.org/IContractServer/Call")]
    void Call(System.DateTime d);
}

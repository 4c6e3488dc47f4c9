using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

[GeneratedCode("System.ServiceModel", "3.0.0.0")]
[DebuggerStepThrough]
public class ContractServerClient : DuplexClientBase<IContractServer>, IContractServer
{
    //
    // 摘要:
    //     Initializes a new instance of the ContractServerClient class
    //     that uses the session in callbackInstance to receive calls from the service.
    //
    //
    // 参数:
    //   callbackInstance:
    //     A System.ServiceModel.InstanceContext that indicates the session in which calls
    //     from the service are received.
    public ContractServerClient(InstanceContext callbackInstance)
        : base(callbackInstance)
    {
    }
    //
    // 摘要:
    //     Initializes a new instance of the ContractServerClient class
    //     that uses the session in callbackInstance to receive calls from the service. The
    //     new instance will be configured using the specified endpoint.
    //
    // 参数:
    //   callbackInstance:
    //     A System.ServiceModel.InstanceContext that indicates the session in which calls
    //     from the service are received.
    //
    //   endpointConfigurationName:
    //     The name of an endpoint element in the configuration file(s) which is loaded for
    //     this proxy. The endpoint element contains the name of a compatible configuration
    //     element and the desired endpoint behavior configuration element.
    public ContractServerClient(InstanceContext callbackInstance, string endpointConfigurationName)
        : base(callbackInstance, endpointConfigurationName)
    {
    }
    //
    // 摘要:
    //     Initializes a new instance of the ContractServerClient class
    //     that uses the session in callbackInstance to receive calls from the service. The
    //     new instance will be configured using the specified endpoint.
    //
    // 参数:
    //   callbackInstance:
    //     A System.ServiceModel.InstanceContext that indicates the session in which calls
    //     from the service are received.
    //
    //   endpointConfigurationName:
    //     The name of an endpoint element in the configuration file(s) which is loaded for
    //     this proxy. The endpoint element contains the name of a compatible configuration
    //     element and the desired endpoint behavior configuration element.
    //
    //   remoteAddress:
    //     The address of the service endpoint.
    public ContractServerClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress)
        : base(callbackInstance, endpointConfigurationName, remoteAddress)
    {
    }
    //
    // 摘要:
    //     Initializes a new instance of the ContractServerClient class
    //     that uses the session in callbackInstance to receive calls from the service.
    //
    // 参数:
    //   callbackInstance:
    //     A System.ServiceModel.InstanceContext that indicates the session in which calls
    //     from the service are received.
    //
    //   endpointConfigurationName:
    //     The name of an endpoint element in the configuration file(s) which is loaded for
    //     this proxy. The endpoint element contains the name of a compatible configuration
    //     element and the desired endpoint behavior configuration element.
    //
    //   remoteAddress:
    //     A System.ServiceModel.EndpointAddress that specifies the address of the service
    //     endpoint.
    public ContractServerClient(InstanceContext callbackInstance, string endpointConfigurationName, EndpointAddress remoteAddress)
        : base(callbackInstance, endpointConfigurationName, remoteAddress)
    {
    }
    //
    // 摘要:
    //     Initializes a new instance of the ContractServerClient class
    //     that uses the session in callbackInstance to receive calls from the service, and
    //     the new instance will attempt to connect using the specified endpoint parameters.
    //
    // 参数:
    //   callbackInstance:
    //     A System.ServiceModel.InstanceContext that indicates the session in which calls
    //     from the service are received.
    //
    //   binding:
    //     The binding with which to make calls to the service.
    //
    //   remoteAddress:
    //     The address of the service endpoint.
    public ContractServerClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
        : base(callbackInstance, binding, remoteAddress)
    {
    }

    public void Test()
    {
        this.Channel.Test();
    }
}

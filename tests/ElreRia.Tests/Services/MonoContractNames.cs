using System.ServiceModel;

// Mono's WCF finds the contract named by an endpoint of App.config by searching the loaded
// assemblies for a type of that name, and it stops at the first assembly that has one. Without
// these, the search reaches the program's assembly, whose WPF types Mono can't load, and no client
// can be created. The program's clients keep their own contracts: only the name is looked up.
namespace LoopRecorderSOAP
{
    [ServiceContract]
    internal interface LoopRecorderSOAPPortType
    {
    }
}

namespace SystemInfoSOAP
{
    [ServiceContract]
    internal interface SystemInfoSOAPPortType
    {
    }
}

/*
 * Fetches metadata over HTTP GET from localhost:8080/myservice, imports its WSDL contracts, and
 * writes C# source for them to ClientProxy.cs in the working directory. The duplex host in
 * WCFTestServer publishes metadata at that address and must be running first.
 */
using System;
using System.Text;
using System.ServiceModel.Description;
using System.IO;
using System.ServiceModel;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace MelviRo.Learn.WCF {
    class PublishClientCode {
        public void PublishClient() {
            Uri address = new Uri("http://localhost:8080/myservice");
            MetadataExchangeClient client = new MetadataExchangeClient(address, MetadataExchangeClientMode.HttpGet);
            MetadataSet meta = client.GetMetadata();
            WsdlImporter importer = new WsdlImporter(meta);
            CodeCompileUnit unit = new CodeCompileUnit();
            CodeDomProvider provider = CodeDomProvider.CreateProvider("CSharp");
            ServiceContractGenerator generator = new ServiceContractGenerator(unit);
            // Every imported contract adds its generated types to the same compile unit, so a
            // single file holds all of them.
            foreach (ContractDescription item in importer.ImportAllContracts()) {
                generator.GenerateServiceContractType(item);
            }
            StringWriter writer = new StringWriter();
            provider.GenerateCodeFromCompileUnit(unit, writer, null);
            string codes = writer.ToString();
            // Encoding.Default is the system's ANSI code page, and any existing ClientProxy.cs is
            // overwritten.
            File.WriteAllText("ClientProxy.cs", codes, Encoding.Default);
        }
    }
}

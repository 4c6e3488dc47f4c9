/*
 * Hosts FileService at localhost:8080/FileService with a streamed BasicHttpBinding in a second
 * AppDomain. In the default domain it then opens a local image and uploads it through a streamed
 * client channel. The server saves the upload under the header name, which differs from the name
 * of the local file that is read.
 */
using System;
using System.ServiceModel;
using System.IO;

namespace MelviRo.Learn.WCF {
    class WCFStream {
        public void RunTest() {
            //Server
            AppDomain.CreateDomain("Server").DoCallBack(delegate() {
                ServiceHost sh = new ServiceHost(typeof(FileService), new Uri[] { new Uri("http://localhost:8080/FileService") });
                //Streamed support to file , text , jpng image
                BasicHttpBinding binding = new BasicHttpBinding();
                binding.TransferMode = TransferMode.Streamed;
                //body Message is more than 65536
                binding.MaxReceivedMessageSize = 10000000;

                sh.AddServiceEndpoint(typeof(IFileService), binding, "");
                sh.Open();                
            });
            //Client
            BasicHttpBinding bb = new BasicHttpBinding();
            bb.TransferMode = TransferMode.Streamed;
            // CreateChannel does not connect; the first Upload call opens the connection.
            IFileService proxy = ChannelFactory<IFileService>.CreateChannel(bb, new EndpointAddress("http://localhost:8080/FileService"));
            using (proxy as IDisposable) {
                FileData file = new FileData();
                file.FileName = "Water lilies.jpg";
                file.FileContent = System.IO.File.Open("Water lilies2.jpg", FileMode.Open);
                try {
                    proxy.Upload(file);
                }
                finally {
                    // Closes the local file whether or not the upload succeeded.
                    file.FileContent.Close();
                }
            }
        }
    }
}

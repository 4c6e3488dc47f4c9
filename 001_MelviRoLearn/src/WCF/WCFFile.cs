/*
 * Defines the streamed upload contract and its service. The file name travels as a SOAP header and
 * the body is a single stream, so WCF can stream it instead of buffering it. Upload copies the
 * stream into an Upload folder under the working directory, 1024 bytes at a time.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace MelviRo.Learn.WCF {
    [MessageContract]
    public class FileData {
        /// <summary>
        /// A streamed body can hold only the stream, so any other data has to go into headers.
        /// </summary>
        [MessageHeader]
        public string FileName;
        [MessageBodyMember]
        public Stream FileContent;
    }
    [ServiceContract]
    public interface IFileService {
        [OperationContract]
        void Upload(FileData file);
    }

    public class FileService : IFileService,IDisposable{
        public void Upload(FileData file) {
            Directory.CreateDirectory("Upload");
            // GetFileName drops any directory part of the client-sent name, so the file lands
            // directly in Upload; an existing file with that name is replaced.
            FileStream fs = new FileStream(Path.Combine("Upload", Path.GetFileName(file.FileName)), FileMode.Create);
            try {
                BinaryWriter bw = new BinaryWriter(fs);
                BinaryReader br = new BinaryReader(file.FileContent);
                // ReadBytes returns a shorter array near the end and an empty one at end of
                // stream. Example: 2500 bytes are read as 1024, 1024, 452, then 0, and writing the
                // empty array changes nothing before the break.
                while (true) {
                    byte[] buffer = br.ReadBytes(1024);
                    bw.Write(buffer);
                    if (buffer.Length <= 0) break;
                } 
            }
            finally {
                fs.Close();
                file.FileContent.Close();
            }

        }

        #region IDisposable 成员

        public void Dispose() {
            Console.WriteLine("Dispose...");
        }

        #endregion
    }
}

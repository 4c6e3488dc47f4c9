/*
 * Runs the built demo executables end to end under mono, feeding their standard input and checking
 * their standard output or the files they write. Start launches a process with its input and
 * output redirected. Finish writes all the input, closes stdin so the program sees end of input,
 * then collects the output and waits for exit. Run combines both, using the repository root as the
 * working directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

//The demos share ports 801, 802 and 8080
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelviRo.Learn.Tests {
    //Runs the built programs under mono as their users do
    public class JobTests {
        /// <summary>
        /// Going up four levels from the test output folder reaches the folder that holds the
        /// numbered demo project directories, as the paths below expect.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        static readonly string MelviRoLearn = Path.Combine(Root, "001_MelviRoLearn/bin/Debug/net48/MelviRoLearn.exe");
        static readonly string Learn = Path.Combine(Root, "002_Learn/bin/Debug/net48/Learn.exe");

        static Process Start(string exe, string job, string workingDirectory) {
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", exe, job));
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.WorkingDirectory = workingDirectory;
            return Process.Start(info);
        }

        static string Finish(Process process, string input) {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            // Reading all the output before WaitForExit stops the child from blocking on a full
            // output pipe while the test waits for it to exit.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        static string Run(string exe, string job, string input) {
            return Finish(Start(exe, job, Root), input);
        }

        static string[] Guids(string output) {
            // Collects each token printed after "GUID is : ", so tests can count how many ids were
            // reported and whether they are all the same.
            return Regex.Matches(output, @"GUID is : (\S+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void RemotingClientAddsUserOnRemoteingServer() {
            Process server = Start(MelviRoLearn, "RemoteingServer", Root);
            string line;
            // Reads server output up to the ready line so the client connects only after the
            // server reports it has started. If the server exits first, the loop ends on null.
            while ((line = server.StandardOutput.ReadLine()) != null && line != "Server is start....") { }
            // Supplies a name, a nickname and then an empty line on the client's standard input.
            string client = Run(Learn, "RemotingClient", "Alice\nAli\n\n");
            // Sends the newline, closes stdin and collects the rest of the server's output, which
            // must record the user the client sent.
            string served = Finish(server, "\n");
            Assert.Contains("Alice is send to server", client);
            Assert.Contains("Alice : Ali is add to server", served);
        }

        [Fact]
        public void RemotingClientWithoutServerPrintsTheFailure() {
            // No server is started here, so the client's connection attempt must fail and the
            // program must still reach its end banner.
            string client = Run(Learn, "RemotingClient", "Alice\nAli\n\n");
            Assert.Contains("Connection refused", client);
            Assert.DoesNotContain("is send to server", client);
            Assert.Contains("================== End ======================", client);
        }

        [Fact]
        public void RemotingTestKeepsOneSingletonAndTheCallContext() {
            string output = Run(MelviRoLearn, "RemotingTest", "\n");
            Assert.Contains("RemoteData in server", output);
            string[] guids = Guids(output);
            // Three GUID lines that share one value show that every call reached the same
            // instance.
            Assert.Equal(3, guids.Length);
            Assert.Single(guids.Distinct());
            Assert.Equal(2, Regex.Matches(output, "Test AppDomain:server").Count);
        }

        [Fact]
        public void RemotingTest2ActivatesOneRemoteObject() {
            string output = Run(MelviRoLearn, "RemotingTest2", "\n");
            Assert.Equal(2, Regex.Matches(output, "RemoteData in server").Count);
            string[] guids = Guids(output);
            Assert.Equal(2, guids.Length);
            Assert.Single(guids.Distinct());
            Assert.Contains("Is IsTransparentProxy : True", output);
        }

        [Fact]
        public void WCFStreamUploadsTheFile() {
            // A fresh temporary folder as the working directory keeps the source copy and the
            // uploaded file apart from the repository and from earlier runs.
            string scratch = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(scratch);
            string source = Path.Combine(scratch, "Water lilies2.jpg");
            File.Copy(Path.Combine(Path.GetDirectoryName(MelviRoLearn), "Water lilies2.jpg"), source);
            Finish(Start(MelviRoLearn, "WCFStream", scratch), "\n");
            Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(Path.Combine(scratch, "Upload/Water lilies.jpg")));
            // The upload lands under Upload with a different name than the source, so no file with
            // the target name should appear directly in the working folder.
            Assert.False(File.Exists(Path.Combine(scratch, "Water lilies.jpg")));
        }
    }
}

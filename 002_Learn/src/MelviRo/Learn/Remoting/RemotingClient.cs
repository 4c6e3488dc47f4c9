/*
 * Sends a user name and nickname, read from the console, to a remote IUserData object at the URL
 * in the UserDataUrl app setting. Reg must run first so that a TCP client channel exists for the
 * proxy.
 */
using System;
using System.Configuration;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using MelviRo.Learn.RemoteInterface;

namespace MelviRo.Learn.Remoting
{
    public class RemotingClient
    {
        public void Reg()
        {
            TcpClientChannel tcpClientChannel = new TcpClientChannel("801", null);
            ChannelServices.RegisterChannel(tcpClientChannel, false);
        }

        public void StartClient()
        {
            // GetObject only builds a proxy, so connection errors show up at the AddUser call.
            IUserData userData = (IUserData)Activator.GetObject(typeof(IUserData), ConfigurationManager.AppSettings["UserDataUrl"]);
            Console.WriteLine("please write you name : ");
            string userName = Console.ReadLine();
            Console.WriteLine("please write you nickname : ");
            string nickName = Console.ReadLine();
            userData.AddUser(userName, nickName);
            Console.WriteLine("{0} is send to server", userName);
        }
    }
}

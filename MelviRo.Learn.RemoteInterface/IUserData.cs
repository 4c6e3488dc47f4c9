namespace MelviRo.Learn.RemoteInterface {
    //Shared by the remoting server (UserData) and its client (RemotingClient)
    public interface IUserData {
        void AddUser(string name, string nickname);
    }
}

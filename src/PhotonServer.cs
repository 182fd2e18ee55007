/*
 * Connects to Photon on start, joins a random room or creates a two-player one, and persists
 * across scene loads. Static flags shared by all instances drive shutdown. Clearing isAllClient
 * makes Update broadcast DisconnectAllClient to every player, including this one, and that clears
 * isServer. The next Update then disconnects, destroys this object and loads the Demo scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhotonServer :MonoBehaviour
{
    /// <summary>
    /// Set true by ConnectServer and OnJoinedRoom, and false by the RPC; while it is false, Update
    /// tears the connection down.
    /// </summary>
    private static bool isServer = false;
    private static bool isAllClient = false;

    const string nextScene = "Demo";

    [SerializeField]
    private PhotonView myPhotonView;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void ServerFinalize()
    {
        Destroy(gameObject);
    }

    void ConnectServer()
    {
        PhotonNetwork.ConnectUsingSettings(null);
        isServer = true;
        Debug.Log("Photon Connnect Process!!");
    }

    void DisconnectServer()
    {
        PhotonNetwork.Disconnect();
        ServerFinalize();
        Debug.Log("Disconnect Server Process");

    }

    void Start()
    {
        ConnectServer();
        Debug.Log("Photon Connnect Process!!");
    }

    void Update()
    {
        if (isAllClient==false)
        {
            // Runs every frame while isAllClient is false, so the RPC is sent repeatedly until the
            // flag changes; PhotonTargets.All makes this client run it too.
            myPhotonView.RPC("DisconnectAllClient",PhotonTargets.All,false);
        }


        if (isServer == false)
        {
            Debug.Log("server finished");
            DisconnectServer();
            Application.LoadLevel(nextScene);
            
        }

    }

    void OnConnectedToPhoton()
    {
        Debug.Log("your Photon Setting : is Checked <Auto-Join Lobby>");
    }

    void OnJoinedLobby()
    {
        PhotonNetwork.JoinRandomRoom();
        Debug.Log("Joined Lobby");
    }

    void OnFailedToConnectToPhoton()
    {
        Debug.Log("Confirm Your Photon Setting!!");
        SceneManager.LoadScene(nextScene);
    }

    void OnPhotonRandomJoinFailed()
    {
        // Fallback when no random room can be joined: opens an unnamed room capped at two players,
        // which then raises OnJoinedRoom.
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 2 }, null);
    }

    void OnJoinedRoom()
    {
        isServer = true;
        isAllClient = true;
        Debug.Log("Joined Room!");
        // Uses the room's player count at join time as this player's ID, so the first joiner gets
        // 1 and the second gets 2.
        PlayerStatus.ID = InRoomPlayerCount();

    }

    void OnConnectionFail()
    {
        SceneManager.LoadScene(nextScene);
    }

    void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
        }
    }

    void OnLeftRoom()
    {
        Debug.Log("Left Player!!");
    }

    // Public methods
  
    public static void ServerConnectFlag(bool isConnect)
    {
        isServer = isConnect;
    }

    public static bool ConfirmServerActive()
    {
        return (isServer & isAllClient);
    }
 
    public static void DisconnectInRoomAllClient()
    {
        isAllClient = false;
    }

    public static bool ConfirmMasterClient()
    {
        return PhotonNetwork.isMasterClient;
    }

    public static int InRoomPlayerCount()
    {
        Room currentRoom = PhotonNetwork.room;
        return currentRoom.PlayerCount;
    }

    public static int ServerPlayerCount()
    {
        return PhotonNetwork.countOfPlayers;
    }

    public static int ServerRoomCount()
    {
        return PhotonNetwork.countOfRooms;
    }    

    public void CreateRoom(string roomName, int playerCount,string password)
    {

        //部屋名の設定
        string newRoomName = roomName;

        //パスワードが空でない場合は、部屋名の後ろに「_」＋「入力されたパスワード」を付け加える
        if (!string.IsNullOrEmpty(password))
        {
            // A password is folded into the name, so room Lobby with password abc becomes
            // Lobby_abc and is hidden from the lobby list; without a password the room is visible.
            newRoomName = newRoomName + "_" + password;
        }

        PhotonNetwork.CreateRoom(
            newRoomName, 
            new RoomOptions() { MaxPlayers = (byte)playerCount, IsVisible = string.IsNullOrEmpty(password) }, 
            null
        );
    }

    public void RandomEnter()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    public static void ShowAllRoom()
    {
        if (PhotonNetwork.GetRoomList().Length == 0)
        {
            Debug.LogWarning("Room Nothing!!");
        }
        else
        {
            foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
            {
                Debug.Log("Room : " + roomInfo.Name + " " + roomInfo.PlayerCount + "/" + roomInfo.MaxPlayers);
            }
        }
    }

    /// <summary>
    /// Invoked by the broadcast in Update; passing false marks every receiving client for
    /// disconnect.
    /// </summary>
    [PunRPC]
    void DisconnectAllClient(bool flag)
    {
        ServerConnectFlag(flag);
    }
}

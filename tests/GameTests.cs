/*
 * Runs the game one frame at a time through Engine, PhotonNetwork and PhotonCloud, with its scenes
 * built by Program, and checks scenes, UI texts, positions and the captured console log. Each test
 * starts from reset static state and sends console output into a StringWriter, so log assertions
 * see everything Debug and the host printed. Helpers run a fixed number of frames, run until a
 * condition holds, press Space for one frame, or spawn a Cat once Program.Start has reached a
 * room. Callbacks arrive a frame after the call that caused them, so most steps run frames before
 * asserting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine and PUN are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game run frame by frame on the stand-ins, its scenes set up by the example's own host.
public class GameTests
{
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        // Clears state a previous test left in the static engine, rooms and pending callbacks
        // before output is redirected.
        Reset();
        Console.SetOut(log);
    }

    static void Reset()
    {
        Engine.Reset();
        // Also clears PhotonNetwork's pending callbacks, room, player and connection state.
        PhotonCloud.Reset();
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    static void RunUntil(Func<bool> done)
    {
        // Stops when done is true or after 5000 frames; nothing fails here, so a condition never
        // met shows only in the asserts that follow.
        for (int i = 0; i < 5000 && !done(); i++) Engine.Frame();
    }

    static void Press()
    {
        // GetKeyDown is true only in a frame where Space is held and was not held the frame
        // before.
        Input.Hold(KeyCode.Space);
        Run(1);
        // One frame with nothing held empties the previous-frame keys, so the next Press counts as
        // a fresh key-down.
        Input.Hold();
        Run(1);
    }

    // a player of this client, in a room
    static GameObject Spawn()
    {
        Program.Start();
        RunUntil(() => PhotonNetwork.inRoom);
        // Goes through the host's prefab pool set by Program.Start, and sets the view's owner to
        // this client's player so the Cat is its own.
        return PhotonNetwork.Instantiate("Prefab/Cat", Vector3.zero, Quaternion.identity, 0);
    }

    [Fact]
    public void ConnectingTextGetsADotEvery30FramesBackToNoneAfterThree()
    {
        MatchingManager matchingManager = new GameObject("MatchingManager").AddComponent<MatchingManager>();
        GameObject textObject = new GameObject("PlayerNumText");
        Text text = textObject.AddComponent<Text>();
        Engine.SetField(textObject.AddComponent<PlayerNumText>(), "matchingManager", matchingManager);
        // After these 29 frames the checks fall on frames 59, 89, 119, 149 and 179, expecting
        // zero, one, two, three and again zero dots.
        Run(29);
        foreach (string shown in new[] { "接続中", "接続中.", "接続中..", "接続中...", "接続中" })
        {
            Run(30);
            Assert.Equal(shown, text.text);
        }
    }

    [Fact]
    public void FirstPlayerCreatesARoomAndTheSecondStartsTheGame()
    {
        Program.Start();
        RunUntil(() => PhotonNetwork.inRoom);
        // One more frame lets Update refresh the player-count text after joining.
        Run(1);
        Assert.Contains("Joined Room!", log.ToString());
        // The first player to join a room gets ID 1 from Room.Add.
        Assert.Equal(1, PlayerStatus.ID);
        Assert.Equal("現在この部屋には1/2人います！", GameObject.Find("PlayerNumText").GetComponent<Text>().text);

        PhotonCloud.AnotherPlayerJoins();
        // The join's callback was queued in an earlier frame, so this frame delivers it, and the
        // scene load requested in it takes effect at the end of the same frame.
        Run(1);
        Assert.Contains("maxturn : 2", log.ToString());
        Assert.Contains("maxRound : 3", log.ToString());
        Assert.Equal("Game", Engine.Scene);
        // Passes only if the server object outlives the load, which destroys each root object not
        // kept.
        Assert.NotNull(GameObject.Find("PhotonServer"));
        PhotonCloud.AnotherPlayerJoins(); // a third finds the room full: two animals
        Assert.Equal(2, PhotonNetwork.room.PlayerCount);
    }

    [Fact]
    public void PlayerWhoComesToAWaitingPlayerJoinsAsID2()
    {
        // No room exists yet, so the other player creates one with no player limit, and this
        // client then joins it as ID 2.
        PhotonCloud.AnotherPlayerJoins();
        Program.Start();
        RunUntil(() => Engine.Scene == "Game");
        Assert.Equal(2, PlayerStatus.ID);
    }

    [Fact]
    public void FailedOrLostConnectionLoadsDemo()
    {
        PhotonCloud.unreachable = true;
        Program.Start();
        // Waits for any scene: a failed connection sends OnFailedToConnectToPhoton one frame after
        // ConnectUsingSettings.
        RunUntil(() => Engine.Scene != null);
        Assert.Contains("Confirm Your Photon Setting!!", log.ToString());
        Assert.Equal("Demo", Engine.Scene);

        Reset();
        Program.Start();
        RunUntil(() => PhotonNetwork.inRoom);
        PhotonCloud.unreachable = true;
        // Service sees the cloud unreachable while connected, disconnects and sends
        // OnConnectionFail, and the Demo load happens in this same frame.
        Run(1);
        Assert.Equal("Demo", Engine.Scene);
    }

    [Fact]
    public void GameRunsTwoTurnsThreeRoundsThenDisconnectsEveryoneAndLoadsDemo()
    {
        Program.Start();
        RunUntil(() => PhotonNetwork.inRoom);
        PhotonCloud.AnotherPlayerJoins();
        RunUntil(() => Engine.Scene == "Game");
        List<string> loads = new List<string>();
        Action<string> host = Engine.SceneLoaded;
        // Records each later load while still letting the host build every Game scene.
        Engine.SceneLoaded = scene => { loads.Add(scene); host(scene); };

        Run(1);
        GameObject rabbit = GameObject.Find("Rabbit");
        Assert.Equal(new Vector3(100, 0, 0), rabbit.transform.position);
        Assert.True(rabbit.GetComponent<PhotonView>().isMine);
        TimeManager timeManager = GameObject.Find("TimeManager").GetComponent<TimeManager>();
        Assert.Equal(4, timeManager.RemainingTimer()); // synced to 5, counted down in the first frame
        // 60 frames at a sixtieth of a second each take one second off the four left.
        Run(60);
        Assert.Equal("Timer : 3", GameObject.Find("TimerUI").GetComponent<Text>().text);
        Run(239);
        Assert.Empty(loads);
        // The next load comes on the 301st frame after the game scene started, not the 300th.
        Run(1);
        Assert.Equal(new[] { "Game" }, loads);
        Run(1);
        Assert.Equal(new Vector3(-100, 0, 0), GameObject.Find("Cat").transform.position);

        RunUntil(() => Engine.Scene == "Demo");
        // The first Game load came before the wrapper was set, so the list holds the remaining
        // five Game loads and then Demo.
        Assert.Equal(new[] { "Game", "Game", "Game", "Game", "Game", "Demo" }, loads);
        Assert.Contains("Round(after) : 3", log.ToString());
        Assert.Contains("server finished", log.ToString());
        Assert.Equal(ConnectionState.Disconnected, PhotonNetwork.connectionState);
        Assert.Null(GameObject.Find("PhotonServer"));
    }

    [Fact]
    public void PlayerMovesWithWAndSSlowsDownWithoutAndTurnsWithTheMouse()
    {
        GameObject player = Spawn();
        Input.Hold(KeyCode.W);
        Run(20);
        PlayerController controller = player.GetComponent<PlayerController>();
        Animator animator = player.GetComponentInChildren<Animator>();
        Assert.Equal(controller.minimumSpeed, animator.GetFloat("MoveSpeed"));
        Assert.Equal(15.5, player.transform.position.z, 3); // away from the camera behind it

        Input.Hold(KeyCode.S);
        Run(30);
        // From z 15.5 back to 4.5 in 30 frames.
        Assert.Equal(controller.maximumSpeed, animator.GetFloat("MoveSpeed"));
        Assert.Equal(4.5, player.transform.position.z, 3); // back toward it

        Input.Hold();
        Input.mouseX = 27; // 27 * 1/60 s * 200 = 90°
        Run(1);
        // With no key held the speed value is three tenths of the maximum.
        Assert.Equal(0.3f * controller.maximumSpeed, animator.GetFloat("MoveSpeed"), 3);
        Assert.Equal(1, player.transform.forward.x, 3);
        Vector3 camera = GameObject.Find("Main Camera").transform.position - player.transform.position;
        // The camera's local offset (0, 2, -5), turned 90° with the player, lies along -x.
        Assert.Equal(-5, camera.x, 3);
        Assert.Equal(0, camera.z, 3);

        GameObject other = PhotonNetwork.Instantiate("Prefab/Rabbit", new Vector3(10, 0, 0), Quaternion.identity, 0);
        // Set before any frame runs, so the Rabbit's components see an owner other than this
        // client (ID 1) from their first Awake and Start.
        other.GetComponent<PhotonView>().ownerId = 2;
        Input.Hold(KeyCode.W);
        Run(5);
        Assert.Equal(new Vector3(10, 0, 0), other.transform.position);
        Assert.False(other.GetComponentInChildren<Camera>().gameObject.activeSelf);
        Assert.False(other.GetComponentInChildren<AudioListener>().gameObject.activeSelf);
        Assert.Null(other.GetComponent<PlayerController>());
    }

    [Fact]
    public void SpacePicksTheNearestCheeseInFrontAndPutsItDownCountedOnlyNearTheBase()
    {
        GameObject player = Spawn();
        PlayerController controller = player.GetComponent<PlayerController>();
        // One cheese behind the player and one ahead at z 3, both expected to be out of reach.
        Program.Tagged("Cheese", new Vector3(0, 0, -0.5f)).AddComponent<Cheese>();
        Program.Tagged("Cheese", new Vector3(0, 0, 3)).AddComponent<Cheese>();
        CheeseBase cheeseBase = Program.Tagged("CheeseBase", new Vector3(0, 0, 5)).AddComponent<CheeseBase>();
        Press();
        Assert.Equal(1, controller.maximumSpeed); // behind and too far: none taken

        Program.Tagged("Cheese", new Vector3(0.3f, 0, 0.95f)).AddComponent<Cheese>();
        // Nearer than the other front cheese: about 0.949 from the player against about 0.996.
        Transform cheese = Program.Tagged("Cheese", new Vector3(0, 0.3f, 0.9f)).transform;
        cheese.gameObject.AddComponent<Cheese>();
        Press();
        Assert.Equal(player.transform, cheese.parent);
        // Carrying halves both speed limits.
        Assert.Equal(0.5f, controller.maximumSpeed);
        Assert.Equal(-0.5f, controller.minimumSpeed);

        Input.Hold(KeyCode.W);
        Run(10);
        // The carried cheese keeps its 0.9 offset in front as the player walks.
        Assert.Equal(0.9, cheese.position.z - player.transform.position.z, 3);
        Input.Hold(KeyCode.Space);
        Run(1);
        Assert.Null(cheese.parent);
        // Putting it down keeps its height and offset; the base at z 5 is near enough for it to be
        // counted.
        Assert.Equal(0.3f, cheese.position.y);
        Assert.Equal(0.9, cheese.position.z - player.transform.position.z, 3);
        Assert.Equal(1, cheeseBase.CheeseCount);
        Assert.Contains("CheeseCount is 1", log.ToString());
        Assert.Equal(1, controller.maximumSpeed);

        Input.Hold();
        Run(1);
        Press();
        Input.Hold(KeyCode.S);
        Run(10);
        Press();
        Assert.Null(cheese.parent);
        // After it is picked up again and put down away from the base the count is back to 0.
        Assert.Equal(0, cheeseBase.CheeseCount);
    }

    [Fact]
    public void RoomCallsCreateEnterShowCountAndTellTheMaster()
    {
        // Runs before any connection, when the cloud has no rooms.
        PhotonServer.ShowAllRoom();
        Assert.Contains("Room Nothing!!", log.ToString());
        PhotonServer server = Program.Server();
        RunUntil(() => PhotonNetwork.inRoom);

        // leaves, and comes back to the lobby unheard by the server (it would join a random room)
        void Lobby()
        {
            PhotonNetwork.Disconnect();
            // With the server inactive, Behaviours skips it, so it hears none of the lobby
            // callbacks.
            server.gameObject.SetActive(false);
            PhotonNetwork.ConnectUsingSettings(null);
            Run(2);
            server.gameObject.SetActive(true);
        }

        Lobby();
        server.RandomEnter();
        Run(2);
        Assert.True(PhotonNetwork.inRoom); // none to join: the server made one
        Assert.Equal(1, PhotonServer.ServerRoomCount());

        Lobby();
        server.CreateRoom("room", 4, "pw");
        Run(2);
        // The password is joined to the room name with an underscore.
        Assert.Equal("room_pw", PhotonNetwork.room.Name);
        Assert.Equal(4, PhotonNetwork.room.MaxPlayers);
        PhotonServer.ShowAllRoom();
        Assert.DoesNotContain("room_pw", log.ToString()); // the password is not listed in the lobby

        Lobby();
        server.CreateRoom("room", 4, "");
        Run(2);
        Assert.Equal("room", PhotonNetwork.room.Name);
        Assert.True(PhotonServer.ConfirmMasterClient());
        PhotonCloud.AnotherPlayerJoins();
        // The other player lands in this room, the only one left, since each room left empty was
        // removed.
        Assert.Equal(2, PhotonServer.ServerPlayerCount());
        Assert.Equal(1, PhotonServer.ServerRoomCount());
        PhotonServer.ShowAllRoom();
        Assert.Contains("Room : room 2/4", log.ToString());

        Lobby();
        // The other player stayed in the room this client left, so it is now first in the list and
        // this client rejoins as a non-master.
        server.RandomEnter();
        Run(2);
        Assert.Equal("room", PhotonNetwork.room.Name);
        Assert.False(PhotonServer.ConfirmMasterClient());
    }
}

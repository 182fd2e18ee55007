// The start: a console program that plays the host's part (the Unity editor and player) and no more. Scenes and
// prefabs are engine assets that are not written: the matching scene, the "Game" scene on each load and the
// Cat/Rabbit prefabs are set up here in code. Standard input, a line at a time: [frames] [keys held: W S Space]
// [mouse=X], or `join` (another player comes through the cloud), or `offline` (the cloud becomes unreachable).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Program : IPunPrefabPool
{
    const float walkSpeed = 1.0f;
    static readonly Dictionary<Text, string> texts = new Dictionary<Text, string>();

    public static void Main()
    {
        Start();
        string line;
        while (Engine.Scene != "Demo" && (line = Console.ReadLine()) != null)
        {
            if (line == "join")
            {
                PhotonCloud.AnotherPlayerJoins();
                continue;
            }
            if (line == "offline")
            {
                PhotonCloud.unreachable = true;
                continue;
            }
            int frames = 1;
            List<KeyCode> keys = new List<KeyCode>();
            Input.mouseX = 0;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (word.StartsWith("mouse=")) Input.mouseX = float.Parse(word.Substring(6), CultureInfo.InvariantCulture);
                else if (int.TryParse(word, out int count)) frames = count;
                else keys.Add(Enum.Parse<KeyCode>(word));
            }
            Input.Hold(keys.ToArray());
            for (int i = 0; i < frames && Engine.Scene != "Demo"; i++)
            {
                Engine.Frame();
                foreach (Text text in texts.Keys.Where(t => t && t.text != texts[t]).ToList())
                {
                    Console.WriteLine("[" + text.gameObject.name + "] " + (texts[text] = text.text));
                }
            }
        }
    }

    public static void Start()
    {
        PhotonNetwork.PrefabPool = new Program();
        Engine.SceneLoaded = scene =>
        {
            Console.WriteLine("[Scene] " + scene);
            if (scene == "Game") Game();
        };
        Matching();
    }

    public static PhotonServer Server()
    {
        GameObject server = new GameObject("PhotonServer");
        PhotonServer photonServer = server.AddComponent<PhotonServer>();
        Engine.SetField(photonServer, "myPhotonView", server.AddComponent<PhotonView>());
        return photonServer;
    }

    public static void Matching()
    {
        Server();
        MatchingManager matchingManager = new GameObject("MatchingManager").AddComponent<MatchingManager>();
        Engine.SetField(UIText("PlayerNumText").gameObject.AddComponent<PlayerNumText>(), "matchingManager", matchingManager);
    }

    // players face +z from x = -100 and x = 100, each with a cheese in front; the base lies between them
    public static void Game()
    {
        GameObject time = new GameObject("TimeManager");
        TimeManager timeManager = time.AddComponent<TimeManager>();
        Engine.SetField(timeManager, "MyPhotonView", time.AddComponent<PhotonView>());
        Engine.SetField(new GameObject("GameManager").AddComponent<GameManager>(), "timeManager", timeManager);
        Text timeText = UIText("TimerUI");
        TimerUI timerUI = timeText.gameObject.AddComponent<TimerUI>();
        Engine.SetField(timerUI, "timeManager", timeManager);
        Engine.SetField(timerUI, "timeText", timeText);
        GameObject cheeseBase = Tagged("CheeseBase", new Vector3(0, 0, 1));
        cheeseBase.AddComponent<BoxCollider>();
        cheeseBase.AddComponent<CheeseBase>();
        Tagged("Cheese", new Vector3(-100, 0, 2)).AddComponent<Cheese>();
        Tagged("Cheese", new Vector3(100, 0, 2)).AddComponent<Cheese>();
    }

    public static GameObject Tagged(string tag, Vector3 position)
    {
        GameObject tagged = new GameObject(tag) { tag = tag };
        tagged.transform.position = position;
        return tagged;
    }

    static Text UIText(string name)
    {
        Text text = new GameObject(name).AddComponent<Text>();
        texts[text] = null;
        return text;
    }

    // the prefabs "Prefab/Cat" and "Prefab/Rabbit": the player, its camera behind it and its model
    public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
    {
        GameObject player = new GameObject(prefabId.Substring(prefabId.IndexOf('/') + 1));
        player.transform.position = position;
        player.transform.rotation = rotation;
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<TakeCheese>();
        controller.maximumSpeed = walkSpeed;
        controller.minimumSpeed = -walkSpeed;
        GameObject view = new GameObject("Main Camera");
        view.transform.SetParent(player.transform);
        view.transform.localPosition = new Vector3(0, 2, -5);
        Engine.SetField(controller, "myRigid", player.AddComponent<Rigidbody>());
        Engine.SetField(controller, "myAudioListener", view.AddComponent<AudioListener>());
        Engine.SetField(controller, "myPV", player.AddComponent<PhotonView>());
        Engine.SetField(controller, "myView", view.AddComponent<Camera>());
        new GameObject("Model").AddComponent<Animator>().transform.SetParent(player.transform);
        return player;
    }

    public void Destroy(GameObject gameObject) => GameObject.Destroy(gameObject);
}

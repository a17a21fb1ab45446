// The scene as Unity would load it: the game's objects with their serialized fields, pointed at the
// stand-in servers, then woken. Also delivers the host's inputs and reads back what the screen shows.
using System.Linq;
using com.dalbetra.game;
using Project.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scene's objects, keeps references to the ones the host drives or reads, and turns
/// text commands into calls on them.
/// </summary>
public sealed class GameScene
{
    /// <summary>One avatar per name in CharacterActivation.CheckSelectedAvatar, the owned "chicken" at the front.</summary>
    public static readonly string[] Avatars = ("chicken,sun,apple,orange,strawberry,tomato,fox,ladybug,lion,seal,pig,mouse,tiger,bear,"
        + "monkey,koala,puppy,kitten,panda,unicorn,pitchy,tenny,volly,footy,snooky,bowly,spaldy,rock,earth,nut,raspberry,"
        + "blueberry,praline,bomb,magic ball,disco,watermelon,mango,lemon").Split(',');

    public Server_Miririo Server;
    public Plugin_Miririo Plugin;
    public CharactersScroller Scroller;
    public CharacterActivation Carousel;
    public SelectorScript Selector;
    /// <summary>
    /// Colored is the shader for the announcement picture and every avatar's material. Both shaders
    /// are also handed to CharacterActivation.
    /// </summary>
    public Shader Colored = new Shader("Colored"), Grayscale = new Shader("Grayscale");
    public Text Name, Price, Rank, Percent;
    public MeshRenderer AnnouncementPicture;

    /// <summary>
    /// Each call creates a new GameObject with one component of type T, so a repeated name still
    /// gives a separate object.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>Builds the objects and sets their fields; EngineLoop.Load then wakes them.</summary>
    public static GameScene Build(GameServers servers)
    {
        var s = new GameScene();
        var serverObject = new GameObject("Server");
        s.Server = serverObject.AddComponent<Server_Miririo>();
        s.Server.Version = "1.0";
        s.Server.CurrentChannel = "official";
        s.Server.LogShow = true;
        s.Server.serverlocal = servers.Url + "/serverlocal";
        s.Server.time = servers.Url + "/time";
        s.Server.exchange = servers.Url + "/exchange";
        // The score address keeps a trailing "?". GameServers reads mac and score from the query
        // string of /score.
        s.Server.UpLoadSocreWeb = servers.Url + "/score?";
        // The socket points at loopback on the port GameServers' TcpListener was given.
        // NetworkInstance on the same object gets this same JFSocket, so its requests share that
        // one lazily opened connection.
        s.Server.mJFsocket = serverObject.AddComponent<JFSocket>().Set("_host", "127.0.0.1").Set("_port", servers.SocketPort);
        serverObject.AddComponent<NetworkInstance>().Set("_socket", s.Server.mJFsocket);

        // MainActivity answers through GameObject.Find on MainActivity.UnityObject, then
        // SendMessage, so this object must carry exactly that name.
        s.Plugin = Add<Plugin_Miririo>(MainActivity.UnityObject);
        // With a zero wait, the splash coroutine sets SplashScreenManager.isspalshfinished within
        // the first frames.
        Add<SplashScreenManager>("Splash").Set("_showSeconds", 0f);
        Add<DebugCanvas>("DebugCanvas").Set("_result", Add<Text>("Result")).Set("_nextScene", "menu");
        s.AnnouncementPicture = Add<MeshRenderer>("AnnouncementPicture");
        s.AnnouncementPicture.material = new Material(s.Colored);
        Add<Announcement>("Announcement").Set("_picture", s.AnnouncementPicture);
        s.Rank = Add<Text>("Rank");
        s.Percent = Add<Text>("Percent");
        Add<EndGameScript>("EndGame").Set("_rank", s.Rank).Set("_percent", s.Percent);
        // SFXControllerScript picks an effect by its object's name, so these objects are named
        // "play" and "select".
        Add<SFXControllerScript>("SFX").Set("_effects", new[] { Add<AudioSource>("play"), Add<AudioSource>("select") });
        Add<IAPpay>("IAPpay");
        // While no "Coins" value is saved, the balance reads as this 300.
        Add<GameStateSingleton>("GameState").Set("_startingCoins", 300);

        var root = new GameObject("Carousel");
        s.Scroller = root.AddComponent<CharactersScroller>().Set("_rotatorRadius", 20f);
        // Avatars become children of the root in array order. CharactersScroller places child i at
        // angle 2π(i - front)/count, so "chicken" at index 0 stands at the front point (0, 0, -20)
        // while front is 0.
        foreach (var id in Avatars)
        {
            // The object's name is the avatar id that GameStateSingleton keys purchases on and
            // that Status reports as front.
            var avatar = new GameObject(id);
            avatar.transform.SetParent(root.transform);
            // Each avatar gets its own Material, so no two avatars share one.
            avatar.AddComponent<MeshRenderer>().material = new Material(s.Colored) { mainTexture = new Texture2D(1, 1) };
            avatar.AddComponent<AudioSource>();
            avatar.AddComponent<CharacterAvatar>();
            avatar.AddComponent<TapAvatarScript>();
        }
        s.Selector = Add<SelectorScript>("Selector");
        s.Name = Add<Text>("Name");
        s.Price = Add<Text>("Price");
        // Every id maps to itself, so the name CharacterActivation shows equals the id.
        var names = Avatars.Select(id => new AvatarData.Entry { Id = id, Name = id }).ToArray();
        // The serialized fields are set here, before EngineLoop.Load calls Awake, as a scene load
        // would do.
        s.Carousel = root.AddComponent<CharacterActivation>()
            .Set("_coloredShader", s.Colored).Set("_grayscaleShader", s.Grayscale).Set("_selector", s.Selector)
            .Set("_avatar", Add<AvatarData>("AvatarData").Set("_entries", names))
            .Set("_name", s.Name).Set("_price", s.Price).Set("_purchaser", Add<PurchaserScript>("Purchaser"));
        s.Carousel.BuyButton = Add<Button>("Buy");
        s.Carousel.SelectButton = Add<Button>("Select");
        s.Carousel.Roseta = Add<Animator>("Roseta");
        // The object is created with a RectTransform component, so its transform can be cast to
        // RectTransform.
        s.Carousel.LoaderVigniete = (RectTransform)new GameObject("LoaderVigniete", typeof(RectTransform)).transform;
        return s;
    }

    /// <summary>Delivers one command and runs frames until what it started has ended; false for an unknown one.</summary>
    public bool Apply(string command)
    {
        // The command splits into at most two parts, so "code" keeps any spaces in its text. For
        // "score 12", argument is "12"; a bare word gives an empty argument.
        string[] words = command.Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : string.Empty;
        switch (words[0])
        {
            case "left": Scroller.TurnLeft(); break;
            case "right": Scroller.TurnRight(); break;
            // The avatar at the front gets OnMouseDown, which reaches its TapAvatarScript as a
            // click would.
            case "tap": CharacterActivation._currentSelectedAvatar.gameObject.SendMessage("OnMouseDown"); break;
            case "back": Carousel.Back(); break;
            case "code":
                // MainActivity.Exchange sends TypedCode back as the typed text, so TypedCode is
                // set before the exchange starts.
                MainActivity.TypedCode = argument;
                Plugin_Miririo.Exchange();
                break;
            case "score":
                // The same score goes to both upload methods. GameServers ranks HTTP and socket
                // uploads in separate tables.
                Server.UploadSorce(int.Parse(argument));
                Server.UploadSorceToServer(int.Parse(argument));
                break;
            case "login": Plugin.TencentLogin(int.Parse(argument)); break;
            case "logout": Plugin.TencentLoginOut(); break;
            // An unknown word returns before any frame runs, so the scene stays as it was.
            default: return false;
        }
        // Frames run until 60 in a row pass with no coroutine running, so the turns, requests and
        // replies this command started finish before Status reads the screen.
        EngineLoop.RunUntilIdle();
        return true;
    }

    public string Status()
    {
        // Status returns one line of key=value pairs, where "-" marks no front avatar, no active
        // button or no loaded scene.
        var front = CharacterActivation._currentSelectedAvatar;
        // When both buttons are active, "Buy" is reported.
        string button = Carousel.BuyButton.gameObject.activeSelf ? "Buy" : Carousel.SelectButton.gameObject.activeSelf ? "Select" : "-";
        return "front=" + (front == null ? "-" : front.name) + " name=" + Name.text + " price=" + Price.text + " button=" + button
            + " coins=" + GameStateSingleton.Instance.Coins + " scene=" + (SceneManager.LoadedScene ?? "-")
            + " result=" + DebugCanvas.resultstring + " rank=" + Server_Miririo.Rank + " percent=" + Server_Miririo.Parcent
            + " reward=" + Server_Miririo.reward_type + "/" + Server_Miririo.reward_num;
    }
}

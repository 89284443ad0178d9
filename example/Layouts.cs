// The scenes' layouts, written in code in place of the editor's scene files: the objects each scene
// holds, with the scripts' public and [SerializeField] fields wired as the scene wires them, before Awake.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Layouts
{
    /// <summary>
    /// Each entry builds one scene: Engine.Load runs it after destroying what was not kept, then
    /// sends Awake to every object it created, so the fields set here are in place by then.
    /// </summary>
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["MainMenu"] = () =>
        {
            // Every scene makes its own analytics object; in MainMenu it also carries the
            // GAHelperSingelton and GAMainMenu scripts.
            var ga = GoogleAnalytics();
            ga.gameObject.AddComponent<GAHelperSingelton>();
            ga.gameObject.AddComponent<GAMainMenu>().googleAnalytics = ga;
            var menu = Add<MainMenu>("MainMenu");
            menu.googleAnalytics = ga;
            menu._atmLogo = Add<Image>("ATMLogo");
            menu._simLogo = Add<Image>("SimLogo");
            menu._bar = Add<Image>("Bar");
            menu._play = WithSound<Button>("Play", "0");
            menu._sound = WithSound<Button>("Sound", "1");
            menu._moreFun = WithSound<Button>("MoreFun", "2");
            menu._soundOFF = WithSound<Button>("SoundOFF", "1");
            // The music object carries BGSoundSingleton; the tests expect a single BGSound after
            // MainMenu is loaded again.
            Add<AudioSource>("BGSound").gameObject.AddComponent<BGSoundSingleton>();
            var rateus = Add<Rateus>("Rateus");
            // The rating image sits on the Rateus object itself.
            rateus.rateus = rateus.gameObject.AddComponent<Image>();
        },
        ["SelectionScene"] = () =>
        {
            var selection = Add<SelectionScene>("SelectionScene");
            selection.googleAnalytics = GoogleAnalytics();
            selection._pinLabel = Add<Text>("PinLabel");
            selection._currentBalance = Add<Text>("Balance");
            selection._backButton = WithSound<Button>("Back", "0");
            selection._bankButton = WithSound<Button>("Bank", "1");
        },
        ["ApplyCardScene"] = () =>
        {
            var apply = Add<ApplyCard>("ApplyCard");
            apply.googleAnalytics = GoogleAnalytics();
            apply._card = WithSound<Image>("Card");
            // The card starts below its rest; the tests expect it at local y 0 after about a
            // second.
            apply._card.transform.localPosition = new Vector3(0, -8, 0);
            // Next and EnterName start inactive, so Find and frames skip them until a script shows
            // them.
            apply._nextButton = Add<Button>("Next", false);
            apply._enterNameImage = Add<Image>("EnterName", false);
            apply._enterPINImage = Add<Image>("EnterPIN");
            apply.musicManager = Add<MusicManager>("MusicManager");
        },
        ["ChoosePinScene"] = () =>
        {
            var choose = Add<ChoosePin>("ChoosePin");
            choose.googleAnalytics = GoogleAnalytics();
            choose._card = WithSound<Image>("Card");
            choose._enterPINImage = Add<Image>("EnterPIN");
            choose._pinLabel = Add<Text>("PinLabel");
        },
        ["WithdrawMoneyScene"] = () =>
        {
            var withdraw = Add<WithdrawMoney>("WithdrawMoney");
            withdraw.googleAnalytics = GoogleAnalytics();
            withdraw._currentBalance = Add<Text>("Balance");
            withdraw.audio_btnClick = withdraw.gameObject.AddComponent<AudioSource>();
            // The note points back at this scene's script, which adds the note's amount to the
            // balance.
            Add<CashDollar>("Cash")._wdMoneyDelegate = withdraw;
        },
        ["GameScene"] = () =>
        {
            // Tagged MainCamera so that Camera.main finds it.
            var camera = WithSound<Camera>("Main Camera", "MainCamera");
            camera.transform.position = new Vector3(0, 0, -10);
            var move = camera.gameObject.AddComponent<MoveCameraScript>();
            // Set reaches only non-public fields, so each of these names must be a non-public
            // field of MoveCameraScript.
            Set(move, "ButtonMoveNext", Add<Button>("Next", false).gameObject);
            Set(move, "ButtonMovePrev", Add<Button>("Previous", false).gameObject);
            Set(move, "NoCoinsDialog", Add<Image>("NoCoins", false).gameObject);
            Set(move, "CoinUI", Add<Text>("Coins"));
            Set(move, "Characters", new[] { "Boy", "Girl", "Grandpa" }.Select(name =>
            {
                // Characters are prefabs: they get no frames and Find never sees them.
                var character = Prefab(name);
                character.AddComponent<Animator>();
                character.AddComponent<CharacterScript>();
                return character;
            }).ToArray());
            // SetParent keeps the cart at world (0,0,0), so it gets local (0,0,10); the local
            // offset then puts it at world (0,-3,0) under the camera at z -10.
            var cart = new GameObject("Cart") { tag = "Cart" };
            cart.transform.SetParent(camera.transform);
            cart.transform.localPosition = new Vector3(0, -3, 10);
            Add<ParticleSystem>("CartParticles").transform.SetParent(cart.transform);
            // Two shelves: Milk priced 20 at x -4 and Teddy priced 300 at x 4, each holding its
            // item prefab; instantiating one gives an object named, for example, MilkItem(Clone).
            foreach (var (name, price, x) in new[] { ("Milk", 20, -4f), ("Teddy", 300, 4f) })
            {
                var item = Prefab(name + "Item");
                Set(item.AddComponent<ShopItemScript>(), "Price", price);
                // bounds is a field, so its size can be set in place; the item is 1 by 1 unit.
                item.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1, 1, 0);
                item.AddComponent<AudioSource>();
                var shelf = Add<GoodCoinScript>(name);
                Set(shelf, "ShopItem", item);
                shelf.transform.position = new Vector3(x, 1, 0);
            }
            // Layer n sits at z -n.
            Add<Parallaxing>("Parallaxing").backgrounds = new[] { 1, 2, 3 }.Select(depth =>
            {
                var layer = new GameObject("Background" + depth).transform;
                layer.position = new Vector3(0, 0, -depth);
                return layer;
            }).ToArray();
            // Its Awake sets EventSystem.current.
            Add<EventSystem>("EventSystem");
        },
        ["ToysScene"] = () =>
        {
            var toys = Add<ToysScene>("ToysScene");
            toys.googleAnalytics = GoogleAnalytics();
            toys._currentBalance = Add<Text>("Balance");
            toys._toysDialouge = Add<Image>("NoMoneyDialog", false);
            toys.audio_btnClick = toys.gameObject.AddComponent<AudioSource>();
            toys.audio_toySelection = toys.gameObject.AddComponent<AudioSource>();
            Add<ToyAnimEndDelegate>("Toy")._toySceneObj = toys;
        },
    };

    /// <summary>
    /// The new GameObject registers itself in Engine.objects; an inactive one stays there, but
    /// Find, Frame and the scene line pass it over.
    /// </summary>
    static T Add<T>(string name, bool active = true) where T : Component, new()
    {
        var g = new GameObject(name);
        g.SetActive(active);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// Adds an AudioSource and a tag, which is "Untagged" unless one is given.
    /// </summary>
    static T WithSound<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        var c = Add<T>(name);
        c.gameObject.tag = tag;
        c.gameObject.AddComponent<AudioSource>();
        return c;
    }

    static GoogleAnalyticsV4 GoogleAnalytics() => Add<GoogleAnalyticsV4>("GoogleAnalyticsV4");

    /// <summary>
    /// Only non-public instance fields are found; a wrong or public name gives null and a
    /// NullReferenceException from the layout.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    // An object outside the scene, as a prefab is.
    public static GameObject Prefab(string name)
    {
        // Leaving Engine.objects at once means Load never destroys it, so it outlives scene
        // changes; Instantiate can still copy it into the scene.
        var g = new GameObject(name);
        Engine.objects.Remove(g);
        return g;
    }
}

/*
 * Drives the game only through Host.Run command lines, then checks the active scene, objects found
 * by name, PlayerPrefs and the printed log. Each test gets a new GameTests instance, whose
 * constructor resets the static Engine state and points the console at its own StringWriter, so
 * lines from Host, Debug.Log and the stubs all land in output. Run returns everything printed
 * since the test began, not only what its own lines printed. Because Engine and Console are shared
 * statics, the assembly attribute turns parallel runs off. A wait covers whole 0.02 s frames, so
 * timing checks sit on either side of a script's delay.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes from the example's layouts through the host's commands.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Clears objects, timers, prefs, frames and the platform left by an earlier test before
        // anything runs.
        Engine.Reset();
        Console.SetOut(output);
    }

    string Run(params string[] lines)
    {
        foreach (var line in lines)
            Host.Run(line);
        return output.ToString();
    }

    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Throws a NullReferenceException when the object is missing, inactive or has no Text.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    static string Scene => SceneManager.GetActiveScene().name;

    static int Balance => PlayerPrefs.GetInt("currentBalance", 0);

    /// <summary>
    /// Matches the name Instantiate gives a top-level copy; SingleOrDefault throws if two exist.
    /// </summary>
    static GameObject Clone(string name) => Engine.objects.SingleOrDefault(g => g.name == name + "(Clone)");

    [Fact]
    public void StartSetsUpTheMenuAndKeepsOneMusicOnReturn()
    {
        // Set to the other orientation first, so the check below proves the scene changes it.
        Screen.orientation = ScreenOrientation.Landscape;
        // wait 0.1 runs five frames after the load's own first frame.
        var log = Run("load MainMenu", "wait 0.1");
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        Assert.Contains("Heyzap banner shown at the bottom", log);
        Assert.Contains("Unity Ads initialised", log);
        Assert.Contains("LogScreen Main Menu", log);
        Assert.Contains("DispatchHits", log);
        Assert.Contains("StartSession", log);
        var music = Find("BGSound").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.NotNull(Find("Sound"));
        Assert.Null(Find("SoundOFF"));

        // Play, then back from the selection screen to the menu; the kept music and analytics
        // helper must not be doubled, and the same AudioSource instance must survive.
        Run("call MainMenu.mainMenuButtonClickevent 0", "wait 0.2", "call SelectionScene.buttonClick 0", "wait 0.2");
        Assert.Equal("MainMenu", Scene);
        Assert.Single(Engine.objects, g => g.name == "BGSound");
        Assert.Single(Engine.objects, g => g.GetComponent<GAHelperSingelton>() != null);
        Assert.Same(music, Find("BGSound").GetComponent<AudioSource>());
        GAHelperSingelton.getInstance().logScreen("Again");
        Assert.Contains("LogScreen Again", output.ToString());
    }

    [Fact]
    public void MenuStartsSilentWhenSoundWasSwitchedOff()
    {
        // Stored before the load so the menu's first frame reads it.
        PlayerPrefs.SetInt("isSoundEnable", 0);
        Run("load MainMenu", "wait 0.1");
        Assert.False(Find("BGSound").GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Find("SoundOFF"));
        Assert.Null(Find("Sound"));
    }

    [Fact]
    public void SoundSwitchFlipsMusicButtonsAndClicks()
    {
        Run("load MainMenu", "wait 0.1");
        var music = Find("BGSound").GetComponent<AudioSource>();
        // A prefab source, so no scene script sees it; only MusicManager.playSound touches it.
        var click = Layouts.Prefab("Click").AddComponent<AudioSource>();
        // Sound starts on, so the first press switches it off and the second switches it back on.
        foreach (var on in new[] { false, true })
        {
            Run("call MainMenu.mainMenuButtonClickevent 1");
            // The default of 1 counts a missing key as sound on.
            Assert.Equal(on ? 1 : 0, PlayerPrefs.GetInt("isSoundEnable", 1));
            Assert.Equal(on, music.isPlaying);
            Assert.Equal(on, Find("Sound") != null);
            Assert.Equal(!on, Find("SoundOFF") != null);
            MusicManager.playSound(click);
            Assert.Equal(on, click.isPlaying);
        }
    }

    [Fact]
    public void LinksOpenTheStoreAndRateusHides()
    {
        var log = Run("load MainMenu", "wait 0.1", "call MainMenu.mainMenuButtonClickevent 2", "call MainMenu.mainMenuButtonClickevent 3",
            "call MainMenu.OpenSMGC", "call Rateus.rateusButtonAction 0");
        Assert.Contains("OpenURL market://search?q=pub:Sample+Publisher", log);
        Assert.Contains("LogScreen More Apps", log);
        Assert.Contains("LogScreen Rate Us", log);
        Assert.Contains("OpenURL market://details?id=com.example.supermarket.cashier.girl.pro", log);
        // Splitting on the text and subtracting one counts its occurrences: two here.
        Assert.Equal(2, log.Split("OpenURL market://details?id=com.example.atmlearning").Length - 1);
        Assert.Null(Find("Rateus"));
    }

    [Theory]
    [InlineData(RuntimePlatform.WebGLPlayer, "0", 2)]
    [InlineData(RuntimePlatform.IPhonePlayer, "0", 0)]
    [InlineData(RuntimePlatform.Android, "1", 1)]
    public void LinksFollowThePlatformAndRateusOpensOnlyOnTagZero(RuntimePlatform platform, string rateusTag, int urls)
    {
        Application.platform = platform;
        var log = Run("load MainMenu", "wait 0.1", "call MainMenu.mainMenuButtonClickevent 3", "call Rateus.rateusButtonAction " + rateusTag);
        // Counts OpenURL lines: two on WebGL, none on iPhone, and one on Android with a tag other
        // than 0.
        Assert.Equal(urls, log.Split("OpenURL").Length - 1);
        Assert.DoesNotContain(platform == RuntimePlatform.WebGLPlayer ? "market://" : "http://", log);
        Assert.Contains("LogScreen Rate Us", log);
        Assert.Null(Find("Rateus"));
    }

    [Fact]
    public void PlayOpensTheSelectionScreenAndItsChoices()
    {
        PlayerPrefs.SetInt("currentBalance", 700);
        // 0.08 s is four frames after the call and the scene is still the menu; two more frames
        // switch it.
        Run("load MainMenu", "wait 0.1", "call MainMenu.mainMenuButtonClickevent 0", "wait 0.08");
        Assert.Equal("MainMenu", Scene);
        // log holds the whole output so far, so these Contains checks also see earlier lines.
        var log = Run("wait 0.04");
        Assert.Equal("SelectionScene", Scene);
        Assert.Equal("700", Text("Balance"));
        Assert.Equal("", Text("PinLabel"));
        Assert.Contains("Unity Ads video shown", log);
        Assert.Contains("LogScreen Selection Scene", log);

        log = Run("call SelectionScene.buttonClick 2", "wait 0.2");
        Assert.Contains("Heyzap interstitial shown", log);
        Assert.Equal("GameScene", Scene);
    }

    [Theory]
    [InlineData("0", "MainMenu")]
    [InlineData("1", "ApplyCardScene")]
    [InlineData("3", "WithdrawMoneyScene")]
    [InlineData("4", "SelectionScene")]
    public void SelectionTagsPickTheScene(string tag, string scene)
    {
        // The load is applied before its Run returns, so the call reaches the new scene's script;
        // tag 4 ends on SelectionScene again.
        Run("load SelectionScene", "call SelectionScene.buttonClick " + tag, "wait 0.2");
        Assert.Equal(scene, Scene);
    }

    [Theory]
    [InlineData("1", "ChoosePinScene")]
    [InlineData("0", "SelectionScene")]
    public void ApplyCardSlidesInAsksTheNameAndMovesOn(string tag, string scene)
    {
        var log = Run("load ApplyCardScene", "wait 0.5");
        var card = Find("Card").transform;
        // 25 frames after the load the card is between its start of -8 and its rest; 30 frames
        // later it rests at 0.
        Assert.InRange(card.localPosition.y, -7f, -1f);
        Assert.Null(Find("EnterName"));
        Assert.Contains("LogScreen Apply Card", log);
        Run("wait 0.6");
        Assert.Equal(0f, card.localPosition.y);
        Assert.NotNull(Find("EnterName"));
        Assert.Null(Find("Next"));
        // The end of name entry is what shows Next.
        Run("call ApplyCard.onEditEnd");
        Assert.NotNull(Find("Next"));

        // The scene holds through 0.9 s after the press and has changed by 1.1 s.
        Run("call ApplyCard.menubuttonpressed " + tag, "wait 0.9");
        Assert.Equal("ApplyCardScene", Scene);
        Run("wait 0.2");
        Assert.Equal(scene, Scene);
    }

    /// <summary>
    /// Presses each key through the host and returns the label afterwards.
    /// </summary>
    string Keys(params int[] keys)
    {
        foreach (var key in keys)
            Run("call ChoosePin.keypadButtonAction " + key);
        return Text("PinLabel");
    }

    [Fact]
    public void ChoosePinSavesFourDigits()
    {
        PlayerPrefs.SetString("PINNumber", "1234");
        Run("load ChoosePinScene", "wait 0.1");
        Assert.Equal("1234", Text("PinLabel"));
        // Key 10 adds two zeros only while they fit in four digits: 5 becomes 500, and 500 stays
        // 500.
        Assert.Equal("5", Keys(5));
        Assert.Equal("500", Keys(10));
        Assert.Equal("500", Keys(10));
        Assert.Equal("5007", Keys(7));
        Assert.Equal("5007", Keys(9));
        // Key 11 with four digits saves the PIN as a string and returns to the selection screen.
        Keys(11);
        Assert.Equal("5007", PlayerPrefs.GetString("PINNumber"));
        Assert.Equal("SelectionScene", Scene);
        Assert.Equal("5007", Text("PinLabel"));
    }

    [Theory]
    [InlineData("call ChoosePin.keypadButtonAction 13")]
    [InlineData("call ChoosePin.menubuttonpressed 0")]
    public void ChoosePinKeepsShortPinsUnsaved(string leave)
    {
        Run("load ChoosePinScene", "wait 0.1");
        Assert.Equal("", Text("PinLabel"));
        Assert.Equal("", Keys(1, 12));
        Assert.Equal("1200", Keys(1, 2, 10));
        Assert.Equal("123", Keys(12, 1, 2, 3));
        // Key 11 with three digits prints a message containing "unable", and the scene stays.
        Assert.Contains("unable", Run("call ChoosePin.keypadButtonAction 11"));
        Assert.Equal("ChoosePinScene", Scene);

        Run(leave, "wait 0.2");
        Assert.Equal("SelectionScene", Scene);
        // The "-1" default shows the key was never written.
        Assert.Equal("-1", PlayerPrefs.GetString("PINNumber", "-1"));
    }

    [Fact]
    public void WithdrawCreditsEachNoteAndTheBalanceCanBeSpent()
    {
        // Reset emptied PlayerPrefs, so the balance starts at 0.
        var log = Run("load MainMenu", "wait 0.1", "call MainMenu.mainMenuButtonClickevent 0", "wait 0.2", "call SelectionScene.buttonClick 3", "wait 0.2");
        Assert.Equal("WithdrawMoneyScene", Scene);
        Assert.Contains("LogScreen Withdraw Money", log);
        Assert.Equal("0", Text("Balance"));
        // The host makes a button tagged 2 and keeps it in Host.sender.
        Run("call WithdrawMoney.cashButtonAction 2");
        Assert.True(Host.sender.GetComponent<Animator>().GetBool("startAnim"));
        // Notes 2 and 3 are worth 500 and 1000, so 0 becomes 1500.
        Run("call CashDollar.cashDollarAnimDone 2", "call CashDollar.cashDollarAnimDone 3");
        Assert.Equal(1500, Balance);
        Assert.Equal("1500", Text("Balance"));
        Run("call WithdrawMoney.backButtonAction", "wait 0.2");
        Assert.Equal("SelectionScene", Scene);
        Assert.Equal("1500", Text("Balance"));

        // Toy 16 costs 800: 1500 becomes 700 once its animation ends.
        Run("load ToysScene", "wait 0.1", "call ToysScene.toysButtonAction 16", "call ToyAnimEndDelegate.toyPurchasedAnimFinishedEevent 16");
        Assert.Equal(700, Balance);
        Assert.Equal("700", Text("Balance"));
    }

    [Fact]
    public void SupermarketAislesMoveTheCameraAndItsLayers()
    {
        PlayerPrefs.SetInt("currentBalance", 250);
        Screen.orientation = ScreenOrientation.Portrait;
        // 1.9 s is 95 frames: orientation and coins are set but Next is still hidden; 0.6 s more
        // shows it.
        Run("load GameScene", "wait 1.9");
        Assert.Equal(ScreenOrientation.Landscape, Screen.orientation);
        Assert.Equal("250", Text("Coins"));
        Assert.Null(Find("Next"));
        var character = Engine.objects.Single(g => g.GetComponent<CharacterScript>() != null);
        // The character is a child of the camera, so it moves with it.
        Assert.Same(Camera.main.transform, character.transform.parent);
        Run("wait 0.6");
        Assert.NotNull(Find("Next"));
        Assert.InRange(character.transform.position.x, -6f, -5.9f);

        var camera = Camera.main.transform;
        Run("call MoveCameraScript.MoveNext", "wait 0.6");
        // One rack is 18 units: the camera is halfway after 30 frames and at 18 after 65, and the
        // character walks only during the move.
        Assert.Equal(9f, camera.position.x, 3);
        Assert.True(character.GetComponent<Animator>().GetBool("Walk"));
        Run("wait 0.7");
        Assert.Equal(18f, camera.position.x);
        Assert.False(character.GetComponent<Animator>().GetBool("Walk"));
        Assert.NotNull(Find("Next"));
        Assert.NotNull(Find("Previous"));
        for (int depth = 1; depth <= 3; depth++)
            Assert.Equal(-0.36f * depth, Find("Background" + depth).transform.position.x, 3);
        Run("call MoveCameraScript.MoveBack", "wait 1.3");
        Assert.Equal(0f, camera.position.x);
        Assert.Null(Find("Previous"));

        Run("call MoveCameraScript.ShowNoCoins");
        Assert.NotNull(Find("NoCoins"));
        Run("call MoveCameraScript.HideNoCoins");
        Assert.Null(Find("NoCoins"));
        // The click plays at once; the scene changes between 0.9 and 1.1 s.
        Run("call MoveCameraScript.MainMenu", "wait 0.9");
        Assert.True(camera.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("GameScene", Scene);
        Run("wait 0.2");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void LastRackHidesNextAndTheAtmIsAStepAway()
    {
        Run("load GameScene", "wait 2.1");
        // Six moves take the camera from 0 to 6 * 18 = 108.
        for (int rack = 2; rack <= 7; rack++)
            Run("call MoveCameraScript.MoveNext", "wait 1.3");
        // A second tap while the camera moves must not push it past the last rack.
        Run("call MoveCameraScript.MoveNext", "wait 0.6", "call MoveCameraScript.MoveNext", "wait 2");
        // One more rack reaches 7 * 18 = 126, where Next is hidden.
        Assert.Equal(7 * 18f, Camera.main.transform.position.x, 3);
        Assert.Null(Find("Next"));
        Assert.NotNull(Find("Previous"));
        Run("call MoveCameraScript.GoToATM");
        Assert.Equal("WithdrawMoneyScene", Scene);
    }

    [Fact]
    public void ItemDroppedOnTheCartIsBought()
    {
        PlayerPrefs.SetInt("currentBalance", 250);
        // With the camera at x 0, "drag 1 -2" puts the pointer and the dragged copy at world (1,
        // -2).
        Run("load GameScene", "wait 0.1", "press Milk", "drag 1 -2");
        var item = Clone("MilkItem");
        Assert.Equal(1f, item.transform.position.x);
        Assert.Equal(-2f, item.transform.position.y);
        Run("release");
        Assert.Same(GameObject.FindGameObjectWithTag("Cart").transform, item.transform.parent);
        Assert.InRange(item.transform.position.x, -0.8f, 0.8f);
        // Dropped near the cart, the copy becomes its child, and the price of 20 leaves 250 - 20 =
        // 230.
        Assert.Equal(-2.5f, item.transform.position.y);
        Assert.Equal(230, Balance);
        Assert.Equal("230", Text("Coins"));
        Assert.True(item.GetComponent<AudioSource>().isPlaying);
        var particles = Find("CartParticles").GetComponent<ParticleSystem>();
        Assert.True(particles.isPlaying);
        Run("wait 1.1");
        Assert.False(particles.isPlaying);
    }

    [Fact]
    public void ItemDroppedFarOrUnaffordableVanishes()
    {
        PlayerPrefs.SetInt("currentBalance", 250);
        // At y -0.9 the drop is too far from the cart at y -3: the copy is gone and nothing is
        // charged.
        Run("load GameScene", "wait 0.1", "press Milk", "drag 0 -0.9", "release");
        Assert.Null(Clone("MilkItem"));
        Assert.Equal(250, Balance);
        Assert.Null(Find("NoCoins"));
        // Teddy costs 300, more than 250, so the copy vanishes and NoCoins shows.
        Run("press Teddy", "drag 0 -3", "release");
        Assert.Null(Clone("TeddyItem"));
        Assert.Equal(250, Balance);
        Assert.NotNull(Find("NoCoins"));
    }

    [Fact]
    public void ToyShopChargesTheToyWhenItsAnimationEnds()
    {
        PlayerPrefs.SetInt("currentBalance", 300);
        var log = Run("load ToysScene", "wait 0.1");
        Assert.Equal("300", Text("Balance"));
        Assert.Contains("LogScreen ToysScene", log);
        var toys = Find("ToysScene").GetComponent<ToysScene>();
        // Toy 3 costs 100: 300 becomes 200, charged only when the animation-end event is called.
        Run("call ToysScene.toysButtonAction 3");
        Assert.True(toys.audio_toySelection.isPlaying);
        Assert.True(Host.sender.GetComponent<Animator>().GetBool("startAnim"));
        Assert.Null(Find("NoMoneyDialog"));
        Run("call ToyAnimEndDelegate.toyPurchasedAnimFinishedEevent 3");
        Assert.Equal(200, Balance);
        Assert.Equal("200", Text("Balance"));
        Run("call ToysScene.backButtonAction", "wait 0.2");
        Assert.Equal("SelectionScene", Scene);
    }

    [Fact]
    public void UnaffordableToyOffersTheAtm()
    {
        PlayerPrefs.SetInt("currentBalance", 700);
        Run("load ToysScene", "wait 0.1", "call ToysScene.toysButtonAction 16");
        // 700 is short of toy 16's 800, so no animation starts and the dialog opens.
        Assert.False(Host.sender.GetComponent<Animator>().GetBool("startAnim"));
        Assert.NotNull(Find("NoMoneyDialog"));
        // Dialog button 1 closes it; button 0 goes to the ATM with the balance unchanged.
        Run("call ToysScene.toysDialougeButtonAction 1");
        Assert.Null(Find("NoMoneyDialog"));
        Assert.Equal("ToysScene", Scene);
        Run("call ToysScene.toysButtonAction 16", "call ToysScene.toysDialougeButtonAction 0");
        Assert.Equal("WithdrawMoneyScene", Scene);
        Assert.Equal(700, Balance);
    }
}

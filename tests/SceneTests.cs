using System;
using System.IO;
using System.Linq;
using Cinemachine;
using Core;
using EasyMobile;
using UnityEngine;
using Xunit;

// The engine stand-in, GameManager and PlayerPrefs are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game from the example's scene with empty PlayerPrefs and no signed-in user.
/// </summary>
public class SceneTests
{
    /// <summary>
    /// Runs once, before the first test, so a single server answers every test. The instance is not
    /// stored anywhere.
    /// </summary>
    static SceneTests()
    {
        new ApiServer("http://localhost:18337");
    }

    GameMenu Menu => GameMenu.Instance;
    PlayerProfile Profile => GameManager.Profile;
    /// <summary>
    /// The name of the clip last played on the SFX source, which tells the success sounds from the
    /// failure sounds.
    /// </summary>
    string LastSound => AudioManager.Instance.SFXSource.lastPlayed.name;

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. It clears the
    /// saved prefs, the signed-in user, the scores and the achievements, restores the server
    /// address, drops the token and reloads the scene, so that nothing carries over from an earlier
    /// test.
    /// </summary>
    public SceneTests()
    {
        PlayerPrefs.DeleteAll();
        GameServices.LocalUser = null;
        GameServices.Scores.Clear();
        GameServices.Achievements.Clear();
        GameManager.API_URL = "http://localhost:18337";
        GameManager.AuthToken = null;
        Scene.Load();
    }

    [Fact]
    public void StartUpBuildsPoolsGetsBoardsAndTokenAndLoadsTheProfile()
    {
        Engine.Run(0.1f);
        var pool = ObjectPool.Instance;
        // Assert.Equal compares the key collection element by element, so the pools must be
        // registered in exactly this order.
        Assert.Equal(new[] { "Fox", "Hop", "Pop", "GoalHit", "GoalScore" }, pool.poolDictionary.Keys);
        Assert.All(pool.poolDictionary, p => Assert.All(p.Value, o => Assert.Equal(p.Key, o.name)));
        Assert.NotNull(pool.boards);
        Assert.NotNull(GameManager.AuthToken);
        Assert.Equal("15", Menu.HopsCount.text);
        // These are a fresh profile's defaults. The sound flags read 1 for on.
        Assert.Equal((1, 4, 3, 1, 1, 1), (Profile.UnlockedFox, Profile.UnlockedSize, Profile.UnlockedSpikes, Profile.UnlockedOnlineSlots, Profile.SFX, Profile.BGM));
        AudioManager.Instance.mixer.GetFloat("VolumeBGM", out var bgm);
        // With BGM on, the mixer's VolumeBGM is 0. The second start shows -80 once the flag is
        // off.
        Assert.Equal(0, bgm);

        // A second start reads what the first saved; a failed login request keeps the old token.
        Profile.AddHops(5);
        Profile.SetBGM(false);
        // Login against this address is expected to fail, so the token preset on the next line
        // must survive the reload.
        GameManager.API_URL = "http://localhost:18338";
        GameManager.AuthToken = "kept";
        Scene.Load();
        Engine.Run(0.1f);
        // The first start saved 15 hops, and 5 were added, giving 20. The reload reads this from
        // PlayerPrefs, which only the test constructor clears.
        Assert.Equal("20", Menu.HopsCount.text);
        AudioManager.Instance.mixer.GetFloat("VolumeBGM", out bgm);
        Assert.Equal(-80, bgm);
        Assert.Equal("kept", GameManager.AuthToken);
    }

    [Fact]
    public void SignInNamesTheAuthorOrFallsBackToAnonymous()
    {
        // A placeholder that sign-in must overwrite. With no signed-in user, both fields become
        // "anonymous".
        Profile.AuthorName = "nobody yet";
        Engine.Run(0.1f);
        Assert.Equal(("anonymous", "anonymous"), (Profile.AuthorName, Profile.AuthorUsername));

        // With a local user set, AuthorName takes the user's id and AuthorUsername the user name.
        // The reload makes start-up run again with that user in place.
        GameServices.LocalUser = new UserProfile { id = "g-42", userName = "Vixen" };
        Scene.Load();
        Engine.Run(0.1f);
        Assert.Equal(("g-42", "Vixen"), (Profile.AuthorName, Profile.AuthorUsername));
    }

    [Fact]
    public void FoxTurnsAtArrowAndEdgeIntoAGoalWhileHopsScoreOrFall()
    {
        var fox = UnityEngine.Object.FindObjectOfType<Fox>();
        // After 1.5 s the fox has turned East and one hop has been popped.
        Engine.Run(1.5f);
        Assert.Equal(Direction.East, fox.Direction);
        Assert.Equal(1, GameManager.Board.HopHits);
        Assert.Equal("Pop", LastSound);
        // After another 1.1 s, 2.6 s in all, the fox heads South and two hops are on the board.
        Engine.Run(1.1f);
        Assert.Equal(Direction.South, fox.Direction);
        Assert.Equal(2, GameManager.Board.Hops);
        // After another 3.4 s, 6 s in all, the fox has gone into a goal and been deactivated. By
        // then the board counts one goal hit and three hop hits, nothing is left moving and the
        // game is Concluded.
        Engine.Run(3.4f);
        Assert.False(fox.gameObject.activeSelf);
        Assert.Equal((1, 3, 0, 0, 0), (GameManager.Board.GoalHits, GameManager.Board.HopHits, GameManager.Board.Hops, Fox.FoxCount, Hop.HopCount));
        Assert.Equal(GameState.Concluded, GameManager.GameState);

        // A fox walking into a hop pops it.
        var pool = ObjectPool.Instance;
        // A fox at x 0 heading East and a hop at x 3 heading West, both at z 1, meet within a
        // second. HopHits rises from 3 to 4, the hop count falls to 0 and the fox stays.
        pool.SpawnFromPool("Fox", new Vector3(0, 0, 1), Vector3.zero).GetComponent<Traveller>().ForceDirection(Direction.East);
        pool.SpawnFromPool("Hop", new Vector3(3, 0, 1), Vector3.zero).GetComponent<Traveller>().ForceDirection(Direction.West);
        Engine.Run(1f);
        Assert.Equal((4, 0, 1), (GameManager.Board.HopHits, Hop.HopCount, Fox.FoxCount));
    }

    [Fact]
    public void SpawnersSpawnOnlyInPlayAndBelowTheLimit()
    {
        GameManager.GameState = GameState.Pause;
        // While paused, 1.1 s pass without a single hop being spawned.
        Engine.Run(1.1f);
        Assert.Equal(0, Hop.HopCount);
        GameManager.GameState = GameState.Play;
        // A limit of one lets exactly one hop appear in the next second. HopLimit is static, so
        // the finally block restores 100 to keep later tests unaffected.
        Hop.HopLimit = 1;
        try
        {
            Engine.Run(1f);
            Assert.Equal(1, Hop.HopCount);
        }
        finally
        {
            Hop.HopLimit = 100;
        }
    }

    [Fact]
    public void PoolRefusesUnknownTagsGrowsWhenEmptyAndTakesEverythingBack()
    {
        var pool = ObjectPool.Instance;
        // An unknown tag gives null instead of throwing.
        Assert.Null(pool.SpawnFromPool("Dragon", Vector3.zero, Vector3.zero));
        // Seven spawns yield seven distinct foxes and leave the Fox queue empty. The test name
        // says the pool grows when empty, so it must have held no more than seven to begin with.
        var foxes = Enumerable.Range(0, 7).Select(i => pool.SpawnFromPool("Fox", Vector3.zero, Vector3.zero)).ToList();
        Assert.Equal(7, foxes.Distinct().Count());
        Assert.Empty(pool.poolDictionary["Fox"]);
        var pop = pool.SpawnFromPool("Pop", Vector3.zero, Vector3.zero);
        // A spawned Pop stays listed in its queue, unlike a spawned Fox, which is taken out.
        Assert.Contains(pop, pool.poolDictionary["Pop"]);

        pool.EnqueueAll();
        // The seven spawned foxes plus one more that was already out of the queue make 8, and all
        // of them come back deactivated.
        Assert.Equal(8, pool.poolDictionary["Fox"].Count);
        Assert.All(pool.poolDictionary["Fox"], f => Assert.False(f.activeSelf));
    }

    [Fact]
    public void HopsAreSavedShownAndNotifiedAndStopAtZero()
    {
        Profile.AddHops(5);
        // 15 plus 5 is 20. The total is shown, saved under Hops and announced as +5, with the
        // notice fully opaque.
        Assert.Equal(("20", "+5", 1f, 20), (Menu.HopsCount.text, Menu.PurchaseNotify.text, Menu.PurchaseNotify.color.a, PlayerPrefs.GetInt("Hops")));
        // Removing 50 from 20 stops at 0 rather than -30, though the notice still says -50.
        // Reaching 0 reports the hop-bottom achievement.
        Profile.RemoveHops(50);
        Assert.Equal(("0", "-50", 0), (Menu.HopsCount.text, Menu.PurchaseNotify.text, PlayerPrefs.GetInt("Hops")));
        Assert.Contains(EM_GPGSIds.achievement_hop_bottom, GameServices.Achievements);
    }

    [Fact]
    public void UpgradePaysWithHopsOrOpensTheStore()
    {
        Menu.UIUpgradesShow();
        var upgrades = UnityEngine.Object.FindObjectOfType<Upgrades>();
        // With only 15 hops the fox upgrade fails. Nothing is spent, the store panel opens and the
        // failure sound plays.
        upgrades.UpgradeFox();
        Assert.True(Menu.InAppPurchasesPanel.activeSelf);
        Assert.Equal((1, 15, "FailedPurchase"), (Profile.UnlockedFox, Profile.Hops, LastSound));

        // 15 more hops make 30. The upgrade then takes all 30, leaving 0, and raises UnlockedFox
        // to 2.
        Profile.AddHops(15);
        upgrades.UpgradeFox();
        Assert.Equal((2, 0, "SuccessfulPurchase"), (Profile.UnlockedFox, Profile.Hops, LastSound));
        // The fox progress reads 2 of 8, the size slider stays at 4 and the new level is saved.
        Assert.Equal(("2/8", 2f, 4f, 2), (upgrades.ProgressTextFox.text, upgrades.ProgressFox.value, upgrades.ProgressSize.value, PlayerPrefs.GetInt("UnlockedFox")));
    }

    [Fact]
    public void MaxedUpgradeShowsMaxAndFailsWhileSlotsRefreshTheOnlineMenu()
    {
        Menu.ReturnToMenuPuzzleSelectOnline();
        // With one online slot, only the first defend slot is shown.
        Assert.Equal(new[] { true, false, false }, Menu.DefendSlots.Select(s => s.gameObject.activeSelf));
        Menu.UIUpgradesShow();
        var upgrades = UnityEngine.Object.FindObjectOfType<Upgrades>();
        // 15 plus 185 makes 200 hops, which pays for two slot upgrades up to 3/3 and leaves 0.
        // Each upgrade refreshes the online menu's slots.
        Profile.AddHops(185);
        upgrades.UpgradeOnlineSlots();
        Assert.Equal(new[] { true, true, false }, Menu.DefendSlots.Select(s => s.gameObject.activeSelf));
        upgrades.UpgradeOnlineSlots();
        Assert.Equal(("max", "3/3"), (upgrades.CostOnlineSlots.text, upgrades.ProgressTextOnlineSlots.text));
        Assert.Contains(EM_GPGSIds.achievement_maxed_out_defending_slots, GameServices.Achievements);

        // At the maximum the upgrade fails with the failure sound but, unlike a lack of hops, it
        // does not open the store.
        upgrades.UpgradeOnlineSlots();
        Assert.Equal((3, 0, "FailedPurchase"), (Profile.UnlockedOnlineSlots, Profile.Hops, LastSound));
        Assert.False(Menu.InAppPurchasesPanel.activeSelf);
    }

    [Fact]
    public void StoreListsProductsGrantsOnlyPaidPurchasesAndRewardsAdsOncePer30Seconds()
    {
        Menu.UIInAppPurchasesShow();
        var store = UnityEngine.Object.FindObjectOfType<InAppPurchases>();
        Assert.Equal("GET 20 HOPS\n$0.99", store.PurchaseHop20.text);
        Assert.Equal("GET 200 HOPS \n$4.99", store.PurchaseHop100.text);

        // The store button alone grants nothing: hops stay at 15 and the failure sound plays.
        store.Purchase100Hops();
        Assert.Equal((15, "FailedPurchase"), (Profile.Hops, LastSound));
        // Completing the four products takes the hops from 15 to 285. 20 + 50 + 200 = 270 comes
        // from the three known products, and "Unknown" adds nothing.
        foreach (var product in new[] { "20 Hops", "50 Hops", "200 Hops", "Unknown" })
        {
            InAppPurchasing.CompletePurchaseForTest(product);
        }
        Assert.Equal(285, Profile.Hops);

        // The first ad pays 3 hops, taking 285 to 288. The second, watched straight after, fails.
        store.PurchaseWatchAd();
        store.PurchaseWatchAd();
        Assert.Equal((288, "FailedPurchase"), (Profile.Hops, LastSound));
        // 29 s after the first ad, a new one is still refused. One more second makes 30 s, and the
        // next ad pays 3 again, reaching 291.
        Engine.Run(29f);
        store.PurchaseWatchAd();
        Assert.Equal(288, Profile.Hops);
        Engine.Run(1f);
        store.PurchaseWatchAd();
        Assert.Equal(291, Profile.Hops);
    }

    [Fact]
    public void SettingsToggleTheSavedFlagAndTheMixer()
    {
        var settings = UnityEngine.Object.FindObjectOfType<Settings>();
        // Both flags start on, so each toggle saves 0 and drops its mixer level to -80. Toggling
        // SFX again restores 1 and 0.
        settings.ToggleBGM();
        settings.ToggleSFX();
        AudioManager.Instance.mixer.GetFloat("VolumeBGM", out var bgm);
        AudioManager.Instance.mixer.GetFloat("VolumeSFX", out var sfx);
        Assert.Equal((0, 0, -80f, -80f), (PlayerPrefs.GetInt("BGM", 1), PlayerPrefs.GetInt("SFX", 1), bgm, sfx));
        settings.ToggleSFX();
        AudioManager.Instance.mixer.GetFloat("VolumeSFX", out sfx);
        Assert.Equal((1, 0f), (Profile.SFX, sfx));
    }

    [Fact]
    public void TutorialFlagsAreSavedAndReadBack()
    {
        // Five of the six tutorial flags are set to 0 before a reload. The untouched online flag
        // still reads its default of 1, so each flag is stored on its own.
        Profile.SetShowTutorialMainMenu(0);
        Profile.SetShowTutorialStartMenu(0);
        Profile.SetShowTutorialCreate(0);
        Profile.SetShowTutorialCreatePlay(0);
        Profile.SetShowTutorialPlay(0);
        Scene.Load();
        Assert.Equal((0, 0, 0, 0, 0, 1), (Profile.ShowTutorialMainMenu, Profile.ShowTutorialStartMenu, Profile.ShowTutorialCreate, Profile.ShowTutorialCreatePlay, Profile.ShowTutorialPlay, Profile.ShowTutorialOnline));
        Profile.SetShowTutorialOnline(0);
        Scene.Load();
        Assert.Equal(0, Profile.ShowTutorialOnline);
    }

    [Fact]
    public void AttacksAndDefendsAreCountedReportedAndRewarded()
    {
        // Together the two calls save one win and one fail, add one hop (15 to 16), record 1 under
        // leaderboard_games_won and grant the successful-defend achievement.
        Profile.AttackWin();
        Profile.AttackFail();
        Assert.Equal((1, 1, 16), (PlayerPrefs.GetInt("AttackWins"), PlayerPrefs.GetInt("AttackFails"), Profile.Hops));
        Assert.Equal(1, GameServices.Scores["leaderboard_games_won"]);
        Assert.Contains(EM_GPGSIds.achievement_successful_defend, GameServices.Achievements);

        // A defend reward with 5 gives nothing. The same reward with 11 gives 3 hops, taking 16 to
        // 19.
        Profile.DefendReward("Maze", 5);
        Assert.Equal(16, Profile.Hops);
        Profile.DefendReward("Maze", 11);
        Assert.Equal(19, Profile.Hops);
    }

    [Fact]
    public void BackgroundCyclesThroughTheFourThemesBackToGrass()
    {
        var pool = ObjectPool.Instance;
        // Select is lazy, so the four toggles happen only as Assert.Equal reads the sequence. The
        // fourth toggle comes back to grass.
        var names = Enumerable.Range(0, 4).Select(i =>
        {
            pool.ToggleBackground();
            return pool.BoardGround.GetComponent<Renderer>().sharedMaterials[0].name;
        });
        Assert.Equal(new[] { "BoardBgBeach", "BoardBgSnow", "BoardBgCandy", "BoardBgGrass" }, names);
    }

    [Fact]
    public void CameraStopsOrbitingAtOnceAndResumesHalfASecondAfterRelease()
    {
        // Reads the maximum orbit speed of the second virtual camera's X axis, which is 0 while
        // stopped and 300 while orbiting.
        var axis = () => ObjectPool.Instance.vcam2.GetCinemachineComponent<CinemachineOrbitalTransposer>().m_XAxis.m_MaxSpeed;
        GameManager.DisableCameraMovement();
        Assert.Equal(0, axis());
        // Enabling takes effect after half a second: the speed is still 0 at 0.4 s and back to 300
        // by 0.6 s.
        GameManager.EnableCameraMovement();
        Engine.Run(0.4f);
        Assert.Equal(0, axis());
        Engine.Run(0.2f);
        Assert.Equal(300, axis());

        Menu.UIUpgradesShow();
        var panel = UnityEngine.Object.FindObjectOfType<PreventCameraMovement>();
        // A press and a release, then a new press 0.3 s later. The resume from the first release,
        // due at 0.5 s, must not fire while the second press holds, so the speed is still 0 at 0.8
        // s.
        panel.OnPointerDown(null);
        panel.OnPointerUp(null);
        Engine.Run(0.3f);
        panel.OnPointerDown(null);
        Engine.Run(0.5f);
        Assert.Equal(0, axis());
        panel.OnPointerUp(null);
        Engine.Run(0.6f);
        Assert.Equal(300, axis());
    }

    [Fact]
    public void PreviewCameraDrawsAboutFpsFramesPerSecondByHand()
    {
        var camera = ObjectPool.Instance.PreviewCamera;
        // After one second the camera stays disabled and has been drawn 8 to 10 times by hand.
        Engine.Run(1f);
        Assert.False(camera.enabled);
        Assert.InRange(camera.renderedFrames, 8, 10);

        // Paused, it goes on drawing by unscaled time, and after play resumes too.
        Time.timeScale = 0;
        Engine.Run(1f);
        Time.timeScale = 1;
        Engine.Run(1f);
        Assert.InRange(camera.renderedFrames, 24, 30);
    }

    [Fact]
    public void ImageFileGivesASpriteAndAnythingElseTheUnlockedPuzzle()
    {
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR4nGP4z8AAQQxwFgBB0gX7h/C5SAAAAABJRU5ErkJggg=="));
        var sprite = IMG2Sprite.LoadNewSprite(path);
        // Expects the whole 3 by 2 texture as the sprite's rect, with the pivot at 0, 0.
        Assert.Equal((3, 2, 3f, 2f, 0f, 0f), (sprite.texture.width, sprite.texture.height, sprite.rect.width, sprite.rect.height, sprite.pivot.x, sprite.pivot.y));
        // A missing file and a file that is not an image both give back the very sprite held in
        // Menu.PuzzleOnlineUnlocked instead of throwing.
        Assert.Same(Menu.PuzzleOnlineUnlocked, IMG2Sprite.LoadNewSprite(path + ".missing"));
        File.WriteAllText(path, "not an image");
        Assert.Same(Menu.PuzzleOnlineUnlocked, IMG2Sprite.LoadNewSprite(path));
        File.Delete(path);
    }

    [Fact]
    public void JsonRoundTripsStatsGridsAndDictionaries()
    {
        // Round-trips a one-element array through JsonHelper and checks every field of that
        // element.
        var stats = JsonHelper.FromJson<DefendSlotStats>(JsonHelper.ToJson(new[] { new DefendSlotStats { guid = "g", Wins = 2, Fails = 1, Name = "Maze" } }));
        Assert.Equal(("g", 2, 1, "Maze"), (stats[0].guid, stats[0].Wins, stats[0].Fails, stats[0].Name));

        var grid = new GridMap { mapLayout = new[,] { { 1, 2, 3 }, { 4, 5, 6 } } };
        Assert.Equal(grid.mapLayout, JsonUtility.FromJson<GridMap>(JsonUtility.ToJson(grid)).mapLayout);
        Assert.Empty(JsonUtility.FromJson<GridMap>(JsonUtility.ToJson(new GridMap())).mapLayout);

        var prices = new DictionaryOfItemAndInt { [Item.FoxEast] = 30, [Item.Empty] = 100 };
        Assert.Equal(prices, JsonUtility.FromJson<DictionaryOfItemAndInt>(JsonUtility.ToJson(prices)));
        // JSON with one key and two values must make FromJson throw rather than build a
        // dictionary.
        Assert.ThrowsAny<Exception>(() => JsonUtility.FromJson<DictionaryOfItemAndInt>("{\"keys\":[21],\"values\":[30,100]}"));
    }

    [Fact]
    public void CreateMenuOpensAndNewBoardIsEmptyAtTheUnlockedSize()
    {
        var bindings = UnityEngine.Object.FindObjectOfType<PrefabBindings>();
        // Choosing Create opens its menu. Choosing New then switches to Create mode with a board
        // whose first dimension is the unlocked size 4 and whose cells are all Item.Empty.
        bindings.SelectCreate();
        Assert.True(Menu.PuzzleMenuCreate.activeSelf);
        bindings.SelectNew();
        Assert.Equal(BoardMode.Create, GameManager.BoardMode);
        Assert.Equal(4, GameManager.Board.Structure.GetLength(0));
        Assert.All(GameManager.Board.Structure.Cast<int>(), cell => Assert.Equal((int)Item.Empty, cell));
    }
}

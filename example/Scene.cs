using System;
using System.Linq;
using Cinemachine;
using Core;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Unity's part of starting the game: builds the scene's objects, wires them as the editor
/// would, and activates them in the order Unity loads them. The example and the tests load it.
/// </summary>
public static class Scene
{
    public static void Load()
    {
        Engine.Reset();
        Fox.FoxCount = 0;
        Hop.HopCount = 0;
        GameManager.BoardMode = BoardMode.Play;

        var menu = Root("GameMenu").AddComponent<GameMenu>();
        Wire(menu);
        menu.gameObject.AddComponent<Settings>();
        menu.gameObject.AddComponent<PrefabBindings>();
        menu.PuzzleOnlineUnlocked = new Sprite { name = "PuzzleOnlineUnlocked" };
        menu.PuzzleMenuOnline = Child("PuzzleMenuOnline", menu.gameObject, false);
        menu.DefendSlots = Enumerable.Range(1, 3).Select(i => Wire(Child("DefendSlot" + i, menu.PuzzleMenuOnline).AddComponent<DefendSlot>())).ToArray();
        menu.PuzzleMenuCreate = Child("PuzzleMenuCreate", menu.gameObject, false);
        menu.UpgradesPanel = Child("UpgradesPanel", menu.gameObject, false);
        Wire(menu.UpgradesPanel.AddComponent<Upgrades>());
        menu.UpgradesPanel.AddComponent<PreventCameraMovement>();
        menu.InAppPurchasesPanel = Child("InAppPurchasesPanel", menu.gameObject, false);
        Wire(menu.InAppPurchasesPanel.AddComponent<InAppPurchases>());

        var audio = Root("AudioManager").AddComponent<AudioManager>();
        audio.mixer = new AudioMixer { name = "Mixer" };
        audio.SFXSource = audio.gameObject.AddComponent<AudioSource>();
        audio.SFXClips = Enum.GetNames(typeof(SFX)).Select(n => new AudioClip { name = n }).ToArray();

        var pool = Root("ObjectPool").AddComponent<ObjectPool>();
        pool.pools = new[] { Traveller<Fox>("Fox", 6), Traveller<Hop>("Hop", 10), Effect("Pop"), Effect("GoalHit"), Effect("GoalScore") }.ToList();
        pool.vcam2 = Child("vcam2", pool.gameObject).AddComponent<CinemachineVirtualCamera>();
        pool.vcam2.AddCinemachineComponent<CinemachineOrbitalTransposer>();
        pool.PreviewCamera = Child("PreviewCamera", pool.gameObject).AddComponent<Camera>();
        pool.PreviewCamera.gameObject.AddComponent<ManualCameraRenderer>();
        pool.BoardBgGrass = new Material { name = "BoardBgGrass" };
        pool.BoardBgBeach = new Material { name = "BoardBgBeach" };
        pool.BoardBgSnow = new Material { name = "BoardBgSnow" };
        pool.BoardBgCandy = new Material { name = "BoardBgCandy" };
        pool.BoardGround = Child("BoardGround", pool.gameObject);
        pool.BoardGround.AddComponent<Renderer>().sharedMaterials = new[] { pool.BoardBgGrass };

        var img2Sprite = Root("IMG2Sprite");
        img2Sprite.AddComponent<IMG2Sprite>();

        // A 5x5 board: the fox turns east at the arrow and south at the edge into a goal; hops
        // walk east into a goal and west into a hole.
        GameManager.Board = new Board(5) { Hops = 3 };
        GameManager.Board.Structure[0, 2] = (int)Item.ArrowEast;
        GameManager.Board.Structure[4, 0] = (int)Item.GoalSouth;
        GameManager.Board.Structure[2, 4] = (int)Item.GoalEast;
        GameManager.Board.Structure[3, 4] = (int)Item.HoleWest;
        var foxSpawner = Spawner(0, 0, Direction.North);
        var hopSpawners = new[] { Spawner(0, 4, Direction.East), Spawner(4, 4, Direction.West) };

        // The hop spawners are laid out before play starts, so that they spawn hops only.
        GameManager.GameState = GameState.Pause;
        foreach (var root in new[] { menu.gameObject, audio.gameObject, pool.gameObject, img2Sprite }.Concat(hopSpawners.Select(s => s.gameObject)))
        {
            root.SetActive(true);
        }
        foreach (var spawner in hopSpawners)
        {
            spawner.SpawningFox = false;
            spawner.SpawningHop = true;
        }
        GameManager.GameState = GameState.Play;
        foxSpawner.gameObject.SetActive(true);
    }

    static GameObject Root(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    static GameObject Child(string name, GameObject parent, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Gives each text, slider and button field of the component an object of its own.
    /// </summary>
    static T Wire<T>(T component) where T : Component
    {
        foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(TextMeshProUGUI) || f.FieldType == typeof(Slider) || f.FieldType == typeof(Button)))
        {
            field.SetValue(component, Child(field.Name, component.gameObject).AddComponent(field.FieldType));
        }
        return component;
    }

    static ObjectPool.Pool Traveller<T>(string tag, int size) where T : Traveller
    {
        var prefab = Root(tag);
        prefab.tag = tag;
        var traveller = prefab.AddComponent<T>();
        traveller.Model = Child("Model", prefab);
        traveller.Speed = 0.05f;
        prefab.AddComponent<SphereCollider>().radius = 0.3f;
        return new ObjectPool.Pool { tag = tag, prefab = prefab, size = size };
    }

    static ObjectPool.Pool Effect(string tag)
    {
        return new ObjectPool.Pool { tag = tag, prefab = Root(tag), size = 3 };
    }

    static Spawner Spawner(int x, int z, Direction direction)
    {
        GameManager.Board.Structure[x, z] = (int)Item.SpawnerNorth + (int)direction;
        var spawner = Root("Spawner").AddComponent<Spawner>();
        spawner.transform.position = new Vector3(x, 0, z);
        spawner.Direction = direction;
        return spawner;
    }
}

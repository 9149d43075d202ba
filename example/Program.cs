using System;
using System.Linq;
using Core;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game as Unity would: the API server stand-in, the scene, then the loop. Each
/// argument presses a button, Component.Method, and the screen is printed after each step.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        new ApiServer(GameManager.API_URL);
        Scene.Load();
        Engine.Run(6f);
        Print("after 6 s of play");
        foreach (var button in args)
        {
            var names = button.Split('.');
            var target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
            var method = names.Length == 2 ? target?.GetType().GetMethod(names[1], Type.EmptyTypes) : null;
            if (method == null)
            {
                Console.WriteLine("-- no button " + button + " on screen");
                continue;
            }
            method.Invoke(target, null);
            Engine.Run(1f);
            Print("after " + button);
        }
    }

    static void Print(string step)
    {
        Console.WriteLine("-- " + step);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => !string.IsNullOrEmpty(t.text)))
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text.Replace("\n", " / "));
        }
        foreach (var slider in UnityEngine.Object.FindObjectsOfType<Slider>())
        {
            Console.WriteLine("  " + slider.gameObject.name + ": " + slider.value);
        }
        AudioManager.Instance.mixer.GetFloat("VolumeBGM", out var bgm);
        AudioManager.Instance.mixer.GetFloat("VolumeSFX", out var sfx);
        Console.WriteLine("  last sound: " + AudioManager.Instance.SFXSource.lastPlayed?.name + ", mixer VolumeBGM " + bgm + " dB, VolumeSFX " + sfx + " dB");
        Console.WriteLine("  board ground: " + ObjectPool.Instance.BoardGround.GetComponent<Renderer>().sharedMaterials[0].name);
        var board = GameManager.Board;
        Console.WriteLine("  board: " + board.GoalHits + " fox(es) at a goal, " + board.HopHits + " hop(s) lost, " + board.Hops + " hop(s) still wanted, game " + GameManager.GameState);
        Console.WriteLine("  signed in as " + GameManager.Profile.AuthorUsername + ", API token " + (GameManager.AuthToken ?? "none"));
    }
}

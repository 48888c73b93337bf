/*
 * Command-line driver: loads the scene from the first three arguments, then applies each further
 * argument in turn and prints the objective, timer, zoom and open dialogs after each one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// dotnet run --project example -- MISSION LEVEL GUN [STEP...]
// Each STEP is seconds to play, a button name, or zoom=V; after each one the scene is printed.
GameplayScene scene = GameplayScene.Load(int.Parse(args[0]), int.Parse(args[1]), int.Parse(args[2]));
GameSceneController game = scene.game;
foreach (string step in args.Skip(3))
{
    // A step is read as zoom first, then as a number of seconds, so a button whose name parses as
    // a number cannot be pressed.
    if (step.StartsWith("zoom="))
    {
        game.fovSlider.value = float.Parse(step.Substring(5));
        game.ZoomFOVSlider();
    }
    else if (float.TryParse(step, out float seconds))
    {
        Host.Play(seconds);
    }
    else
    {
        game.ButtonPress(step);
    }
    Console.WriteLine("== " + step + " (time " + Time.time.ToString("0.00") + ", timeScale " + Time.timeScale + ")");
    Console.WriteLine("   objective: " + scene.levelManager.objectiveTitle.text + " | " + game.autoTyping.GetComponent<Text>().text);
    Console.WriteLine("   timer: " + scene.levelControl.timerText.text + " | zoom: " + game.SliderText.text);
    GameObject[] dialogs = { game.ObjectiveDia, game.UIHud, game.PauseDia, game.LevelFailedDia, game.levelComplete };
    Console.WriteLine("   open: " + string.Join(", ", dialogs.Where(d => d.activeSelf).Select(d => d.name)));
    if (game.PauseDia.activeSelf)
    {
        Console.WriteLine("   pause hint: " + game.pauseHintDetail.text);
    }
    if (game.LevelFailedDia.activeSelf)
    {
        Console.WriteLine("   failed hint: " + game.levelfainedHintDetail.text);
    }
    if (game.levelComplete.activeSelf)
    {
        Console.WriteLine("   gold: " + game.goldText.text + " | score: " + game.scoreText.text);
    }
    // Stops at the first step that asks for another scene, since none is loaded here and later
    // steps would act on the old one.
    if (Application.requestedLevel != null)
    {
        Console.WriteLine("   scene asked for: " + Application.requestedLevel);
        break;
    }
}

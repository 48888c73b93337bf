using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test loads the example's Gameplay scene, plays it in the frame loop and reads the log.
/// </summary>
public class GameplayTests
{
    readonly StringWriter log = new StringWriter();

    public GameplayTests()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void Job1_SceneOpensOnTheSelectedLevel()
    {
        GameplayScene scene = GameplayScene.Load(0, 1, 1);
        Host.Play(2);
        LevelManager lm = scene.levelManager;
        Missions ms = lm.mission[0];

        Assert.Equal(ms.spawnPosition[1].position, lm.mainPlayer.position);
        Assert.True(ms.currentMission.activeSelf && ms.Level[1].activeSelf && ms.objectiveObjects[1].activeSelf);
        Assert.False(ms.Level[0].activeSelf);
        Assert.Equal(ms.levelObjectiveText[1], scene.game.autoTyping.GetComponent<Text>().text);
        Assert.Equal(ms.titles[1], lm.objectiveTitle.text);
        Assert.Same(ms.levelObjectiveSprite[1], lm.levelObjectiveSpriteMain.GetComponent<Image>().sprite);
        Assert.True(lm.Guns[1].activeSelf);
        Assert.False(lm.Guns[0].activeSelf || lm.weaponCamera.activeSelf);
        Vector3 target = ms.TargetEnemy[1].position;
        Vector3 offset = new Vector3(scene.levelControl.camX, scene.levelControl.camY, scene.levelControl.camZ);
        Assert.Equal(target + offset, lm.objectiveCamera.position);
        // The camera's forward axis, turned by its rotation, points back along the offset.
        Quaternion q = lm.objectiveCamera.localRotation;
        Vector3 forward = new Vector3(2 * (q.x * q.z + q.w * q.y), 2 * (q.y * q.z - q.w * q.x), 1 - 2 * (q.x * q.x + q.y * q.y));
        Assert.True(Vector3.Distance(forward, new Vector3(-offset.x / offset.magnitude, -offset.y / offset.magnitude, -offset.z / offset.magnitude)) < 0.001f);
        Assert.True(scene.game.GameplayMusic.isPlaying);
        Assert.Contains("HideBanner", log.ToString());
    }
}

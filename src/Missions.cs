/*
 * Holds mission data with no logic: scene objects, objective sprites and texts, titles, hints,
 * target enemies and spawn points.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml.Serialization;
using System;
using GUIAnimator;

/// <summary>
/// Serializable lets Unity save and edit these fields when a component holds a Missions field.
/// </summary>
[System.Serializable]
public class Missions
{
	public GameObject currentMission;
	public GameObject [] Level;
	public GameObject [] levelObjects;
	public GameObject [] objectiveObjects;
	public Sprite [] levelObjectiveSprite;
	public string [] levelObjectiveText;
	public string [] titles;
	public Transform[] TargetEnemy;
	public string[] levelHintText;
	public Transform[] spawnPosition;
}

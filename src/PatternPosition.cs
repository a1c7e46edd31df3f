/*
 * On start, loads the tab-separated Config/LevelData resource into a static nested string list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternPosition : MonoBehaviour
{
	public static List<List<string>> LevelsOfUpdate;

	void Start ()
	{
        LevelsOfUpdate = IxlaVel.Gaming.Engine.IO.File.GetDataFromResources("Config/LevelData", '\t');
	}

	void SetLevels()
	{
	}
}

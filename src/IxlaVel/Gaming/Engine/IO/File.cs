using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine.IO
{
	/// <summary>
	/// Reads data files kept under a Resources folder.
	/// </summary>
	public static class File
	{
		/// <summary>
		/// Splits a text resource into rows and columns.
		/// </summary>
		/// <param name="path">resource path without extension, e.g. "Config/LevelData"</param>
		/// <param name="separator">column separator</param>
		/// <returns>one list of columns per non-empty line; empty when there is no such resource</returns>
		public static List<List<string>> GetDataFromResources(string path, char separator)
		{
			List<List<string>> rows = new List<List<string>>();
			TextAsset asset = Resources.Load(path) as TextAsset;
			if (asset == null)
			{
				return rows;
			}
			foreach (string line in asset.text.Split('\n'))
			{
				string row = line.TrimEnd('\r');
				if (row.Trim().Length == 0)
				{
					continue;
				}
				rows.Add(new List<string>(row.Split(separator)));
			}
			return rows;
		}
	}
}

using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// Keeps the game variables, strings by name, and loads levels.
/// </summary>
[Serializable]
public class GameStateManagerScript : MonoBehaviour
{
	public static GameStateManagerScript instance;

	public Hash gameVars = new Hash();

	public virtual void Awake()
	{
		instance = this;
	}

	public virtual void SetGameVar(string name, string value)
	{
		gameVars[name] = value;
	}

	public virtual string GetGameVar(string name)
	{
		return (string)gameVars[name] ?? string.Empty;
	}

	/// <summary>
	/// "name==value" holds when the variable equals value, "name!=value" when it does not, and a
	/// bare "name" when the variable is set to something other than "" and "false".
	/// </summary>
	public virtual bool CheckCondition(string condition)
	{
		string[] parts = condition.Split("!=", 2);
		if (parts.Length == 2)
		{
			return GetGameVar(parts[0].Trim()) != parts[1].Trim();
		}
		parts = condition.Split("==", 2);
		if (parts.Length == 2)
		{
			return GetGameVar(parts[0].Trim()) == parts[1].Trim();
		}
		string value = GetGameVar(condition.Trim());
		return value != string.Empty && value != "false";
	}

	/// <summary>
	/// Loads the level in the background, so the camera's flight back goes on meanwhile.
	/// </summary>
	public virtual IEnumerator LoadLevel(string levelName)
	{
		yield return Application.LoadLevelAsync(levelName);
	}

	public virtual IEnumerator LoadLevelWithoutFlyThrough(string levelName)
	{
		Application.LoadLevel(levelName);
		yield break;
	}
}

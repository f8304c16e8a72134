using UnityEngine;

/// <summary>
/// Work mana, saved under "mana"; a first launch starts full (60). One work session costs timeStep
/// and one finished ad gives it back.
/// </summary>
public static class ManaScript
{
	public static int mana = PlayerPrefs.GetInt("mana", 60);
	public static int timeStep = 10;
}

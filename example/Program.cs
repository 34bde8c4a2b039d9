// Plays the engine's part for the first screens: the logo screen writes the starting save and asks
// for the cover; then the main menu's start button is clicked.
using System;
using UnityEngine;

class Program
{
	static int Pref(string key) => PlayerPrefs.GetInt(key, 0);

	static void Main()
	{
		new GameObject("Logo").AddComponent<LogoGameDate>();
		int steps = 0;
		while (Application.loadedLevelName != "CoverScene") { Host.Step(); steps++; }
		Console.WriteLine($"Logo screen: {steps} steps, then the level asked for is {Application.loadedLevelName}");
		Console.WriteLine($"Starting save: gold {Pref("gold_0") + Pref("gold_1")}, diamonds {Pref("diamand_0") + Pref("diamand_1")}, " +
			$"food {Pref("food")}/{Pref("foodMax")}, hero_Id {Pref("hero_Id")}");

		// The main menu: the start button (CreateUIObj with pos.z = -1), its panel prefab and parent.
		var panel = new GameObject("BuyHeroPanel");
		new GameObject("Board").transform.parent = panel.transform;
		Host.MakePrefab(panel);
		CreateUIObj start = new GameObject("StartButton").AddComponent<CreateUIObj>();
		start.objCreate = panel;
		start.objParent = new GameObject("Canvas");
		start.pos = new Vector3(0, 0, -1);
		Host.Step();
		Host.Click(start.gameObject);
		Console.WriteLine($"Start clicked: food {Pref("food")}/{Pref("foodMax")}, the level asked for is {Application.loadedLevelName}");
	}
}

// The start: builds the level's scene and plays it, doing the engine's part.
using System;
using UnityEngine;
using UnityEngine.UI;

// Mode 1 with totalMarkers left at 0; later lines read the marker's totalMarkers after its Awake
// and Start have run.
Level level = new Level(1);
Desitnation_Marker marker = level.marker;
Gameplay_Script_Handler gsh = level.gsh;
Collision hit = new Collision { collider = level.obstacle };

foreach (Collider guide in level.guides)
{
	level.Step("OnTriggerEnter", guide);
	// Looks at the guide at currentIndex, or at the bay once currentIndex reaches totalMarkers, to
	// print whether that next target is now active.
	Collider next = marker.currentIndex < marker.totalMarkers ? level.guides[marker.currentIndex] : level.bay;
	Console.WriteLine($"{guide.name} passed: currentIndex {marker.currentIndex}, {next.name} active {next.gameObject.activeSelf}, rear camera {marker.RearCamera.activeSelf}");
}
// Enter, enter again, then exit, to show whether a repeated enter without an exit adds damage.
foreach (string message in new[] { "OnCollisionEnter", "OnCollisionEnter", "OnCollisionExit" })
{
	level.Step(message, hit);
	Console.WriteLine($"{message} cone: damage {gsh.demage}");
}
level.Step("OnTriggerEnter", level.bay);
Console.WriteLine($"Bay entered: panel {marker.PanelParkingIndic.activeSelf}");
for (int i = 0; i < 4; i++)
{
	level.Step("OnTriggerEnter", level.corners[i]);
	Color colour = level.indicators[i].color;
	Console.WriteLine($"corner{i + 1} entered: {gsh.checkedSpotCounter} covered, indicator ({colour.r}, {colour.g}, {colour.b})");
}
// Each pass is one quarter-second stay in the bay, and the loop runs until the complete panel is
// active.
while (!gsh.level_complete_panel.activeSelf)
{
	level.Step("OnTriggerStay", level.bay);
	Console.WriteLine($"In the bay: fill {marker.parking_front.fillAmount:0.00}, buttons hidden {!gsh.game_play_buttons[0].activeSelf}, level complete {gsh.level_complete_panel.activeSelf}");
}

/// <summary>
/// Builds one parking level in a fresh scene and keeps handles to the wired objects, so callers can
/// send messages and read results.
/// </summary>
public class Level
{
	public Desitnation_Marker marker;
	public Gameplay_Script_Handler gsh;
	public RCC_MobileButtons buttons;
	public Collider[] guides = new Collider[4];
	public Collider[] corners = new Collider[4];
	public Image[] indicators;
	public Collider bay;
	public Collider obstacle;

	public Level(int mode, int totalMarkers = 0)
	{
		// Empties the shared scene and coroutine list, since GameObject.Find and Frame work on
		// these static lists and would otherwise see a previous level.
		Engine.NewScene();
		Menus_Script_Handler.Mode = mode;
		PlayerPrefs.SetInt("Selected_level", 1);
		buttons = new GameObject("Mobile Buttons").AddComponent<RCC_MobileButtons>();
		new GameObject("HB").transform.parent = buttons.transform;
		gsh = new GameObject("Gameplay_Script").AddComponent<Gameplay_Script_Handler>();
		gsh.game_play_buttons = new[] { new GameObject("Steering") };
		gsh.level_complete_panel = Make("Level Complete", false);
		gsh.level_fail_panel = Make("Level Fail", false);
		new GameObject("Ding Sound").AddComponent<AudioSource>();

		marker = new GameObject("Car").AddComponent<Desitnation_Marker>();
		marker.totalMarkers = totalMarkers;
		marker.destinationGuide_Parent = new GameObject("Destination Guides");
		// Only guide 0 starts active; all four are children of the guide parent, which Transform
		// finds by scanning the scene for matching parents.
		for (int i = 0; i < 4; i++)
		{
			guides[i] = Trigger("Destination Guide " + i, i == 0);
			guides[i].transform.parent = marker.destinationGuide_Parent.transform;
			corners[i] = Trigger("corner" + (i + 1));
		}
		bay = Trigger("Destination Final", false);
		bay.gameObject.tag = "Destination Final";
		obstacle = Trigger("Cone");
		obstacle.gameObject.tag = "Level Fail Trigger";
		marker.finalParkingSpot = bay.gameObject;
		marker.RearCamera = Make("Rear Camera", false);
		marker.parkingSymbol = Make("Parking Symbol", false);
		marker.PanelParkingIndic = Make("Panel Parking Indic", false);
		marker.Parking_filler_bg = Image();
		marker.parking_front = Image();
		indicators = new[] { marker.leftUpIndic = Image(), marker.RightUpIndic = Image(), marker.leftDnIndic = Image(), marker.RightDnIndic = Image() };
		// AddComponent here runs no lifecycle methods, so Awake then Start are sent by hand once
		// every reference above is assigned.
		marker.gameObject.SendMessage("Awake");
		marker.gameObject.SendMessage("Start");
	}

	// A quarter-second frame in which the car's contact is reported.
	public void Step(string message, object contact)
	{
		// Coroutines advance before the message is sent, so a one-second wait that the message
		// starts counts 0.75, 0.5, 0.25, 0 and resumes on the fourth later step.
		Engine.Frame(0.25f);
		marker.gameObject.SendMessage(message, contact);
	}

	public static Collider Trigger(string name, bool active = true) => Make(name, active).AddComponent<Collider>();

	static GameObject Make(string name, bool active)
	{
		GameObject made = new GameObject(name);
		made.SetActive(active);
		return made;
	}

	static Image Image() => new GameObject("Image").AddComponent<Image>();
}

/*
 * Sends a fresh level's car the trigger and collision messages of a drive and checks the objects,
 * counters, colours and coroutines that the level's scripts leave behind. xUnit makes a new
 * instance, and so a new Level, for each test, and Level's constructor wipes the shared scene
 * first.
 */
using UnityEngine;
using Xunit;

// One class, so run in turn: the engine's state is static.
public class ParkingLevelTests
{
	Level level = new Level(1);

	[Fact]
	public void GuideMarkersLeadToTheBay()
	{
		foreach (Collider guide in level.guides)
		{
			// The rear camera is expected on only while the fourth guide is the target.
			Assert.Equal(guide == level.guides[3], level.marker.RearCamera.activeSelf);
			Assert.True(guide.gameObject.activeSelf);
			level.Step("OnTriggerEnter", guide);
			Assert.False(guide.gameObject.activeSelf);
		}
		Assert.True(level.bay.gameObject.activeSelf && level.marker.parkingSymbol.activeSelf);
		Assert.True(GameObject.Find("Ding Sound").GetComponent<AudioSource>().isPlaying);
		// Built last, since a new Level wipes the scene that the assertions above read.
		Assert.Equal(2, new Level(5, 2).marker.totalMarkers);
	}

	[Fact]
	public void ObstacleCountsOncePerContact()
	{
		Collision hit = new Collision { collider = level.obstacle };
		level.Step("OnCollisionEnter", hit);
		// The second enter comes without an exit and must not add damage; the exit re-arms it.
		level.Step("OnCollisionEnter", hit);
		Assert.Equal(1, level.gsh.demage);
		Assert.Equal(0, level.buttons.handbrakeInput);
		level.Step("OnCollisionExit", hit);
		level.Step("OnCollisionEnter", hit);
		Assert.Equal(2, level.gsh.demage);
	}

	[Fact]
	public void CornersAreCountedAndColoured()
	{
		Desitnation_Marker m = level.marker;
		Gameplay_Script_Handler g = level.gsh;
		foreach (bool entering in new[] { true, false })
		{
			foreach (Collider corner in level.corners)
				level.Step(entering ? "OnTriggerEnter" : "OnTriggerExit", corner);
			Assert.Equal(entering ? 4 : 0, g.checkedSpotCounter);
			Assert.All(new[] { m.parkingCorner1Clear, m.parkingCorner2Clear, m.parkingCorner3Clear, m.parkingCorner4Clear, g.parkingCorner1Clear, g.parkingCorner2Clear, g.parkingCorner3Clear, g.parkingCorner4Clear }, flag => Assert.Equal(entering, flag));
			Assert.All(level.indicators, i => Assert.Equal(entering ? new Color(0, 50, 0, 255) : new Color(255, 255, 255, 255), i.color));
		}
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void ParkingPanelShowsInMode1UntilTheCarLeaves(int mode, bool shown)
	{
		// Replaces the field's level to choose the mode; mode 2 expects no panel.
		level = new Level(mode);
		Desitnation_Marker m = level.marker;
		level.Step("OnTriggerEnter", level.bay);
		Assert.Equal(shown, m.PanelParkingIndic.activeSelf);
		level.Step("OnTriggerStay", level.bay);
		level.Step("OnTriggerExit", level.bay);
		Assert.False(m.PanelParkingIndic.activeSelf || m.Parking_filler_bg.enabled || m.parking_front.enabled);
		Assert.Equal(0, m.parking_front.fillAmount);
	}

	[Fact]
	public void FullBarCompletesTheLevelOneSecondLater()
	{
		level.Step("OnTriggerEnter", level.bay);
		Assert.True(level.marker.Parking_filler_bg.enabled);
		for (int frame = 1; frame <= 24; frame++)
		{
			level.Step("OnTriggerStay", level.bay);
			// Buttons are expected hidden from the 20th stay, five seconds in, and the panel four
			// steps later, after a one-second wait.
			Assert.Equal(frame >= 20, !level.gsh.game_play_buttons[0].activeSelf);
			Assert.Equal(frame == 24, level.gsh.level_complete_panel.activeSelf);
		}
		Assert.Equal(1, level.marker.parking_front.fillAmount);
		Assert.Equal(1, level.buttons.handbrakeInput);
		Assert.Empty(Engine.routines);
	}

	[Fact]
	public void LevelFailTriggerShowsTheFailDialogOneSecondLater()
	{
		level.Step("OnTriggerEnter", Level.Trigger("Level Fail Trigger"));
		// The Step's frame ran before the wait began, so 0.75 s leaves 0.25 to go and the next
		// quarter-second frame ends it.
		Engine.Frame(0.75f);
		Assert.False(level.gsh.level_fail_panel.activeSelf);
		Engine.Frame(0.25f);
		Assert.True(level.gsh.level_fail_panel.activeSelf);
	}
}

/*
 * Drives the first level with scripted touch, release, scene and post commands, and checks aiming,
 * teleporting, death and restart, recording, and theme music. Every test begins with NewGame.
 * StartLevel adds loading Level1 and a show command before any gesture is sent. Positions are
 * asserted in world units: a drag from the screen centre at 960 540 to 1176 540, which is 216
 * pixels, ends at x 2.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// World position of the character object, found again on each access so it reflects teleports
	/// and restarts.
	/// </summary>
	static Vector2 Kasztan
	{
		get { return Find("Kasztan").transform.position; }
	}

	/// <summary>
	/// The aim line; the tests compare its second point with the expected end of the aim.
	/// </summary>
	static LineRenderer Line
	{
		get { return Find<LineRenderer>("LineRenderer"); }
	}

	void StartLevel()
	{
		NewGame();
		Run("scene Level1", "show");
	}

	[Fact]
	public void ReleasingAnAimTeleportsTheCharacterWithItsEffects()
	{
		StartLevel();

		// A 216-pixel drag right from the centre aims 2 units right, and the target marker is
		// active before release.
		Run("touch 960 540", "touch 1176 540");
		Assert.True(Find("Target(Clone)").activeSelf);
		Near(new Vector2(2, 0), Line.GetPosition(1));
		Run("release");

		Near(new Vector2(2, 0), Kasztan);
		// The teleport particles and the dying object spawn at the origin, where the character
		// stood, not at the destination.
		Assert.Equal(Vector3.zero, Find("TeleportParticles(Clone)").transform.position);
		Assert.Equal(Vector3.zero, Find("DyingObject(Clone)").transform.position);
	}

	[Fact]
	public void AnAimEndsAtTheFarthestSpotClearOfObstacles()
	{
		StartLevel();

		// At the scale of 216 pixels to 2 units, a 432-pixel drag left would reach x -4, but the
		// aim stops at -2.4. The release then teleports to exactly that point.
		Run("touch 960 540", "touch 528 540");
		Assert.Equal(-2.4f, Line.GetPosition(1).x, 3);
		Run("release");
		Assert.Equal(-2.4f, Kasztan.x, 3);
	}

	[Fact]
	public void ShortOrOffScreenOrOffCharacterDragsTeleportNothing()
	{
		StartLevel();

		// None of these three drags may teleport. The first is 80 pixels, the second ends past the
		// 1920-wide screen, and with requiresCheckLayer on, the third starts at 1176 instead of on
		// the character.
		Run("touch 960 540", "touch 1040 540", "release");
		Run("touch 960 540", "touch 2000 540", "release");
		GameManager.InputManager.requiresCheckLayer = true;
		Run("touch 1176 540", "touch 1392 540", "release");

		Assert.Equal(Vector2.zero, Kasztan);
		Run("touch 960 540", "touch 1176 540", "release");
		Near(new Vector2(2, 0), Kasztan);
	}

	[Fact]
	public void ThePointerFollowsTheAimingFingerAndShowsWhereItIsBlocked()
	{
		StartLevel();
		var pointer = Find<SpriteRenderer>("TouchPointer");

		Run("touch 960 540", "touch 1176 540", "show");
		Assert.True(pointer.enabled);
		Assert.Equal("good", pointer.sprite.name);
		Near(new Vector2(2, 0), pointer.transform.position);
		// Moving the finger on to 528 540, where the aim is blocked, switches the pointer sprite
		// before any release.
		Run("touch 528 540", "show");
		Assert.Equal("bad", pointer.sprite.name);
		Run("release");
		Assert.False(pointer.enabled);
	}

	[Fact]
	public void TheHazardKillsAndTheLevelRestartsWithTheSameMusic()
	{
		StartLevel();
		int levelEnds = 0;
		GameManager.NotificationManager.AddListener(NotificationsKeyProvider.LEVEL_END, s => levelEnds++);
		// Music is set to 5 seconds so the checks after the restart can show it was neither
		// rewound nor stopped.
		Music.time = 5;

		// This drag ends on the hazard. It produces one LEVEL_END and one kill, returns the
		// character to the origin, and leaves a live FlyLogic.
		Run("touch 960 540", "touch 1392 864", "release", "show");

		Assert.Equal(1, levelEnds);
		Assert.Equal(1, GameManager.SceneManager.kills);
		Assert.True(GameManager.SceneManager.IsRestart());
		Assert.Equal(Vector2.zero, Kasztan);
		Assert.True(UnityEngine.Object.FindObjectOfType<FlyLogic>().isAlive);
		Assert.True(Music.isPlaying);
		Assert.Equal(5, Music.time);
	}

	[Fact]
	public void ALevelIsRecordedFromStartToResultAcrossRestartsAndPauses()
	{
		// Recording calls are checked through console output, so the console is captured here and
		// restored in finally even when an assertion fails.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			NewGame();
			Assert.DoesNotContain("StartRecording", log.ToString());
			Run("scene Level1");
			Assert.True(Everyplay.IsRecording());
			// Cleared after the level starts, so the next check sees only what the death and
			// restart wrote.
			log.GetStringBuilder().Clear();
			Run("touch 960 540", "touch 1392 864", "release", "show");
			Assert.DoesNotContain("StartRecording", log.ToString());
			Assert.True(Everyplay.IsRecording());

			Run("pause");
			Assert.True(Everyplay.IsPaused());
			Run("post RESUME_GAME");
			Assert.False(Everyplay.IsPaused());
			Run("post SHOW_RESULT");
			Assert.False(Everyplay.IsRecording());
			Assert.Contains("SetMetadata(deaths, 1)", log.ToString());
			Assert.Contains("SetMetadata(level, Level1)", log.ToString());

			// Returning to the menu ends recording, and loading Level2 followed by RESTART_STATS
			// does not start it again.
			Run("scene Level2");
			Run("scene Menu return");
			Assert.False(Everyplay.IsRecording());
			Run("scene Level2", "post RESTART_STATS");
			Assert.False(Everyplay.IsRecording());
		}
		finally
		{
			Console.SetOut(console);
		}
	}

	[Fact]
	public void ThemeMusicLoopsQuietlyAndFollowsPauseAndResume()
	{
		NewGame();

		Assert.True(Music.loop);
		Assert.Equal(0.2f, Music.volume);
		Run("pause");
		Assert.False(Music.isPlaying);
		Run("resume");
		Assert.True(Music.isPlaying);

		// Inside a level, the plain resume command does not restart music paused by PAUSE_GAME;
		// only RESUME_GAME does.
		Run("scene Level1", "post PAUSE_GAME", "resume");
		Assert.False(Music.isPlaying);
		Run("post RESUME_GAME");
		Assert.True(Music.isPlaying);
	}
}

/*
 * Drives the critter frame by frame and checks what shows in its transform and clips: the move
 * clip's speed after Start, steps along the current heading, turning both ways within a limit,
 * alternating walking and idle clips, and standing still once killTime has passed. Each test
 * builds its critter through Started, which also fixes the frame time. Rolls come from an unseeded
 * generator, so the long loops give each rolled case many frames in which to occur.
 */
using System;
using UnityEngine;
using Xunit;

//Time.deltaTime is shared, so the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CritterTests
{
	private const float Step = 1.0f / Program.FramesPerSecond;

	/// <summary>
	/// killTime and moveAnimSpeed are set before Start, which lets Start copy moveAnimSpeed into
	/// the move clip, as the first test checks; deltaTime is set after Start, in the same order as
	/// Program.
	/// </summary>
	private static EnAn_critterBehavior Started(float killTime)
	{
		EnAn_critterBehavior critter = new EnAn_critterBehavior();
		critter.killTime = killTime;
		critter.moveAnimSpeed = 1.5f;
		critter.Start();
		Time.deltaTime = Step;
		return critter;
	}

	[Fact]
	public void StartSetsTheMoveClipSpeed()
	{
		EnAn_critterBehavior critter = Started(200);
		Assert.Equal(1.5f, critter.animation["move"].speed);
	}

	[Fact]
	public void WalksForwardAlongItsHeadingAndTurns()
	{
		EnAn_critterBehavior critter = Started(200);
		critter.rotSpeed = 2;
		critter.Update();
		// lendulet is 10 * Step * rotSpeed after one frame, turned by lendulet * Step * rotSpeed
		Assert.Equal(10 * Step * Step * 4, Math.Abs(critter.transform.eulerAngles.y), 5);
		for(int frame = 1; frame < Program.FramesPerSecond; frame++)
		{
			Vector3 before = critter.transform.position;
			critter.Update();
			double heading = critter.transform.eulerAngles.y * Math.PI / 180;
			// Translate turns a forward step d along z into dx = d·sin(yaw) and dz = d·cos(yaw).
			// Because the heading is read after Update, these checks expect the turn to come
			// before the step within a frame.
			Assert.Equal(critter.moveSpeed * Step * Math.Sin(heading), critter.transform.position.x - before.x, 5);
			Assert.Equal(critter.moveSpeed * Step * Math.Cos(heading), critter.transform.position.z - before.z, 5);
			// the first roll comes after 1 s at the earliest, so it walks until then
			Assert.Equal("move", Program.Playing(critter.animation));
		}
	}

	[Fact]
	public void Move2WalksWithTheSecondClipOnLongRolls()
	{
		EnAn_critterBehavior critter = Started(100000);
		critter.move2 = true;
		bool move2 = false;
		for(int frame = 0; frame < 200 * Program.FramesPerSecond; frame++)
		{
			Vector3 before = critter.transform.position;
			critter.Update();
			if(Program.Playing(critter.animation) != "move2") continue;
			move2 = true;
			Assert.NotEqual(before, critter.transform.position);
		}
		Assert.True(move2);
	}

	[Fact]
	public void SwayTurnsBothWaysAndNoFasterThanTheLimit()
	{
		EnAn_critterBehavior critter = Started(200);
		critter.rotSpeed = 10;
		critter.rotTreshold = 5;
		float fastest = 0;
		bool left = false;
		bool right = false;
		for(int frame = 0; frame < 100 * Program.FramesPerSecond; frame++)
		{
			float heading = critter.transform.eulerAngles.y;
			critter.Update();
			// eulerAngles are not wrapped, so this difference never jumps by 360. With rotTreshold
			// 5 and rotSpeed 10 the limit is 50 degrees per second, which is 1 degree per 0.02 s
			// frame.
			float rate = (critter.transform.eulerAngles.y - heading) / Step;
			fastest = Math.Max(fastest, Math.Abs(rate));
			if(rate > 0) right = true;
			if(rate < 0) left = true;
		}
		Assert.True(left && right);
		// the turn rate is rotTreshold * rotSpeed at most, and reaches it
		Assert.InRange(fastest, 49.5f, 50.5f);
	}

	[Fact]
	public void IdleClipsStandStillAndWalkingResumes()
	{
		EnAn_critterBehavior critter = Started(100000);
		bool idle = false;
		bool idle2 = false;
		bool walkedAfterIdle = false;
		for(int frame = 0; frame < 2000 * Program.FramesPerSecond; frame++)
		{
			Vector3 before = critter.transform.position;
			critter.Update();
			string playing = Program.Playing(critter.animation);
			// Vector3 equality compares x, y and z. A frame's position must therefore change
			// exactly when move is playing, and any idle clip or none must leave it unchanged.
			Assert.Equal(playing == "move", !before.Equals(critter.transform.position));
			if(playing == "idle") idle = true;
			if(playing == "idle2") idle2 = true;
			if(playing == "move" && (idle || idle2)) walkedAfterIdle = true;
		}
		Assert.True(idle && idle2 && walkedAfterIdle);
	}

	[Fact]
	public void AfterKillTimeItStandsStillForGood()
	{
		EnAn_critterBehavior critter = Started(5);
		// Runs one second past killTime and records the state. The next 60 s must then match it
		// exactly, so even a tiny drift in position or heading fails the test.
		for(int frame = 0; frame < 6 * Program.FramesPerSecond; frame++) critter.Update();
		Vector3 position = critter.transform.position;
		float heading = critter.transform.eulerAngles.y;
		string playing = Program.Playing(critter.animation);
		for(int frame = 0; frame < 60 * Program.FramesPerSecond; frame++) critter.Update();
		Assert.Equal(position, critter.transform.position);
		Assert.Equal(heading, critter.transform.eulerAngles.y);
		Assert.Equal(playing, Program.Playing(critter.animation));
	}
}

// The host's part: creates the critter, calls Start() once, then Update() frame after frame.
using System;
using UnityEngine;

/// <summary>
/// Runs the critter for the whole seconds given as the first argument, at 50 fixed frames per
/// second, and after each second prints its x and z position, its heading in degrees and the clip
/// it plays.
/// </summary>
public static class Program
{
	public const int FramesPerSecond = 50;

	public static void Main(string[] args)
	{
		int seconds = int.Parse(args[0]);
		EnAn_critterBehavior critter = new EnAn_critterBehavior();
		critter.Start();
		// Set after Start and not changed again here, so every frame steps by exactly 0.02 s.
		Time.deltaTime = 1.0f / FramesPerSecond;
		for(int second = 1; second <= seconds; second++)
		{
			for(int frame = 0; frame < FramesPerSecond; frame++) critter.Update();
			Vector3 position = critter.transform.position;
			Console.WriteLine("{0,4} s  x {1,8:F2}  z {2,8:F2}  heading {3,8:F1}  {4}", second, position.x, position.z, critter.transform.eulerAngles.y, Playing(critter.animation));
		}
	}

	public static string Playing(Animation animation)
	{
		if(animation.IsPlaying("move")) return "move";
		if(animation.IsPlaying("move2")) return "move2";
		if(animation.IsPlaying("idle")) return "idle";
		if(animation.IsPlaying("idle2")) return "idle2";
		return "none";
	}
}

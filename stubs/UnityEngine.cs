// Stand-in for the Unity engine, not Unity itself: only the members that the critter script and the
// start call. Transform moves and turns for real; nothing is drawn or blended.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}
	}

	public class Transform
	{
		public Vector3 position;
		//in degrees, not wrapped to 0..360
		public Vector3 eulerAngles;

		public void Rotate(float x, float y, float z)
		{
			eulerAngles = new Vector3(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}

		//moves along its own axes; only the turn about y is taken into account
		public void Translate(Vector3 v)
		{
			double yaw = eulerAngles.y * Math.PI / 180;
			position.x += (float)(v.x * Math.Cos(yaw) + v.z * Math.Sin(yaw));
			position.y += v.y;
			position.z += (float)(v.z * Math.Cos(yaw) - v.x * Math.Sin(yaw));
		}
	}

	public static class Time
	{
		//set by the host each frame
		public static float deltaTime;
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		//a whole number from min up to but not including max
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		private string playing;

		public AnimationState this[string name]
		{
			get
			{
				if(!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public void CrossFade(string name, float fadeLength)
		{
			playing = name;
		}
	}

	public class MonoBehaviour
	{
		public Transform transform = new Transform();
		public Animation animation = new Animation();
	}
}

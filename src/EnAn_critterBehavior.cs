/*
 * Drives a wandering critter with a small random state machine. Every behavChangeTime seconds,
 * Update may switch it between walking (1), idle (2) and idle2 (4). After killTime seconds it is
 * forced into state 3, which has no outgoing transition and no movement. While walking it swings
 * its heading back and forth and moves forward; the idle states only crossfade their clips.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EnAn_critterBehavior : MonoBehaviour
{
	private int state = 1;
	/// <summary>
	/// Lets at most one transition block run per tick; it is reset at the end of the tick.
	/// </summary>
	private bool stateChangeDone = false;
	private float timeCounter = 0;
	private float behavChangeTime = 1;
	private bool right = true;
	private float timeOfChange;	//in sec
	private float rotTimeCounter = 0;
	/// <summary>
	/// Current turn rate, clamped to plus or minus rotTreshold; right makes it decrease.
	/// </summary>
	private float lendulet;
	private float rnd;
	private float xStart;
	private float zStart;
	
	
	public float moveSpeed = 0.65f;
	public float moveAnimSpeed = 1.0f;
	//how fast it rotates
	public float rotSpeed = 1.0f;
	public float rotTreshold = 80;
	public float killTime = 200;
	
	//use if state == 1 (normal walk)
	public bool move2;
	private bool useMove2;
	
	//if this time runs out, change state to state 3
	private float killTimeCounter = 0;

	
	public virtual void Start()
	{
		// Integer overload, so this is 1, 2 or 3 seconds.
		behavChangeTime = UnityEngine.Random.Range(1,4);
		timeOfChange = UnityEngine.Random.Range(0,3);
		xStart = transform.position.x;
		zStart = transform.position.z;
		animation["move"].speed = moveAnimSpeed;
	}
	
	public virtual void Update()
	{
		
		
		//how often it changes state
		timeCounter += Time.deltaTime;
		killTimeCounter += Time.deltaTime; 
		
		if(timeCounter > behavChangeTime)
		{
			timeCounter = 0;

			//change behaviour of the critters
			if(state == 1 && stateChangeDone == false)
			{
				//state 1 to others
				rnd = UnityEngine.Random.Range(0, 100);
				// rnd is an integer from 0 to 99: below 10 goes to idle, 11 to 19 to idle2, and
				// the rest keep walking.
				if(rnd < 10) state = 2;
				if(rnd > 10 && rnd < 20) state = 4;
				
				// This is chosen apart from the state pick: below 60 the walk uses move with a 1
				// to 3 second timer, otherwise move2 with a 1 second timer.
				if(rnd < 60) 
				{
					useMove2 = false;
					behavChangeTime = UnityEngine.Random.Range(1,4);
				}
				else
				{
					useMove2 = true;
					behavChangeTime = 1;
				}
				
				//only 1 change
				stateChangeDone = true; 
			}
			
			//state 2 to others
			if(state == 2 && stateChangeDone == false)
			{  
				rnd = UnityEngine.Random.Range(0, 100);
				// 0 to 49 returns to walking, 76 to 99 goes to idle2, and 50 to 75 stays idle.
				if(rnd < 50) state = 1;
				if(rnd > 75) state = 4;
				
				//only 1 change
				stateChangeDone = true; 
			}
			
			//state 4 to others
			if(state == 4 && stateChangeDone == false)
			{
				rnd = UnityEngine.Random.Range(0, 100);
				if(rnd < 50) state = 1;
				if(rnd > 75) state = 2;
				
				//only 1 change
				stateChangeDone = true; 
			}
			
			//change back, for a new instance
			stateChangeDone = false; 
		}
		
		
		//switch behaviour to state 3 after killTime sec
		if(killTime < killTimeCounter && state != 3) 
		{		
			state = 3; 
		}
		
		if(state == 1)
		{
			rotTimeCounter += Time.deltaTime;
			if(rotTimeCounter > timeOfChange)
			{
				right = !right;
				timeOfChange = UnityEngine.Random.Range(0,3);
				rotTimeCounter = 0;
			}
			
			
			
			// The rate changes by 10 times rotSpeed per second; at rotSpeed 1 and 60 fps, that is
			// about 0.167 per frame.
			if(right == true) lendulet -= 10* Time.deltaTime * rotSpeed;
			if(right == false) lendulet += 10 * Time.deltaTime * rotSpeed;
			
			// Reaching a bound flips the direction, so the turn rate swings back.
			if(lendulet > rotTreshold)
			{
				lendulet = rotTreshold; 
				right = true;
			}
			
			if(lendulet < -rotTreshold)
			{
				lendulet = -rotTreshold; 
				right = false;
			}
			
            transform.Rotate(0,lendulet* Time.deltaTime * rotSpeed,0);  
			
			transform.Translate((new Vector3(0,0,moveSpeed)) * Time.deltaTime); 
			
			if(!animation.IsPlaying("move") && move2 == false)
			{
				animation.CrossFade("move", 0.3f);
				animation["move"].speed = moveAnimSpeed;
			}
			
			
 			// With move2 set, useMove2 picks between the move and move2 clips.
 			if(move2 == true)
			{
				if(!animation.IsPlaying("move") && useMove2 == false)
				{
					animation.CrossFade("move", 0.3f);
					animation["move"].speed = moveAnimSpeed;
				}
				
				if(!animation.IsPlaying("move2") && useMove2 == true)
				{
					animation.CrossFade("move2", 0.3f);
					animation["move2"].speed = moveAnimSpeed;
				}
			}
		}
		
		
		if(state == 2 && !animation.IsPlaying("idle")) animation.CrossFade("idle", 0.3f);
		
		
		if(state == 3)
		{
		}
		
		
		if(state == 4 && !animation.IsPlaying("idle2")) animation.CrossFade("idle2", 0.5f);
		
	}
	
	public virtual void Main()
	{

	}
}

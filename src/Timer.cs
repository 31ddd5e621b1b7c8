/*
 * Measures seconds since level load, minus the spans between pause and resume. Start resets the
 * timer and then marks it running. Toggle returns true once for each timeDelay seconds that pass.
 * With a delay of 2, it first fires when a poll sees elapsed time of at least 2, then again 2
 * seconds after that poll.
 */
using UnityEngine;

public class Timer:MonoBehaviour
{
	private bool isStarted = false;
	private bool isPaused = false;
	private double start = -1;
	double startTime = -1;
	double seconds = -1;
	float timeDelay;
	double start_paused_seconds = -1;
	double paused_seconds = -1;
	
	public void reset(){
		isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0;
		isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	
	public void Start(){
		reset ();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
		isPaused = false;
	}
	
	public void pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused = true;
	}
	
	public void resume(){
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
	}

	public void SetTimeDuration(float t){
		timeDelay = t;
	}

	/// <summary>
	/// Moving start later cuts the elapsed time by t; if start would pass the current time, reset
	/// sets the elapsed time back to zero.
	/// </summary>
	public void Increment(float t){
		start += t;
		if (start > Time.timeSinceLevelLoad) {
			reset ();
		}
	}
	/// <summary>
	/// Moving start earlier adds t to the elapsed time; a start below zero triggers reset instead.
	/// </summary>
	public void Decrement(float t){
		start -= t;
		if (start < 0) {
			reset ();
		}
	}


	public int GetElapsedTime ()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		} else {
			// While paused, this returns the seconds value from the last unpaused call, not the
			// time at which pause was called.
			return (int)seconds;
		}
	}

	public float GetElapsedSeconds ()
	{
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (float)seconds;
		} else {
			return (float)seconds;
		}
	}


	public bool Toggle(){
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			}else{
				return false;
			}
			
		}else{
			return false;
		}
	}



}

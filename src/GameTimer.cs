/*
 * Plain timer driven by Time.time that counts up, or down from a set duration, with pausing. The
 * value -1 marks an unset start, stop or countdown. Pauses are summed so that totalTime subtracts
 * them. addTime restarts a countdown from its remaining time, so start, pause, stop and the
 * reading all share these fields.
 */
using UnityEngine;

public class GameTimer
{
	
	protected float	_startTime;
	protected float	_stopTime;
	protected float	_pauseStartTime;
	protected float	_pauseTotalTime;
	protected bool	_paused;
	protected float _countdownTime;
	protected float _countdownTimer;
	
	/*
	=================*Constructor*=============
	========================================
*/
	public GameTimer()
	{
		reset();
	}
	
	/*
	=================*Reset*=============
	
	reset the timer
	
	========================================
*/
	public void reset()
	{
		_startTime			= -1.0f;
		_stopTime			= -1.0f;
		_countdownTime		= -1.0f;
		_pauseStartTime		= 0.0f;
		_pauseTotalTime		= 0.0f;
		_paused				= false;
	}
	
	/*
	=================*Start*=============
	
	starts (or re-starts) the timer 
	
	========================================
*/
	public void start(float countdownTime = -1)
	{
		reset();
		
		// Passing -1, the default, leaves the timer counting up; 0 gives a countdown that reads 0
		// at once.
		if (countdownTime != -1.0f)
		{
			_countdownTime = countdownTime;	
		}
		
		_startTime = Time.time;
	}
	
	/*
	=================*Stop*=============
	
	stop the timer
	
	========================================
*/
	public void stop()
	{
		if (_startTime != -1.0f)
		{
			// Unpauses first so the open pause is added to the total; unpause does nothing once
			// _stopTime is set.
			if (_paused)
			{
				unpause();
			}
		
			_stopTime = Time.time;
		}
	}
	
	/*
	=================*Pause*=============
	
	
	pause the timer (if it's running)
	
	========================================
*/
	public void pause()
	{
		if ((!_paused) &&
			(_stopTime == -1.0f) &&
			(_startTime != -1.0f))
		{
			_paused = true;	
			_pauseStartTime = Time.time;
		}
	}
	
	/*
	=================*Unpause*=============
	
	unpause the timer (if it's paused)
	
	========================================
*/
	public void unpause()
	{
		if ((_paused) &&
			(_stopTime == -1.0f) &&
			(_startTime != -1.0f))
		{
			_paused = false;
			_pauseTotalTime += (Time.time - _pauseStartTime);
		}
	}
	
	/*
	=================*TotalTime*=============
	get total time on timer
	
	========================================
*/
	public float totalTime
	{
		get
		{
			float pauseTime = _pauseTotalTime;
			if (_paused)
			{
				pauseTime += (Time.time - _pauseStartTime);
			}
			
			float returnTime;
			if (_startTime == -1.0f)
			{
				returnTime = 0.0f;
			}
			else if (_stopTime == -1.0f)
			{
				returnTime = (Time.time - _startTime) - pauseTime;
			}
			else
			{
				returnTime = (_stopTime - _startTime) - pauseTime;
			}
			
			// Example: start(60) at t=10, paused from 12 to 15; at t=30 elapsed is 20 - 3 = 17, so
			// the countdown reads 43.
			if (_countdownTime != -1.0f)
			{
				returnTime = (_countdownTime - returnTime);
				
				if (returnTime < 0.0f)
				{
					returnTime = 0.0f;
				}
			}
			
			return returnTime;
		}
	}
	
	/*
	=================*AddTime*=============
	
	for extra time bonus, etc
	
	========================================
*/
	public void addTime(float t, float maxt = 0)
	{
		if (_countdownTime == -1.0f)
		{
			// Count-up timers move the start later, so the elapsed reading drops by t.
			_startTime += t;
		}
		else
		{
			// start() clears the pause state, so it is saved here and re-applied after the
			// restart.
			bool p = paused;
			
			if (maxt > 0.0f)
			{
				// The new duration is the remaining time plus t, capped at maxt when maxt is
				// positive: 50 left, t 20, maxt 60 gives 60.
				start(Mathf.Min(maxt, totalTime + t));
			}
			else
			{
				start(totalTime + t);
			}
			
			if (p)
			{
				pause();
			}
		}
	}
	
	/*
	=================*getTimeAsString*=============
	
	gets the time in minutes:seconds string form
	
	========================================
*/
	public string getTimeAsString(string separator = ":", bool fillMinuteZeros = true, bool fillSecondZeros = true)
	{
		// Example: 125.7 s truncates to 125, giving "02:05"; -65 s gives minutes -1 and seconds -5
		// because C# division keeps the sign, so the text is "-01:05".
		int totalSeconds = (int)totalTime;
		int minutes = totalSeconds/60;
		int seconds = totalSeconds % 60;
		int absoluteSeconds = Mathf.Abs(seconds);
		int absoluteMinutes = Mathf.Abs(minutes);
		
		string s = string.Empty;
		if (totalSeconds < 0)
		{
			s += "-";
		}
		if (fillMinuteZeros && (absoluteMinutes < 10))
		{
			s += "0";
		}
		s += absoluteMinutes;
		s += separator;
		if (fillSecondZeros && (absoluteSeconds < 10))
		{
			s += "0";
		}
		s += absoluteSeconds;
		
		return s;
	}
	
	/*
	=================*startTime*=============
	========================================
*/
	public float startTime
	{
		get
		{
			return _startTime;
		}
	}
	
	/*
	=================*stopTime*=============
	========================================
*/
	public float stopTime
	{
		get
		{
			return _stopTime;
		}
	}
	
	/*
	=================*countdownTime*=============
	========================================
*/
	public float countdownTime
	{
		get
		{
			return _countdownTime;
		}
	}
	
	/*
	=================*paused*=============
	========================================
*/
	public bool paused
	{
		get
		{
			return _paused;
		}
		
	}
}

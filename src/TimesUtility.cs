/*
 * Provides time helpers. Three parsers turn a date string into a TimeSpan relative to now, and
 * each returns false with TimeSpan.Zero when the string is empty or unparseable. CDelayTime is a
 * pausable stopwatch on Time.realtimeSinceStartup that reports a timeout and repeating ticks.
 */
using UnityEngine;
using System;

public class TimesUtility
{
	/// <summary>
	/// Returns the time elapsed since strTime, which is negative when strTime lies ahead. The
	/// subtraction ignores DateTimeKind, so strTime is taken as UTC.
	/// </summary>
	public static bool TryGetTimeCheck(string strTime ,  out TimeSpan timeSpan)
	{
		timeSpan = TimeSpan.Zero;
		
		if(string.IsNullOrEmpty(strTime))
		{
			return false;
		}
		
		DateTime targetTime;
		if(!DateTime.TryParse(strTime, out targetTime))
		{
			return false;
		}
		DateTime gameTime = DateTime.UtcNow;
		timeSpan = gameTime - targetTime;
		return true;
	}
	
	/// <summary>
	/// Example with checkDay 3: if now is strTime plus 1 hour, the span is 2d23h, Days is 2, and
	/// the call returns true. If now equals strTime, Days is 3 and the call returns false. Once now
	/// passes strTime plus 3 days, it also returns false.
	/// </summary>
	public static bool TryGetTimeCheck(string strTime , int checkDay , out TimeSpan timeSpan)
	{
		timeSpan = TimeSpan.Zero;
		
		if(string.IsNullOrEmpty(strTime))
		{
			return false;
		}
		
		DateTime targetTime;
		if(!DateTime.TryParse(strTime, out targetTime))
		{
			return false;
		}
		targetTime = targetTime.AddDays(checkDay);
		DateTime curTime = DateTime.UtcNow;
		
		if(GameSetting.SelectServerIndex  == 0 )
		{
			curTime = System.DateTime.Now;
		}
		
		if( curTime > targetTime )
			return false;
		
		timeSpan = targetTime - curTime;
		if( timeSpan.Days >= checkDay )
			return false;
			
		return true;
	}
	
	public static bool TryGetLeftTime(string strTime ,  out TimeSpan timeSpan)
	{
		timeSpan = TimeSpan.Zero;
		
		if(string.IsNullOrEmpty(strTime))
		{
			return false;
		}
		
		DateTime targetTime;
		if(!DateTime.TryParse(strTime, out targetTime))
		{
			return false;
		}
		
		DateTime gameTime = DateTime.UtcNow;
		
		if( gameTime > targetTime )
			return false;
		
		timeSpan = targetTime - gameTime;
		return true;
	}

	public class CDelayTime
	{
		private float _fTime;
		private float _fCheckTime;
		private float _fDotCheckTime;
		private float _fDotInterval;
		private float _fPauseTime;
		private bool _bPlay;
		private bool _bSet;
		
		/// <summary>
		/// Set only records the threshold. Play clears _bSet, so IsSet is true just between Set and
		/// Play.
		/// </summary>
		public void Set( float checkTime )
		{
			_bSet = true;
			_fCheckTime = checkTime;
		}
	
		public float GetCheckTime()
		{
			return _fCheckTime;
		}
	
		public void SetDotInterval( float time )
		{
			_fDotInterval = time;
		}
	
		public void Play()
		{
			_bSet = false;
			_bPlay = true;
			_fTime = Time.realtimeSinceStartup;
			_fDotCheckTime = 0;
		}
		
		/// <summary>
		/// This shifts the start forward by fTime, never past now. For example, with a start of 10
		/// and now at 15, fTime 2 leaves 3 seconds elapsed and returns false. fTime 7 resets
		/// elapsed to 0 and returns true.
		/// </summary>
		public bool DiminishTime( float fTime )
		{
			bool bRet = false;
			float f = _fTime + fTime;
			if( Time.realtimeSinceStartup < f )
			{
				_fTime = Time.realtimeSinceStartup;
				bRet = true;
			}
			else
				_fTime = f;
			
			return bRet;
		}
	
		public void Stop()
		{
			_bPlay = false;
			// Saves the elapsed time. UnPause moves the start back by it, so the paused interval
			// doesn't count.
			_fPauseTime = Time.realtimeSinceStartup - _fTime;
		}
	
		public void UnPause()
		{
			_bPlay = true;
			_fTime = Time.realtimeSinceStartup - _fPauseTime;
		}
	
		public float DelayTime()
		{
			if(false == _bPlay)
			{
				return 0;
			}
	
			return Time.realtimeSinceStartup - _fTime;
		}
	
		public bool IsSet()
		{
			return _bSet;
		}
	
		public bool CheckTime()
		{
			if(false == _bPlay)
			{
				return false;
			}
	
			if(Time.realtimeSinceStartup - _fTime >= _fCheckTime)
			{
				return true;
			}
	
			return false;
		}
	
		public bool CheckDotInterval()
		{
			if( false == _bPlay)
			{
				return false;
			}
	
			// The thresholds run 0, d, 2d and so on, so the first call after Play fires. After a
			// long gap, each call catches up only one step.
			if(Time.realtimeSinceStartup - _fTime >= _fDotCheckTime)
			{
				_fDotCheckTime += _fDotInterval;
				return true;
			}
	
			return false;
		}
	
		public bool isPlay()
		{
			return _bPlay;
		}
	}
}

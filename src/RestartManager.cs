/*
 * Restarts the game: resets DestroyManager, then reloads build scene index 0.
 */
using UnityEngine;

public static class RestartManager 
{		
	public static void ReStart()
	{
		ClearMemory();

		Application.LoadLevel(0);
	}

	static void ClearMemory()
	{	
		DestroyManager.Reset();
	}
}

/*
 * Plays a sprite flipbook. Awake hides the sprite and shows the first name, so names must not be
 * empty. Each enable restarts StartAni, which shows the sprite, steps through names every frame
 * seconds, then hides it. If loop is set, it waits loopTime and starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISpriteAni : MonoBehaviour
{
	private UISprite _uiSprite;
	
	public List<string> names = new List<string>();
	public float frame = 0.2f;
	public bool loop;
	public float loopTime = 1f;

	private void Awake ()
	{
		_uiSprite = GetComponent<UISprite>();
		_uiSprite.enabled = false;
		_uiSprite.spriteName = names[0];
	}

	private void OnEnable ()
	{
		// Stopping and starting by name ends any earlier run before a new one begins, so
		// re-enabling never leaves two runs at once.
		this.StopCoroutine("StartAni");
		this.StartCoroutine("StartAni");
	}

	private IEnumerator StartAni ()
	{
		_uiSprite.enabled = true;

        foreach (string tex2D in names)
        {
			_uiSprite.spriteName = tex2D;
			yield return new WaitForSeconds(frame);
		}

		_uiSprite.enabled = false;

		if (loop) 
		{
			yield return new WaitForSeconds(loopTime);
			// Restarting by name keeps the new run stoppable by the StopCoroutine call in
			// OnEnable.
			this.StartCoroutine("StartAni");
		}
	}
}

/*
 * Plays short tween-and-spin animations for a dropped object. A Spin component is added in Awake
 * with zero rotation, and each Start method sets its speed. The item-drop chain runs through
 * callbacks named by string: it rises 1 unit, falls 0.7 units, stops spinning, waits one second,
 * rises again and then destroys itself. StartCard, StartGold and StartItem are one-shot rises with
 * no finishing callback.
 */
using UnityEngine;

public class Dropitem : MonoBehaviour
{
	private TweenPosition _twPos;
	private TweenRotation _twRot;
	private Spin _spin;

	void Awake()
	{
		// Every animation method writes to the spin speed, so it must exist from the start. A
		// speed of zero keeps the item still until an animation begins.
		_spin = gameObject.AddComponent<Spin>();
		_spin.rotationsPerSecond = Vector3.zero;
	}

	void OnDestroy()
	{
		_twPos = null;
		_twRot = null;
		_spin = null;
	}

	public void StartItemDropUp()
	{
		if( _twPos == null )
		{
			_twPos = gameObject.AddComponent<TweenPosition>();
		}
		_twPos.duration = 0.5f;
		_twPos.from = transform.localPosition;
		_twPos.to = _twPos.from + Vector3.up * 1.0f;
		_twPos.style = UITweener.Style.Once;
		_twPos.eventReceiver = gameObject;
		// The tween calls StartItemDropDown by name on this object when it finishes. The later
		// steps reuse this tween and its event receiver.
		_twPos.callWhenFinished = "StartItemDropDown";
		_twPos.ResetToBeginning();
		_twPos.PlayForward();

		_spin.rotationsPerSecond = Vector3.up * 2.0f;
	}

	/// <summary>
	/// Runs only after StartItemDropUp, which created the tween and set its receiver. It starts
	/// from wherever the rise ended, so the item settles 0.3 units above its starting point.
	/// </summary>
	public void StartItemDropDown()
	{
		_twPos.duration = 0.5f;
		_twPos.from = transform.localPosition;
		_twPos.to = _twPos.from + Vector3.down * 0.7f;
		_twPos.style = UITweener.Style.Once;
		_twPos.callWhenFinished = "EndItemDrop";
		_twPos.ResetToBeginning();
		_twPos.PlayForward();
	}

	public void EndItemDrop()
	{
		_spin.rotationsPerSecond = Vector3.zero;
		// The coroutine is started by its string name, so the name must match the method below.
		StartCoroutine( "ClearDropItem" );
	}

	private System.Collections.IEnumerator ClearDropItem()
	{
		yield return new WaitForSeconds( 1.0f );

		StartItemDropClear();
	}

	public void StartItemDropClear()
	{
		if( _twPos == null )
		{
			_twPos = gameObject.AddComponent<TweenPosition>();
		}
		// Random durations from 0.5 to 1 second stagger the exit of several items cleared at once.
		_twPos.duration = Random.Range( 0.5f, 1.0f );
		_twPos.from = transform.localPosition;
		_twPos.to = _twPos.from + Vector3.up * 1.0f;
		_twPos.style = UITweener.Style.Once;
		_twPos.eventReceiver = gameObject;
		_twPos.callWhenFinished = "EndItemDropClear";
		_twPos.ResetToBeginning();
		_twPos.PlayForward();

		_spin.rotationsPerSecond = Vector3.up * 0.5f + Vector3.left * 0.5f;
	}

	public void EndItemDropClear()
	{
		Destroy( gameObject );
	}

	public void StartCard()
	{
		// 초기화
		if( _twPos == null )
		{
			_twPos = gameObject.AddComponent<TweenPosition>();
		}

		// 올라가기
		_twPos.duration = 1.0f;
		_twPos.from = transform.localPosition;
		// Cards rise 200 units and gold rises 150 units, both over one second. Nothing is
		// destroyed at the end.
		_twPos.to = _twPos.from + Vector3.up * 200.0f;
		_twPos.style = UITweener.Style.Once;
		_twPos.ResetToBeginning();
		_twPos.PlayForward();

		_spin.rotationsPerSecond = Vector3.up * 2.0f;
	}

	public void StartGold()
	{
		if( _twPos == null )
		{
			_twPos = gameObject.AddComponent<TweenPosition>();
		}
		
		_twPos.duration = 1.0f;
		_twPos.from = transform.localPosition;
		_twPos.to = _twPos.from + Vector3.up * 150.0f;
		_twPos.style = UITweener.Style.Once;
		_twPos.ResetToBeginning();
		_twPos.PlayForward();

		_spin.rotationsPerSecond = Vector3.up * 2.0f;
	}

	public void StartItem()
	{
		if( _twPos == null )
		{
			_twPos = gameObject.AddComponent<TweenPosition>();
		}
		
		_twPos.duration = 0.5f;
		_twPos.from = transform.localPosition;
		_twPos.to = _twPos.from + Vector3.up * 150.0f;
		_twPos.style = UITweener.Style.Once;
		_twPos.ResetToBeginning();
		_twPos.PlayForward();

		// 아이템 회전...
		transform.GetChild( 0 ).localPosition = new Vector3( 0.0f, 0.06301013f, -0.1127707f );

		if( _twRot == null )
		{
			_twRot = transform.GetChild( 0 ).gameObject.AddComponent<TweenRotation>();
		}
		// The delay matches the 0.5 second rise, so the 20 degree tilt on the x axis starts as the
		// rise ends.
		_twRot.delay = 0.5f;
		_twRot.duration = 0.5f;
		_twRot.from = transform.GetChild( 0 ).localRotation.eulerAngles;
		_twRot.to = _twRot.from + new Vector3( -20.0f, 0.0f, 0.0f );
		_twRot.ResetToBeginning();
		_twRot.PlayForward();
	}
}

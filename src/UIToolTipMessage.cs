/*
 * Opens a tooltip for this object either on click or after a held press, and closes it on a later
 * touch. OnPress, OnClick and OnDrag set the shared m_bShow and m_bClick flags. Update turns those
 * flags into a delayed Send or a close, and Send picks the display path from tipType. m_bClick
 * keeps the tooltip open until the touch that opened it is released, so only the next touch closes
 * it.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/ToolTip Message")]
public class UIToolTipMessage : MonoBehaviour 
{
	private float	checkTime	= 0.5f;

	public float CheckTime
	{
		get
		{
			return checkTime;
		}
	}

	public string			targetObject	= "UIEventCommon";		//!< 이벤트 보낼 오브젝트
	public string			functionName;							//!< 이벤트 보낼 함수
	public bool				includeChildren;						//!< Sends a message to the target game object and all its children
	public Trigger			trigger;								//!< 클릭/롱탭
	public TipType			tipType = TipType.Skill;				//!< 툴팁 타입
	public string			tipID = string.Empty;					//!< 툴팁 타입이 Simple 일때 ID

	private	float			startTime;								//!< 터치 시작 시간
	private	bool			m_bShow			= false;				//!< 툴팁 오픈
	private bool			m_bClick		= false;				
	private	int				touchCount		= 0;					//!< Multitouch 갯수
	private	bool			isForceOpen		= false;				//!< 강제 오픈

	void Start()
	{
		m_bShow = false;
	}

	void OnPress(bool isPressed)
	{		
		if (trigger == Trigger.OnLongTab)
		{
			if(isPressed) 
			{
				m_bShow	= true;
				// Uses the realtime clock, so the 0.5 s hold checked in Update ignores
				// Time.timeScale. Example: a press at 10.0 waits at an Update at 10.3 and sends at
				// 10.5.
				startTime = Time.realtimeSinceStartup;
			}
			else
			{
				m_bShow = false;
				// Releasing the press hides the tooltip and also cancels a send that has not fired
				// yet.
				UITooltip.ShowText(null);
			}		
		}
	}


	void OnClick()
	{
		if (trigger == Trigger.OnClick && !m_bShow )
		{
			m_bClick = true;
			m_bShow	= true;
			Send();
		}
	}

	/// <summary>
	/// Any drag clears m_bShow, which cancels a pending long-tap send and stops Update's close
	/// check for an open tooltip.
	/// </summary>
	void OnDrag(Vector2 delta) 
	{
		// 외곽영역 드레그할시 툴팁OFF 다시타이머 초기화
		m_bShow = false;
	}

	public void OnForceOpen()
	{
		if( m_bShow == false )
		{
			isForceOpen = true;
			m_bShow		= true;
			m_bClick	= true;
		}
	}

	protected virtual void Send () 
	{		
		if( tipType == TipType.Skill )
		{
			if (string.IsNullOrEmpty(functionName)) return;

			// 보낼 GM지정
			GameObject go = gameObject;
			if (!string.IsNullOrEmpty(targetObject))
				go = GameObject.Find(targetObject);

			if (includeChildren)
			{
				Transform[] transforms = go.GetComponentsInChildren<Transform>();

				for (int i = 0, imax = transforms.Length; i < imax; ++i)
				{
					Transform t = transforms[i];
					t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			} 
		}
		else if( tipType == TipType.Simple )
		{
			if (string.IsNullOrEmpty(tipID)) return;

			// Table 참조하여 겟
			T_ID tid	= (T_ID)System.Enum.Parse(typeof(T_ID), tipID);
			string tip	= TextTranslation.GetText(tid);

			UITooltip.ShowSimpleTip(null, tip, gameObject);
		}
		else if( tipType == TipType.Item )
		{
			if (string.IsNullOrEmpty(functionName)) return;

			// 보낼 GM지정
			GameObject go = gameObject;
			if (!string.IsNullOrEmpty(targetObject))
				go = GameObject.Find(targetObject);

			if (includeChildren)
			{
				Transform[] transforms = go.GetComponentsInChildren<Transform>();

				for (int i = 0, imax = transforms.Length; i < imax; ++i)
				{
					Transform t = transforms[i];
					t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if( tipType == TipType.Status )
		{
			UITooltip.ShowStatusTip(gameObject);
		}
	}
	
	void Update()
    {
		if (!m_bShow)
			return;
		
		if(isForceOpen )		// 강제 오픈
		{
			touchCount = Input.touchCount;
			// In the editor, a held left mouse button counts as one touch.
			if (Application.isEditor ) touchCount = Input.GetMouseButton(0) ? 1 : 0;
			
			// The first frame with no touch clears m_bClick. After that, any new touch hides the
			// tooltip and ends the forced state.
			if( touchCount > 0 )
			{
				if(m_bClick)
					return;
				
				if(m_bShow)
				{
					isForceOpen = false;
					m_bShow = false;
					UITooltip.ShowText(null);
				}
			}
			else
			{
				m_bClick = false;
			}
		}
		else
		{
			if (trigger == Trigger.OnLongTab)
			{
				float timer = Time.realtimeSinceStartup - startTime;
			
				// Send fires once here; clearing m_bShow first stops Update from sending again on
				// every later frame.
				if (timer >= CheckTime)
				{
					m_bShow = false;
					Send();
				}
			}
			else
			{
				touchCount = Input.touchCount;
				
				if (Application.isEditor ) touchCount = Input.GetMouseButton(0) ? 1 : 0;

				if( touchCount > 0 )
				{
					if(m_bClick)
						return;
					
					if(m_bShow)
					{
						m_bShow = false;
						UITooltip.ShowText(null);
					}
				}
				else
				{
					m_bClick = false;
				}
			}
		}
	}

	#region enum

	public enum Trigger
	{
		OnClick,
		OnLongTab,
	}

	public enum TipType 
	{
		Simple,
		Skill,
		Item,
		Status,
	}
	#endregion
}

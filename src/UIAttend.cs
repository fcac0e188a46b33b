using MysticTower;
using UnityEngine;

public class UIAttend : MonoBehaviour
{
	// One entry per day of the attendance board.
	[SerializeField] UISprite[] _uiSpriteReward;
	[SerializeField] UILabel[] _uiLabelAmount;
	[SerializeField] GameObject[] _goCheck;
	[SerializeField] UIButton _uiButtonGet;

	void OnEnable()
	{
		// Keeps UIManager.CheckAttend from opening the board again this session.
		MonoSingleton<TempStorage>.Instance.IsAttend = true;
		UpdateAttend();
	}

	void UpdateAttend()
	{
		SATTENDANCE attend = MonoSingleton<GameManager>.Instance.Attendance;
		for (int i = 0; i < _goCheck.Length; i++)
		{
			AttendInfo info = tb_attend.GetAttendInfo(attend.iType, (byte)(i + 1));
			_uiSpriteReward[i].gameObject.SetActive(info != null);
			if (info != null)
			{
				_uiSpriteReward[i].spriteName = info.szReward_type_img;
				// Types 4 and 5 are tickets, whose amount is a ticket id.
				_uiLabelAmount[i].text = info.byReward_type == 4 || info.byReward_type == 5 ? string.Empty : string.Format("x{0}", info.nReward_base_amount);
			}
			_goCheck[i].SetActive(i < attend.iCount);
		}
		_uiButtonGet.isEnabled = !attend.bCheck;
	}

	public void BtnTouch_Get()
	{
		SATTENDANCE attend = MonoSingleton<GameManager>.Instance.Attendance;
		if (attend.bCheck)
			return;

		// Today's reward, shown by ATTENDMESSAGEBOX when the reply arrives.
		MonoSingleton<TempStorage>.Instance.cAttendInfo = tb_attend.GetAttendInfo(attend.iType, (byte)(attend.iCount + 1));
		NetBase_Request.Send(R_ID.RequestAttendanceReward);
	}

	public void OnNotifyAttendanceReward()
	{
		UpdateAttend();
	}

	public void BtnTouch_Close()
	{
		MonoSingleton<UIManager>.Instance.ClosePanel(G_ID.ATTEND);
		MonoSingleton<UIManager>.Instance.CheckForceOpenUI();
	}
}

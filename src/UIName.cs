using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A unit's name bar on the battle name panel: level, HP and experience gauges, buff icons, and
/// the numbers and words that pop up over the unit. Play_Data drives it.
/// </summary>
public class UIName : MonoBehaviour
{
	// Seconds a pop-up stays before it removes itself.
	private const float FLOATING_TIME = 1f;

	[SerializeField] private UIPanel _uiPanel = null;
	[SerializeField] private UILabel _lblLevel = null;
	[SerializeField] private UISprite _sprHP = null;
	[SerializeField] private UISprite _sprExp = null;
	[SerializeField] private UIGrid _gridBuff = null;
	[SerializeField] private UISprite _sprBuffIcon = null;
	[SerializeField] private FloatingText _floatingText = null;

	private Dictionary<short, GameObject> _buffIcons = new Dictionary<short, GameObject>();

	public UIPanel UIPanel { get { return _uiPanel; } }
	public Transform NamePos { get; set; }
	public Transform CenterPos { get; set; }
	// Where the last sub-skill effect was put; goSubEffect is the one that follows this bar.
	public EffectPosition tEffectPos { get; set; }
	public GameObject goSubEffect { get; set; }

	void Awake()
	{
		// Both are templates for the copies made below.
		_sprBuffIcon.gameObject.SetActive(false);
		_floatingText.gameObject.SetActive(false);
	}

	void LateUpdate()
	{
		// Stays over the unit's head; a sub-effect at the UI centre stays on its body.
		if (NamePos != null)
			transform.position = ToUI(NamePos.position);
		if (goSubEffect != null && tEffectPos == EffectPosition.UICenter)
			goSubEffect.transform.position = ToUI(CenterPos.position);
	}

	// The point on the name panel over a point of the field; unchanged without the two cameras.
	Vector3 ToUI(Vector3 worldPos)
	{
		Camera uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (Camera.main == null || uiCamera == null)
			return transform.position;
		Vector3 pos = Camera.main.WorldToScreenPoint(worldPos);
		pos.x /= Screen.width;
		pos.y /= Screen.height;
		pos.z = 0f;
		return uiCamera.ViewportToWorldPoint(pos);
	}

	public void SetColor(Color color)
	{
		_sprHP.color = color;
	}

	public void SetLevel(short level)
	{
		_lblLevel.text = level.ToString();
	}

	public void SetHP(float rate)
	{
		_sprHP.fillAmount = rate;
	}

	public void SetDamage(int damage, bool isCritical)
	{
		Floating(true, damage.ToString(), isCritical ? "Critical" : string.Empty, Color.red);
	}

	public void SetDamageState(int value, DamageType type, bool isCritical)
	{
		Floating(true, value > 0 ? value.ToString() : string.Empty, Word(type) + (isCritical ? " Critical" : string.Empty), Color.red);
	}

	public void SetHeal(int value, DamageType type)
	{
		Floating(true, value.ToString(), Word(type), Color.green);
	}

	public void SetStateAtTop(DamageType type)
	{
		Floating(false, string.Empty, Word(type), Color.yellow);
	}

	public void SetStateAtCenter(EffectType type)
	{
		Floating(true, string.Empty, type.ToString(), Color.yellow);
	}

	public void SetDamageStateAtCenter(int value, EffectType type)
	{
		Floating(true, value.ToString(), type.ToString(), Color.red);
	}

	public void SetLevelUp()
	{
		Floating(false, string.Empty, "Level Up", Color.yellow);
	}

	// eBlock reads "Block".
	string Word(DamageType type)
	{
		return type.ToString().Substring(1);
	}

	// A pop-up over the head, or at the body (center), that removes itself.
	void Floating(bool center, string value, string text, Color color)
	{
		FloatingText floating = NGUITools.AddChild(gameObject, _floatingText.gameObject).GetComponent<FloatingText>();
		floating.gameObject.SetActive(true);
		floating.tfCenter = center ? CenterPos : null;
		floating.Value = value;
		floating.ValueColor = color;
		floating.ValueShow = value.Length > 0;
		floating.Text = text;
		floating.TextShow = text.Length > 0;
		if (center)
			floating.transform.position = ToUI(CenterPos.position);
		floating.Invoke("DestroyMe", FLOATING_TIME);
	}

	/// <summary>
	/// Adds the level reached with the experience gained, shows the gauge and any level up, and
	/// returns the new level.
	/// </summary>
	public short SetExp(short level, long exp, long expGain, UnitType unitType)
	{
		short oldLevel = level;
		exp += expGain;
		ExpInfo info = MonoSingleton<TableManager>.Instance.GetExpInfo(level, unitType);
		while (info != null && exp >= info.totalExp + info.nextExp)
		{
			ExpInfo next = MonoSingleton<TableManager>.Instance.GetExpInfo((short)(level + 1), unitType);
			if (next == null)
				break;
			info = next;
			level++;
		}
		if (info != null)
			_sprExp.fillAmount = (float)(exp - info.totalExp) / info.nextExp;
		if (level != oldLevel)
		{
			SetLevel(level);
			SetLevelUp();
		}
		return level;
	}

	/// <summary>
	/// One icon per skill whose sub-states are on the unit.
	/// </summary>
	public void UpdateBuffIcons(UnitState unit)
	{
		foreach (short skillIndex in new List<short>(_buffIcons.Keys))
			UpdateBuffIcons(skillIndex, true);
		foreach (HaveSubActiveData data in unit.SubActiveList.Values)
			UpdateBuffIcons(data.nSkillIndex, false);
	}

	public void UpdateBuffIcons(short skillIndex, bool isClear)
	{
		GameObject goIcon;
		if (_buffIcons.TryGetValue(skillIndex, out goIcon) == isClear)
		{
			if (isClear)
			{
				// Out of the grid at once, so Reposition below no longer counts it.
				goIcon.transform.parent = null;
				Destroy(goIcon);
				_buffIcons.Remove(skillIndex);
			}
			else
			{
				goIcon = NGUITools.AddChild(_gridBuff.gameObject, _sprBuffIcon.gameObject);
				goIcon.SetActive(true);
				goIcon.GetComponent<UISprite>().spriteName = Utility.GetSkillIconName(skillIndex);
				_buffIcons.Add(skillIndex, goIcon);
			}
			_gridBuff.Reposition();
		}
	}
}

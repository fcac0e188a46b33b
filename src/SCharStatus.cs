/// <summary>
/// A unit's combat stats. Tables read the first six as hp, atk, def, ap, crt, crtFactor columns.
/// </summary>
public class SCharStatus
{
	public int		iHp;
	public int		iAtk;
	public int		iDef;
	public double	iAP;
	public int		iCrt;
	public int		iCrtFactor;
	public int		iAtk_Min;
	public int		iAtk_Max;
	public int		iBlock;
	public int		iBlockFactor;

	public SCharStatus Clone()
	{
		return (SCharStatus)MemberwiseClone();
	}
}

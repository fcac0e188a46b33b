/*
 * Supplies the UI's named colors. Each comes as a bracketed hex tag string for inline text and a
 * matching Color. The lookup methods pick one by rarity or by grade, returning a text, fill or
 * border color. The grade lookups offer a bright set and a darker Sub set, and unknown values fall
 * back to white.
 */
using UnityEngine;


public class UtilityColor
{
	public static readonly string DefaultOrange 		= "[EFAF2F]";
	/// <summary>
	/// Each Color channel is the tag's hex byte divided by 255, for example EF = 239 and 239/255 =
	/// 0.9372549.
	/// </summary>
	public static readonly Color DefaultOrangeColor 	= new Color(0.9372549f, 0.6862745f, 0.18431373f);
	
	public static readonly string DefaultBeige 			= "[EFDF8F]";
	public static readonly Color DefaultBeigeColor 		= new Color(0.9372549f, 0.8745098f, 0.56078434f);
	
	public static readonly string DefaultBronze 		= "[9F7F5F]";
	public static readonly Color DefaultBronzeColor 	= new Color(0.62352943f, 0.49803922f, 0.23137255f);
	
	public static readonly string Red 					= "[FF0000]";
	/// <summary>
	/// Color.red is (1, 0, 0), matching FF0000.
	/// </summary>
	public static readonly Color RedColor 				= Color.red;
	
	public static readonly string Orange 				= "[FF7F00]";
	/// <summary>
	/// For the green channel, 7F = 127 and 127/255 = 0.49803922.
	/// </summary>
	public static readonly Color OrangeColor 			= new Color(1f, 0.49803922f, 0);

	public static readonly string Yellow 				= "[FFFF00]";
	public static readonly Color YellowColor 			= new Color(1f, 1f, 0);

	public static readonly string Green 				= "[00FF00]";
	public static readonly Color GreenColor 			= Color.green;

	public static readonly string Teal 					= "[00FFFF]";
	public static readonly Color TealColor 				= Color.cyan;

	public static readonly string Blue 					= "[1F9FFF]";
	public static readonly Color BlueColor 				= new Color(0.12156863f, 0.62352943f, 1f);

	public static readonly string Pink 					= "[FF1FFF]";
	public static readonly Color PinkColor 				= new Color(1f, 0.12156863f, 1f);

	public static readonly string White 				= "[FFFFFF]";
	public static readonly Color WhiteColor 				= Color.white;

	public static readonly string Grey 					= "[BFBFBF]";
	public static readonly Color GreyColor 				= new Color(0.7490196f, 0.7490196f, 0.7490196f);

	public static readonly string Black 				= "[000000]";
	public static readonly Color BlackColor 			= Color.black;
	
	public static readonly string PastelToneGreen 		= "[3FFF7F]";
	public static readonly Color PastelToneGreenColor 	= new Color(0.24705882f, 1f, 0.49803922f);

	public static readonly string PastelTonePink 		= "[FF3FBF]";
	public static readonly Color PastelTonePinkColor 	= new Color(1f, 0.24705882f, 0.7490196f);

	public static readonly string Gem 					= "[5FBFFF]";
	public static readonly Color GemColor 				= new Color(0.37254903f, 0.7490196f, 1f);

	public static readonly string WhiteSub 				= "[B7B7B7]";
	/// <summary>
	/// Each channel is B7 = 183, and 183/255 = 0.7176471.
	/// </summary>
	public static readonly Color WhiteSubColor 			= new Color(0.7176471f, 0.7176471f, 0.7176471f);
	
	public static readonly string GreenSub 				= "[00BF00]";
	public static readonly Color GreenSubColor 			= new Color(0, 0.7490196f, 0);

	public static readonly string BlueSub 				= "[1777BF]";
	/// <summary>
	/// The channels are 17 = 23 (0.09019608), 77 = 119 (0.46666667) and BF = 191 (0.7490196).
	/// </summary>
	public static readonly Color BlueSubColor 			= new Color(0.09019608f, 0.46666667f, 0.7490196f);
	
	
	public static readonly string YellowSub 			= "[B7B700]";
	public static readonly Color YellowSubColor 		= new Color(0.7176471f, 0.7176471f, 0);
	
	public static readonly string OrangeSub 			= "[BF5F00]";
	public static readonly Color OrangeSubColor 		= new Color(0.7490196f, 0.37254903f, 0);
	
	public static readonly string RedSub 				= "[BF0000]";
	public static readonly Color RedSubColor 			= new Color(0.7490196f, 0, 0);
	
	public static readonly string PinkSub 				= "[BF17BF]";
	public static readonly Color PinkSubColor 			= new Color(0.7490196f, 0.09019608f, 0.7490196f);
	
	/// <summary>
	/// The border colors have no tag string and are reached only through GetRarityBorderColor.
	/// </summary>
	public static readonly Color RarityBorderColor1 = new Color(0.30980393f, 0.30980393f, 0.30980393f);
	public static readonly Color RarityBorderColor2 = new Color(0.019607844f, 0.54901963f, 0.019607844f);
	public static readonly Color RarityBorderColor3 = new Color(0.6862745f, 0.039215688f, 0.7254902f);
	public static readonly Color RarityBorderColor4 = new Color(0.039215688f, 0.37254903f, 0.78431374f);
	public static readonly Color RarityBorderColor5 = new Color(0.6862745f, 0.15686275f, 0.15686275f);
	
	/// <summary>
	/// Each channel is either 1 or 0.8745098 (223/255), or 0.7490196 in the orange one, giving pale
	/// tints.
	/// </summary>
	public static readonly Color YellowDamageFont 	= new Color(1f, 1f, 0.8745098f);
	public static readonly Color BlueDamageFont 	= new Color(0.62352943f, 0.8745098f, 1f);
	public static readonly Color RedDamageFont 		= new Color(1f, 0.8745098f, 0.8745098f);
	public static readonly Color OrangeDamageFont 	= new Color(1f, 0.8745098f, 0.7490196f);
	public static readonly Color GreenDamageFont 	= new Color(0.8745098f, 1f, 0.8745098f);
	
	/// <summary>
	/// Converts 0-255 channels to Unity's 0-1 range, with alpha defaulting to 255, which gives 1.
	/// For example, (239, 175, 47) yields DefaultOrangeColor. Inputs are not clamped, so 510 gives
	/// 2.0.
	/// </summary>
	public static Color ChangeNGUIColor( float r , float g , float b , float a = 255.0f)
	{
		Color tmpColor = new Color(r/255.0f,g/255.0f,b/255.0f,a/255.0f);
		return tmpColor;
	}
	
	/// <summary>
	/// RarityType에 맞는 컬러를 반환합니다.
	/// </summary>
	/// <param name="rarity">RarityType</param>
	/// <returns>컬러</returns>
	public static Color GetRarityColor(RarityType rarity)
	{
		// Superior is grey, Rare pastel green, Legend pastel pink, Unique blue and Epic red. Any
		// other value gives white.
		switch(rarity)
		{
			case RarityType.Superior:
				return GreyColor;
			case RarityType.Rare:
				return PastelToneGreenColor;
			case RarityType.Legend:
				return PastelTonePinkColor;
			case RarityType.Unique:
				return BlueColor;
			case RarityType.Epic:
				return RedColor;
			default:
				return Color.white;
		}
	}
	
	public static string GetRarityColorString(RarityType rarity)
	{
		// Mirrors GetRarityColor with tag strings. An unmatched rarity falls out of the switch and
		// gets White.
		switch( rarity )
		{
			case RarityType.Superior:
				return Grey;
			case RarityType.Rare:
				return PastelToneGreen;
			case RarityType.Legend:
				return PastelTonePink;
			case RarityType.Unique:
				return Blue;
			case RarityType.Epic:
				return Red;
		}
		
		return White;
	}
	
	public static Color GetRarityBorderColor(RarityType rarity)
	{
		// Each rarity maps to its numbered border color, from 1 for Superior to 5 for Epic, and
		// anything else gets white.
		switch( rarity )
		{
			case RarityType.Superior:
				return RarityBorderColor1;
			case RarityType.Rare:
				return RarityBorderColor2;
			case RarityType.Legend:
				return RarityBorderColor3;
			case RarityType.Unique:
				return RarityBorderColor4;
			case RarityType.Epic:
				return RarityBorderColor5;
		}
		
		return Color.white;
	}
	
	/// <summary>
	/// 캐릭터의 등급에 맞는 컬러반환
	/// </summary>
	/// <param name="grade">등급</param>
	/// <returns>컬러</returns>
	public static string GetGradeColorString(int grade)
	{
		// Grades 1 to 7 run White, Green, Blue, Yellow, Orange, Red and Pink. Zero, negative and
		// values above 7 give White, the same as grade 1.
		switch(grade)
		{
			case 1:
				return White;
			case 2:
				return Green;
			case 3:
				return Blue;
			case 4:
				return Yellow;
			case 5:
				return Orange;
			case 6:
				return Red;
			case 7:
				return Pink;
			default:
				return White;
		}
	}
	
	public static Color GetGradeColor(int grade)
	{
		// This matches GetGradeColorString grade for grade, returning the Color fields.
		switch(grade)
		{
			case 1:
				return WhiteColor;
			case 2:
				return GreenColor;
			case 3:
				return BlueColor;
			case 4:
				return YellowColor;
			case 5:
				return OrangeColor;
			case 6:
				return RedColor;
			case 7:
				return PinkColor;
			default:
				return WhiteColor;
		}
	}
	
	/// <summary>
	/// Returns the darker Sub tag for each grade, using the same 1-7 order. Out-of-range grades get
	/// WhiteSub.
	/// </summary>
	public static string GetGradeColorString_Sub(int grade)
	{
		switch(grade)
		{
			case 1:
				return WhiteSub;
			case 2:
				return GreenSub;
			case 3:
				return BlueSub;
			case 4:
				return YellowSub;
			case 5:
				return OrangeSub;
			case 6:
				return RedSub;
			case 7:
				return PinkSub;
			default:
				return WhiteSub;
		}
	}
	
	/// <summary>
	/// This matches GetGradeColorString_Sub, returning the Sub Color fields.
	/// </summary>
	public static Color GetGradeColor_Sub(int grade)
	{
		switch(grade)
		{
			case 1:
				return WhiteSubColor;
			case 2:
				return GreenSubColor;
			case 3:
				return BlueSubColor;
			case 4:
				return YellowSubColor;
			case 5:
				return OrangeSubColor;
			case 6:
				return RedSubColor;
			case 7:
				return PinkSubColor;
			default:
				return WhiteSubColor;
		}
	}
}

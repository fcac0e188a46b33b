/*
 * Loads the VIP level table from tab-separated text into a static dictionary keyed by level,
 * widened to short. Each row gives a level, its required payment and a text id. GetTable exposes
 * the dictionary directly and GetTextID queries it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class ViplevelInfo
{
	public byte				byLevel;				// vip레벨
	public int				nRq_payment;			// 결제금액
	public int				nText_id;				// 텍스트 인덱스
}


public class tb_vip_level : TableBase
{
	private static Dictionary<short, ViplevelInfo> _dic = new Dictionary<short, ViplevelInfo>();
	
	public static Dictionary<short, ViplevelInfo> GetTable{
		// Returns the live dictionary, so a caller's changes alter the table itself.
		get{ return _dic; }
	}
	
	public static int GetTextID( byte level )
	{		
		if( _dic.ContainsKey( (short)level ) )
		{
			return _dic[ (short)level].nText_id;
		}
		
		// -1 marks a level with no row.
		return -1;
	}


	public override void Load(string fileName)
	{
		_dic.Clear();
		
		using (StringReader LineText = new StringReader(fileName))
    	{
			string Line = LineText.ReadLine();
			
			//FirstLine and SecondLine is Description
			Line = LineText.ReadLine();
			
			while(true)
			{
				Line = LineText.ReadLine();
				if (Line == null)
					break;
				
				// 실제 데이터 파싱
				ViplevelInfo 	info = new ViplevelInfo();
				string[] 		Values = Line.Split('\t');
				int 			i = 0;
				if (Values.Length > 0)
				{
					// vip레벨				
					info.byLevel 		= byte.Parse( Values[i++] );
					// 결제금액
					info.nRq_payment	= int.Parse( Values[i++] );
					
					// 텍스트 인덱스			
					info.nText_id 		= int.Parse( Values[i++] );	

					// Only the first row for each level is kept. byte.Parse rejects levels outside
					// 0 to 255, which aborts Load.
					if( !_dic.ContainsKey( (short)info.byLevel ) )
						_dic.Add( (short)info.byLevel, info );
				}//if
			}//while
			
		}//using
	}
}

/*
 * Loads the tutorial help-box layout table into a static dictionary keyed by index.
 * GetTutorialPosInfo returns a row, or null for ids at or below zero or ids not loaded. Each row
 * gives an NPC type, a pointer of a TutorialArrowType at fingerPos, and a box at boxPos with its
 * width, height and text id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//튜토리얼 대화내용 HelpBox 정보를 읽어온다.
public class TutorialPosInfo
{
	public short 			index;						//몇번째 튜토리얼인지 알아낸다.
	public TutorialNPCType	npcType;
	public TutorialArrowType fingerType;
	/// <summary>
	/// These are screen-plane positions: only X and Y come from the table, and Z is always 0.
	/// </summary>
	public Vector3			fingerPos;
	public Vector3			boxPos;
	public short			boxWidth;
	public short			boxHeight;
	public int				textId;
}

public class tb_tutorial_pos : TableBase
{
	private static	Dictionary<short, TutorialPosInfo>		_dic = new Dictionary<short, TutorialPosInfo>();
	
	public static	TutorialPosInfo	GetTutorialPosInfo( short id )
	{
		if( id <= 0 )
			return null;
		
		TutorialPosInfo _info = null;
		if(_dic.TryGetValue(id, out _info))
			return _info;
		
		return null;
	}
    
    public override void Load(string fileName)
    {
        _dic.Clear();

        // The argument is the table text, not a path, and two header lines come before the data.
        using (StringReader LineText = new StringReader(fileName))
        {
            string Line = LineText.ReadLine();

            //FirstLine and SecondLine is Description
            Line = LineText.ReadLine();
            while (true)
            {
                Line = LineText.ReadLine();
                if (Line == null)
                    break;
                
                TutorialPosInfo tBoss = new TutorialPosInfo();
                string[] Values = Line.Split('\t');
                int i = 0;
                // The columns in order are index, npcType, fingerType, finger X, finger Y, box X,
                // box Y, boxWidth, boxHeight and textId. A short row throws
                // IndexOutOfRangeException and any parse failure throws, and either one leaves
                // Load unfinished.
                if (Values.Length > 0)
                {
					tBoss.index				= short.Parse(Values[i++]);
					tBoss.npcType			= (TutorialNPCType)Enum.Parse(typeof(TutorialNPCType), Values[i++]);
					tBoss.fingerType		= (TutorialArrowType)Enum.Parse(typeof(TutorialArrowType), Values[i++]);
					
					float fX = float.Parse(Values[i++]);
					float fY = float.Parse(Values[i++]);
					tBoss.fingerPos	= new Vector3(fX, fY, 0.0f);
					
					fX = float.Parse(Values[i++]);
					fY = float.Parse(Values[i++]);
					tBoss.boxPos	= new Vector3(fX, fY, 0.0f);
					tBoss.boxWidth			= short.Parse(Values[i++]);
					tBoss.boxHeight			= short.Parse(Values[i++]);
					tBoss.textId			= int.Parse(Values[i++]);
					
					// A repeated index keeps the first row.
					if (!_dic.ContainsKey(tBoss.index))
						_dic.Add(tBoss.index, tBoss);
					else
						continue;
                }
            }
        }
    }
}

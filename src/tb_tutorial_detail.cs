/*
 * Loads the tutorial detail table from tab-separated text into a static dictionary keyed by index,
 * which GetTutorialDetailInfo reads. Load must run before any lookup returns a row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//튜토리얼 디테일 정보를 읽어온다.
public class tb_tutorial_detail : TableBase
{
	private static	Dictionary<short, TutorialDetailInfo>		_dic = new Dictionary<short, TutorialDetailInfo>();
	
	public static	TutorialDetailInfo	GetTutorialDetailInfo( short id )
	{
		// Ids of zero or below and ids missing from the table both yield null.
		if( id <= 0 )
			return null;
		
		TutorialDetailInfo _info = null;
		if(_dic.TryGetValue(id, out _info))
			return _info;
		
		return null;
	}
    
    public override void Load(string fileName)
    {
        _dic.Clear();

        // The argument is read as the table text itself, not opened as a path.
        using (StringReader LineText = new StringReader(fileName))
        {
            string Line = LineText.ReadLine();

            //FirstLine and SecondLine is Description
            Line = LineText.ReadLine();
            while (true)
            {
                // The first two lines are skipped as headers. Each remaining line must hold eight
                // columns in this order: index, condition, exception, nextIdx, prevIdx,
                // npcImageNum, npcImagePos, textId.
                Line = LineText.ReadLine();
                if (Line == null)
                    break;
                
                TutorialDetailInfo tBoss = new TutorialDetailInfo();
                string[] Values = Line.Split('\t');
                int i = 0;
                // Split always returns at least one element, so a blank line passes this check,
                // and its empty field then makes short.Parse throw, ending Load.
                if (Values.Length > 0)
                {
					tBoss.index				= short.Parse(Values[i++]);
					tBoss.condition			= byte.Parse(Values[i++]);
					tBoss.exception			= int.Parse(Values[i++]);
					tBoss.nextIdx			= short.Parse(Values[i++]);
					tBoss.prevIdx			= short.Parse(Values[i++]);
					tBoss.npcImageNum 		= byte.Parse(Values[i++]);
					tBoss.npcImagePos		= byte.Parse(Values[i++]);
					tBoss.textId			= int.Parse(Values[i++]);
					
					// For a repeated index the first row is kept.
					if (!_dic.ContainsKey(tBoss.index))
						_dic.Add(tBoss.index, tBoss);
					else
						continue;
                }
            }
        }
    }
}

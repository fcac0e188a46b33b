/*
 * Loads the forced-tutorial table, which maps each G_ID to a tutorial table id, into a static
 * dictionary that GetTutorialForceInfo reads. A G_ID with no row yields null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//튜토리얼 강제 진행 정보를 읽어온다.
public class TutorialForceInfo
{
	public G_ID				gid;
	public short			tableID;		//는 현재 튜토리얼 테이블
}

public class tb_tutorial_force : TableBase
{
	/// <summary>
	/// Keyed by G_ID, and only the first row for each value is stored.
	/// </summary>
	private static	Dictionary<G_ID, TutorialForceInfo>		_dic = new Dictionary<G_ID, TutorialForceInfo>();
    
	public static	TutorialForceInfo	GetTutorialForceInfo(G_ID gid)
	{
		TutorialForceInfo _info = null;
		if(_dic.TryGetValue(gid, out _info))
			return _info;
		
		return null;
	}
	
    public override void Load(string fileName)
    {
        _dic.Clear();

        using (StringReader LineText = new StringReader(fileName))
        {
            string Line = LineText.ReadLine();

            //FirstLine and SecondLine is Description
            Line = LineText.ReadLine();
            while (true)
            {
                // Two header lines are skipped before this loop. Each data line holds the G_ID and
                // the short table id, separated by a tab.
                Line = LineText.ReadLine();
                if (Line == null)
                    break;

                TutorialForceInfo tBoss = new TutorialForceInfo();
                string[] Values = Line.Split('\t');
                int i = 0;
                if (Values.Length > 0)
                {
					// Enum.Parse accepts a member name or a numeric string and throws on anything
					// else, which aborts Load.
					tBoss.gid				= (G_ID)Enum.Parse(typeof(G_ID), Values[i++]);
					tBoss.tableID			= short.Parse(Values[i++]);

					if (!_dic.ContainsKey(tBoss.gid))
						_dic.Add(tBoss.gid, tBoss);
					else
						continue;
                }
            }
        }
    }
}

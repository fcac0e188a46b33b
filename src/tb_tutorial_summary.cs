/*
 * Loads tutorial summary rows into a static dictionary keyed by index and answers three queries
 * over it. They return the rows with no exception for a root name, the rows for a root name and a
 * given exception, and the chain of rows reached by following nextIdx. Each row carries up to six
 * components, whose names, link indices and image types sit in three fixed blocks of six columns,
 * so Load must skip the unused slots of each block.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//튜토리얼 요약 정보를 읽어온다.
public class ComponentData
{
	public string		componentName;
	public short		linkIndex;
	public byte			imageType;
}

public class TutorialSummaryInfo
{
	public short 			index;						//몇번째 튜토리얼인지 알아낸다.
	public byte 			condition;					//튜토리얼조건
	public int				exception;					//예외케이스 이 값이 채워져있으면 다른건 무시하고 이값에 해당하는 튜토리얼을 보여준다.(던전매칭 실패등등)
	public short			nextIdx;					//다음인덱스는 무엇이냐
	public short			prevIdx;					//이전인덱스는 무엇이냐
	public string			rootName;
	public string			subName;
	/// <summary>
	/// Holds one entry per component name read, in column order, and linkIndex and imageType are
	/// filled by position later in Load.
	/// </summary>
	public List<ComponentData>	componentData = new List<ComponentData>();
	public byte				npcImageNum;				//NPC이미지 번호
	public byte				npcImagePos;				//NPC이미지 좌우배치
	public int				textId;						// text테이블 참조
}

public class tb_tutorial_summary : TableBase
{
	private static	Dictionary<short, TutorialSummaryInfo>		_dic = new Dictionary<short, TutorialSummaryInfo>();
	
	//예외가 없는 튜토리얼만 뽑아낸다.
	public static	List<TutorialSummaryInfo>	GetTutorialSummaryList(string rootName)
	{
		if (string.IsNullOrEmpty(rootName))
			return null;
		
		List<TutorialSummaryInfo> _tmpList = new List<TutorialSummaryInfo>();
		
		// Condition 0 rows are inserted at the front, so they come before every condition 1 row.
		// Among themselves, the condition 0 rows run in reverse of the dictionary's enumeration
		// order, while condition 1 rows keep that order.
		foreach(TutorialSummaryInfo _info in _dic.Values) 
		{
			// 조건 0, 1 만
			if( _info.condition > 1 )
				continue;
			
			// 예외관련해서는 하지 않는다.
			if (_info.exception != 0)
				continue;
			
			// 진행도와 현재튜도리얼 상태가 일치하는지 검사
			if (rootName != _info.rootName)
				continue;
			
			// 일치하면 넣어준다.
			if(_info.condition == 0)
				_tmpList.Insert(0, _info);								// 제일 앞에 넣는다.
			else
				_tmpList.Add(_info);
		}
		
		// An empty list, not null, comes back when nothing matches, and null is returned only for
		// an empty rootName.
		return _tmpList;
	}
	
	public static	List<TutorialSummaryInfo>	GetTutorialSummaryExceptionList(string rootName, int exception)
	{
		if (string.IsNullOrEmpty(rootName))
			return null;
		
		// Zero means no exception in the table, so it is rejected here, and GetTutorialSummaryList
		// covers those rows.
		if (exception == 0)
			return null;
		
		List<TutorialSummaryInfo> _tmpList = new List<TutorialSummaryInfo>();
		
		foreach(TutorialSummaryInfo _info in _dic.Values) 
		{
			// 조건 0, 1 만
			if (_info.condition > 1)
				continue;
			
			// 해당예외미션이 아니면 제외.
			if (rootName != _info.rootName ||
				exception != _info.exception)
				continue;
			
			// 일치하면 넣어준다.
			if(_info.condition == 0)
				_tmpList.Insert(0, _info);								// 제일 앞에 넣는다.
			else
				_tmpList.Add(_info);
		}
		
		return _tmpList;
	}
	
	public static	List<TutorialSummaryInfo>	GetTutorialSummaryInfo_AllLink( short id )
	{
		if( id <= 0 )
			return null;
		
		List<TutorialSummaryInfo> _listSortInfo = new List<TutorialSummaryInfo>();
		
		TutorialSummaryInfo _info = null;
		short _idx = id;
		
		// Follows nextIdx from id: for id 3 whose nextIdx is 5, and 5 whose nextIdx is 0, the
		// result is [3, 5]. The walk stops at an index of zero or below, or at an index missing
		// from the table.
		while(_idx > 0)
		{
			if (_dic.TryGetValue(_idx, out _info))
			{
				_listSortInfo.Add(_info);
				_idx = _info.nextIdx;
			}
			else
				break;
		}
			
		return _listSortInfo;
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
                Line = LineText.ReadLine();
                if (Line == null)
                    break;

                TutorialSummaryInfo tBoss = new TutorialSummaryInfo();
                string[] Values = Line.Split('\t');
                int i = 0;
                if (Values.Length > 0)
                {
					tBoss.index				= short.Parse(Values[i++]);
					tBoss.condition			= byte.Parse(Values[i++]);
					tBoss.exception			= int.Parse(Values[i++]);
					tBoss.nextIdx			= short.Parse(Values[i++]);
					tBoss.prevIdx			= short.Parse(Values[i++]);
					tBoss.rootName			= Values[i++];				//Root
					tBoss.subName			= Values[i++];
					
					int nCnt = 0;
					// Up to six component names are read. A "-" ends the list early without
					// advancing i, so i then points at the "-" column.
					for(int j = 0; j < 6; j++)
					{
						string strComponentName	= Values[i];
												
						if(strComponentName == "-")
							break;
						
						ComponentData compData = new ComponentData();
						compData.componentName = strComponentName;
						tBoss.componentData.Add(compData);
						
						nCnt++;	
						i++;
					}
					
					// Worked example with two components: names fill columns 7 and 8 and "-" sits
					// at 9, so i is 9, and 9 + 6 − 2 = 13 is the first link column. After two
					// links i is 15 and the jump gives 19 for image types. After those, 21 + 4 =
					// 25 is npcImageNum, with textId at 27. With six names no "-" is read and i
					// lands on 13 directly.
					i = i + 6 - nCnt;	// Index 위치로
					
					for(int j = 0; j < nCnt; j++)
					{
						tBoss.componentData[j].linkIndex = short.Parse(Values[i++]);
					}
					
					i = i + 6 - nCnt;	// imagetype 위치로
					
					for(int j = 0; j < nCnt; j++)
					{
						tBoss.componentData[j].imageType = byte.Parse(Values[i++]);
					}
					
					i = i + 6 - nCnt;	// npcImage 위치로
					
					tBoss.npcImageNum 		= byte.Parse(Values[i++]);
					tBoss.npcImagePos		= byte.Parse(Values[i++]);
					tBoss.textId			= int.Parse(Values[i++]);
					
					if (!_dic.ContainsKey(tBoss.index))
						_dic.Add(tBoss.index, tBoss);
					else
						continue;
                }
            }
        }
    }
}

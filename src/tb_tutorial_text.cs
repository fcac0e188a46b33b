/*
 * Loads tutorial dialogue text into a static map from id to string, which GetText reads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

//튜토리얼 대화내용 text 정보를 읽어온다.
public class tb_tutorial_text : TableBase
{
	private static	Dictionary<int, string>		_dicText = new Dictionary<int, string>();

    public override void Load(string fileName)
    {
        _dicText.Clear();

        using (StringReader LineText = new StringReader(fileName))
        {
            string Line = string.Empty;
			
			// Unlike the other tables, no header lines are skipped here, and lines with an empty
			// first field are ignored.
			while (true)
            {
                Line = LineText.ReadLine();
                if (Line == null)
                    break;
                
                string[] Values = Line.Split('\t');

                // A non-numeric id or a line with no second column is logged and skipped, and
                // loading goes on with the next line.
                try 
				{
					if (Values.Length > 0 && !string.IsNullOrEmpty(Values[0]))
					{
						int id = int.Parse(Values[0]);
						
						// text
						if (!_dicText.ContainsKey(id))
							_dicText.Add(id, Values[1]);
					}
					
				}
				catch
				{
					LogManager.LogError("[tb_tutorial_text] Load Error\n{0}", Line);
				}	//catch
			}
        }
    }
	
	
	//-----------------key정보로 text를 얻어온다.---------------------//
	public static string GetText(int key)
	{
		if(_dicText.ContainsKey(key))
			return _dicText[key];
		
		// A missing key returns the literal text "NULL", never a null reference.
		return "NULL";
	}
}

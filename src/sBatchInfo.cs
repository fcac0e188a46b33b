using UnityEngine;
using System.Collections.Generic;


// 에셋등록 정보 : Batch 업로드 정보(단일처리로만 구현)
public class sBatchInfo{
    public List<int> BatchInfo = new List<int>();
    /// <summary>
    /// Stays 1 when uploads have no phase split.
    /// </summary>
    public int TotalPhase = 1;// guide : 기본값 페이즈 구분없으면 fix 1값으로 두기
}

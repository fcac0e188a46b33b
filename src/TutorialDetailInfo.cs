/// <summary>
/// One tutorial step, linked to neighbouring steps through nextIdx and prevIdx.
/// </summary>
public class TutorialDetailInfo
{
    public short index;
    public byte condition;
    public int exception;
    public short nextIdx;
    public short prevIdx;            // 이전 인덱스
    public byte npcImageNum;         // NPC 이미지
    public byte npcImagePos;         // NPC 위치
    public int textId;               // TEXT ID
}

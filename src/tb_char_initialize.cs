/// <summary>
/// No client code reads its rows, so the text is not parsed.
/// </summary>
public class tb_char_initialize : TableBase
{
}

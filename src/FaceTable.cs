/*
 * Loads face rows into a per-instance dictionary keyed by each row's index, and GetFaceInfo looks
 * one up by that index through the base class's Find.
 */
using System.Collections.Generic;

/// <summary>
/// A mercenary's hair model, hair texture and face texture numbers.
/// </summary>
public class FaceInfo
{
	public int		index;
	public byte		hairModel;
	public byte		hairTexture;
	public byte		faceTexture;
}

public class FaceTable : TableBase
{
	private Dictionary<int, FaceInfo> _dic = new Dictionary<int, FaceInfo>();

	public FaceInfo GetFaceInfo(int index)
	{
		return Find(_dic, index);
	}

	public override void Load(string fileName)
	{
		// Emptied first, so a reload drops rows left from a previous file.
		_dic.Clear();

		ReadRows(fileName, r =>
		{
			FaceInfo info = new FaceInfo();
			info.index = r.Int();
			info.hairModel = r.Byte();
			info.hairTexture = r.Byte();
			info.faceTexture = r.Byte();
			AddFirst(_dic, info.index, info);
		});
	}
}

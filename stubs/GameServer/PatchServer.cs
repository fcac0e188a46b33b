// Stand-in for the game's patch server: builds the table bundles from data/table as an editor's build would and serves them over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

class PatchServer
{
	// URL path under /Patch/ -> file bytes.
	readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>();
	readonly HttpListener _http = new HttpListener();

	// A bundle file as the engine stand-in reads it: a "#asset" line naming the main asset's type, then its body.
	static byte[] Bundle(string body) { return Encoding.UTF8.GetBytes("#asset TextAsset\n" + body); }

	// Every data/table/<TableType>.txt becomes table/<name lowercased>.assetbundle, encrypted with the game's own
	// FileEncrypt and the table's key. A file's version is its last change, so the client fetches only what changed.
	public PatchServer(string dataDir)
	{
		StringBuilder list = new StringBuilder();
		int top = 1;
		string tmp = Path.GetTempFileName();
		foreach (TableType type in Enum.GetValues(typeof(TableType)))
		{
			string txt = Path.Combine(dataDir, type + ".txt");
			if (!File.Exists(txt))
				continue;
			int version = (int)(File.GetLastWriteTimeUtc(txt) - new DateTime(2020, 1, 1)).TotalSeconds;
			string name = type.ToString().ToLower() + ".assetbundle";
			FileEncrypt.EncryptFile(File.ReadAllText(txt), tmp, KeyInfo.GetKey(type));
			_files[string.Format("android/{0}/table/{1}", version, name)] = Bundle(File.ReadAllText(tmp));
			list.AppendFormat("table\t{0}\t{1}\n", name, version);
			top = Math.Max(top, version);
		}
		File.Delete(tmp);
		AddArt(dataDir, list);
		_files["android/patchlist.assetbundle"] = Bundle(top + "\n" + list);
		// No zip pass: version 0 is never newer than the client's.
		_files["android/zippatchlist.assetbundle"] = Bundle("0\n");
	}

	// Blank art as the bundle build would ship it: a model view and an empty texture for each piece of equipment in
	// ItemTable, and for the hair and face choices of the character edit (1-3 each), under the names the game asks for.
	void AddArt(string dataDir, StringBuilder list)
	{
		const string part = "{\"children\":[{\"components\":{\"SkinnedMeshRenderer\":{}}}]}";
		const string weapon = "{\"components\":{\"MeshRenderer\":{}},\"children\":[{\"name\":\"AttachPos\"}]}";
		string text = File.ReadAllText(Path.Combine(dataDir, "ItemTable.txt"));
		new ItemTable().Load(text);
		foreach (string line in text.Split('\n').Skip(2))
		{
			ItemInfo info = line.Trim().Length > 0 ? ItemTable.GetItemInfo(int.Parse(line.Split('\t')[0])) : null;
			if (info == null)
				continue;
			bool isWeapon = info.property1 == PropertyType.Weapon || (EquipType)info.property2 == EquipType.shield;
			string folder = isWeapon ? "weapon" : ((SlotType)(info.property2 - 1)).ToString();
			for (int sex = isWeapon ? 0 : 1; sex <= (isWeapon ? 0 : 2); sex++)
				AddModel(list, folder, Utility.GetEquipModelName(info, sex), isWeapon ? weapon : part, info.texture);
		}
		for (byte sex = 1; sex <= 2; sex++)
			for (byte n = 1; n <= 3; n++)
			{
				AddModel(list, "face", Utility.GetHairModelName(n, sex), part, n);
				AddModel(list, "face", Utility.GetFaceModelName(sex), part, n);
			}
		AddBattleArt(dataDir, list);
	}

	// Each tb_mob row's model with its texture, and the rooms (scene bundles) of the stages in tb_stage: rooms 1-4 of a
	// normal or hard stage's theme, the secret room, and the duel room; and rooms 1-4 of each tower floor's theme.
	void AddBattleArt(string dataDir, StringBuilder list)
	{
		const string mob = "{\"components\":{\"Animator\":{},\"EffectDummy\":{}},\"children\":[{\"name\":\"Shadow\"},{\"name\":\"Body\",\"components\":{\"SkinnedMeshRenderer\":{}}}]}";
		foreach (string[] row in Rows(dataDir, "tb_mob"))
		{
			Add(list, "monster/prefab", row[1] + ".assetbundle", "#asset GameObject\n" + mob);
			Add(list, "monster/texture", string.Format("{0}_{1:00}.assetbundle", row[1], int.Parse(row[2])), "#asset Texture2D\n");
		}
		List<string> rooms = new List<string> { "map_challenge_01" };
		foreach (string[] row in Rows(dataDir, "tb_stage"))
			for (int room = 1; room <= 4; room++)
				rooms.Add(row[2] == "3" ? "map_secret_01" : Utility.GetRoomName(short.Parse(row[3]), byte.Parse(row[4]), room, int.Parse(row[2])));
		foreach (string[] row in Rows(dataDir, "tb_stage_tower"))
			for (int room = 1; room <= 4; room++)
				rooms.Add(Utility.GetTowerName(short.Parse(row[9]), room));
		foreach (string room in rooms)
			Add(list, "scene", room + ".assetbundle", "#scene\n{\"children\":[{\"name\":\"" + room + "\",\"components\":{\"RoomBase\":{}},\"children\":[{\"name\":\"Hide object\"}]}]}");
	}

	static IEnumerable<string[]> Rows(string dataDir, string table)
	{
		return File.ReadAllText(Path.Combine(dataDir, table + ".txt")).Split('\n').Skip(2).Where(l => l.Trim().Length > 0).Select(l => l.TrimEnd('\r').Split('\t'));
	}

	// The model with every texture number up to texNum; art never changes, so it is all version 1.
	void AddModel(StringBuilder list, string folder, string model, string view, int texNum)
	{
		Add(list, "equip/model/" + folder, model + ".assetbundle", "#asset GameObject\n" + view);
		for (int t = 1; t <= texNum; t++)
			Add(list, "equip/texture/" + folder, string.Format("{0}_{1:00}.assetbundle", model, t), "#asset Texture2D\n");
	}

	void Add(StringBuilder list, string address, string name, string body)
	{
		if (_files.TryAdd(string.Format("android/1/{0}/{1}", address, name), Encoding.UTF8.GetBytes(body)))
			list.AppendFormat("{0}\t{1}\t1\n", address, name);
	}

	public void Start(int port)
	{
		_http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
		_http.Start();
		new Thread(() =>
		{
			while (_http.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = _http.GetContext(); } catch (Exception) { return; }
				string path = ctx.Request.Url.AbsolutePath;
				byte[] data;
				if (path.StartsWith("/Patch/") && _files.TryGetValue(path.Substring(7), out data))
					ctx.Response.OutputStream.Write(data, 0, data.Length);
				else
					ctx.Response.StatusCode = 404;
				ctx.Response.Close();
			}
		}) { IsBackground = true }.Start();
	}
}

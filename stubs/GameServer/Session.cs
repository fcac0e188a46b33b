// Stand-in for the game's server: deleting an account and cancelling it, linking a guest account, and the operator's commands on standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using Nettention.Proud;
using MysticTower;

partial class Account
{
	// Set while the account waits for deletion; every logon is then answered with the cancel-deletion result.
	public DateTime? DeleteAsked;
}

partial class GameServer
{
	// NotifyFirstLogon result for an account waiting for deletion; NotifyChangeUserType results.
	const byte ERR_DELETING = 6, ERR_ONLY_GUEST = 2, ERR_OAUTH = 3, ERR_JOINED = 6;

	// The client drops its stored login on deletion and makes a new guest password, so the account takes the one this logon brings.
	bool DeletionPending(HostID h, Account a, string pw)
	{
		a.Pw = pw;
		return _s2c.NotifyFirstLogon(h, R, ERR_DELETING, a.Index, 0, Guid.Empty);
	}

	bool RequestUserInfoDelete(HostID h, RmiContext c, int idx, byte type, string id)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		if (a.Type != type || a.Id != id)
			return _s2c.NotifyUserInfoDelete(h, R, ERR_FAIL, string.Empty);
		a.DeleteAsked = DateTime.UtcNow;
		return _s2c.NotifyUserInfoDelete(h, R, OK, a.DeleteAsked.Value.ToString("yyyy-MM-dd HH:mm:ss"));
	}

	// Sent before logon, so the account is the one of that type and id.
	bool RequestUserInfoDeleteCancel(HostID h, RmiContext c, string id, byte type)
	{
		Account a = _accounts.Find(x => x.Type == type && x.Id == id);
		if (a == null || a.DeleteAsked == null)
			return _s2c.NotifyUserInfoDeleteCancel(h, R, ERR_FAIL);
		a.DeleteAsked = null;
		return _s2c.NotifyUserInfoDeleteCancel(h, R, OK);
	}

	// A guest account becomes the signed-in user's; its next logons are of that type and id.
	bool RequestChangeUserType(HostID h, RmiContext c, int idx, byte type, string id, string token)
	{
		Account a = Acc(h);
		if (a == null)
			return true;
		byte result = a.Type != (byte)LoginType.eGuest ? ERR_ONLY_GUEST : string.IsNullOrEmpty(id) || string.IsNullOrEmpty(token) ? ERR_OAUTH
			: _accounts.Exists(x => x.Type == type && x.Id == id) ? ERR_JOINED : OK;
		if (result == OK)
		{
			a.Type = type;
			a.Id = id;
		}
		return _s2c.NotifyChangeUserType(h, R, result, a.Type, a.Id);
	}

	// The operator's commands, one a line; the answer goes to standard error.
	//   drop NAME                         closes the connection of the player whose character is NAME
	//   stop / start                      stops listening and drops every player / listens again (accounts are kept)
	//   alarm NAME merc|item INDEX GAIN   tells every player that NAME gained that mercenary or item (GAIN 1 made, 2 random, 3 chosen)
	//   midnight                          turns the day now (Mail.cs)
	//   clear NAME STAGE                  sets NAME's highest normal stage cleared (an account edit; the player sees it at the next login)
	//   tower NAME FLOOR                  sets NAME's highest tower floor cleared (seen at the next login)
	//   season                            closes the duel season now (Duel.cs)
	//   level NAME N                      makes the player whose character is NAME level N (the experience that level starts at)
	public void Operator(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		lock (_net)
			Console.Error.WriteLine("operator: " + Command(w));
	}

	string Command(string[] w)
	{
		Account a = w.Length > 1 ? _accounts.Find(x => x.Char != null && x.Char.sName == w[1]) : null;
		switch (w[0])
		{
		case "stop":
			_net.Stop();
			return "stopped; every player dropped";
		case "start":
			_net.Start(Port, GameSetting.ServerGuid[GameSetting.SelectServerIndex]);
			return "listening on " + Port;
		case "drop":
			if (a == null)
				return "no player " + (w.Length > 1 ? w[1] : "");
			HostID[] hosts = _hosts.Where(p => p.Value == a).Select(p => p.Key).ToArray();
			foreach (HostID host in hosts)
				_net.CloseConnection(host);
			return string.Format("dropped {0} connection(s) of {1}", hosts.Length, w[1]);
		case "alarm":
			int index;
			byte gain;
			bool merc = w.Length > 2 && w[2] == "merc";
			if (a == null || w.Length != 5 || !(merc || w[2] == "item") || !int.TryParse(w[3], out index) || !byte.TryParse(w[4], out gain))
				return "alarm NAME merc|item INDEX GAIN (NAME a player's character)";
			if (merc ? !ServerData.MercJob.ContainsKey(index) : !ServerData.Items.Exists(i => i[0] == index))
				return "no " + w[2] + " " + index + " in the tables";
			SALARMMESSAGE msg = new SALARMMESSAGE { Type = (byte)(merc ? 2 : 1), Index = index, GainType = gain, UserIndex = a.Index, szName = a.Char.sName };
			foreach (HostID host in _hosts.Keys.ToArray())
				_s2c.NotifyAlarmMessage(host, R, msg);
			return string.Format("alarm sent to {0} player(s)", _hosts.Count);
		case "midnight":
			Midnight(true);
			return "a new day";
		case "season":
			DuelSeason(true);
			return "a new duel season";
		case "level":
			short level;
			if (a == null || w.Length != 3 || !short.TryParse(w[2], out level) || level < 1 || level > GameSetting.MAX_CHARACTER_LEVEL)
				return "level NAME N (NAME a player's character, N 1 to " + GameSetting.MAX_CHARACTER_LEVEL + ")";
			a.Char.iLevel = level;
			a.Char.iExp = (int)ServerData.PcExp[level - 1];
			return string.Format("{0} is level {1}", w[1], level);
		case "clear":
			short stage;
			if (a == null || w.Length != 3 || !short.TryParse(w[2], out stage) || stage < 0 || stage > 0 && ServerData.Stage(stage, (byte)eStageType.eNormal) == null)
				return "clear NAME STAGE (NAME a player's character, STAGE 0 or a normal stage in tb_stage)";
			a.Stage.iClearStage = stage;
			return string.Format("{0} has cleared normal stages up to {1}", w[1], stage);
		case "tower":
			short floor;
			if (a == null || w.Length != 3 || !short.TryParse(w[2], out floor) || floor < 0 || floor > 0 && !tb_stage_tower.GetDictionary.ContainsKey(floor))
				return "tower NAME FLOOR (NAME a player's character, FLOOR 0 or a floor in tb_stage_tower)";
			a.Stage.iTowerClearStage = floor;
			return string.Format("{0} has cleared tower floors up to {1}", w[1], floor);
		}
		return "commands: drop NAME | stop | start | alarm NAME merc|item INDEX GAIN | midnight | clear NAME STAGE | tower NAME FLOOR | season | level NAME N";
	}
}

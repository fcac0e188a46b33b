/*
 * Builds the battle stage for the current stage type. LoadStage picks the room scenes,
 * LoadBattleStage reads each room's asset bundle and counts finished loads, and the scenes are
 * then added with Application.LoadLevelAdditive. AddRoom places each room transform along the z
 * axis under the battle room and sets _bA and _bB, which LoadStage polls to order its scene loads.
 * _tfRooms keeps the placed rooms in order, so SetHideObject can toggle a room's hidden objects by
 * the current phase. Loaded bundles are kept in _assetBundle and unloaded when the manager is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 스테이지 관리.
/// </summary>
public class StageManager : MonoSingleton<StageManager>
{
	/// <summary>
	/// 현재 스테이지 정보
	/// </summary>
	private StageInfo _stageInfo;
	private StageTowerInfo _towerInfo;

	/// <summary>
	/// 불러온 맵 에셋번들 목록
	/// </summary>
    private List<AssetBundle> _assetBundle = new List<AssetBundle>();

	/// <summary>
	/// 불러온 맵 이름 체크
	/// </summary>
	private List<string> _sceneName = new List<string>();

	/// <summary>
	/// 룸 목록
	/// </summary>
	private List<Transform> _tfRooms = new List<Transform>();

	/// <summary>
	/// Incremented once per finished LoadBattleStage call, whether the download succeeded, failed
	/// or was skipped; it is never reset, so LoadStage's wait compares it against all loads started
	/// on this instance.
	/// </summary>
	private int _nRoomLoadCount = 0;

	/// <summary>
	/// Set by AddRoom on its first call outside the secret, PvP and friend battle types; LoadStage
	/// waits for it before adding the remaining rooms.
	/// </summary>
	private bool _bA = false;

	/// <summary>
	/// Set by AddRoom once _tfRooms holds at least maxPhase rooms; after that, further rooms are
	/// positioned but not recorded.
	/// </summary>
	private bool _bB = false;

	/// <summary>
	/// Room numbers are drawn from 1 up to this value.
	/// </summary>
	private readonly int MAX_ROOM_COUNT = 4;


	/// <summary>
	/// 초기화
	/// </summary>
	private void Awake()
	{
		// Parenting under the BattleManager object means destroying that object also destroys this
		// one.
		transform.parent = BattleManager.Instance.transform;

	}// end Awake

	/// <summary>
	/// 해제
	/// </summary>
	public override void OnDestroy()
	{
		for(int i = 0; i < _assetBundle.Count; ++i)
		{
			// Unload(true) also destroys the objects loaded from each bundle, so room assets are
			// released with it.
			_assetBundle[i].Unload(true);
		}

		_assetBundle.Clear();

		// Frees assets no longer referenced once the bundles are gone.
		Resources.UnloadUnusedAssets();

		base.OnDestroy();
	}// end OnDestroy

	private void CheckLastRoom()
	{
		// Stores the stage number as the last stage; hard stages also read NormalStageNum, and
		// other stage types change nothing.
		if(TempStorage.Instance.StageType == eStageType.eNormal)
		{
			UserInfo.Instance.CharStageInfo.iLastStage = (short)TempStorage.Instance.NormalStageNum;
		}
		else if(TempStorage.Instance.StageType == eStageType.eHard)
		{
			UserInfo.Instance.CharStageInfo.iHardLastStage = (short)TempStorage.Instance.NormalStageNum;
		}
	}


	/// <summary>
	/// 스테이지 구성
	/// </summary>
	/// <returns></returns>
	public IEnumerator InitBattleStage()
	{
		CheckLastRoom();

		// DeletePreviewT4M runs only after LoadStage has finished all of its yields.
		yield return StartCoroutine(this.LoadStage());
		DeletePreviewT4M(); // 스테이지 로딩 후 남은 프리뷰 메시를 한번 더 확인해서 지워준다.

	}// end InitBattleStage


	/// <summary>
	/// 스테이지를 로딩한다.
	/// </summary>
	/// <returns></returns>
	private IEnumerator LoadStage()
	{
		// PvP and friend battles use one fixed room, a single phase and no landscape texture.
		if(TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
		{
			BattleManager.Instance.maxPhase = 1;
			BattleScene.Instance.BattleLightMorning.SetActive(true);
			BattleScene.Instance.SetLandscapes(null);

			string strRoomName = "map_challenge_01";
			yield return StartCoroutine(this.LoadBattleStage(strRoomName));
			Application.LoadLevelAdditive(strRoomName);
		}
		else if(TempStorage.Instance.StageType == eStageType.eInfiniteTower)
		{
			_towerInfo = tb_stage_tower.GetTowerInfo(TempStorage.Instance.TowerStageNum);
			if(_towerInfo != null)
			{
				BattleManager.Instance.maxPhase = BattleManager.Instance.roomInfo.TotalPhase;
				BattleScene.Instance.BattleLightMorning.SetActive(true);

				List<string> roomNameList = new List<string>();
				string strRoomName99 = string.Empty;

				List<int> randomList = new List<int>();
				for(int i = 0; i < MAX_ROOM_COUNT; ++i)
				{
					randomList.Add(i+1);
				}

				// Picks maxPhase + 1 names: the first four draws take distinct numbers from 1 to 4
				// without replacement, later draws pick 1 to 4 at random and may repeat. With
				// maxPhase 5 that is six names, such as 3, 1, 4, 2 and then two random numbers.
				// strRoomName99 always gets the first name, since randomList is full on the first
				// pass.
				for(int i = 0; i < BattleManager.Instance.maxPhase + 1; ++i)
				{
					int rand = -1;
					string strRoomName = string.Empty;
					if(randomList.Count == 0)
					{
						rand = Random.Range(1, MAX_ROOM_COUNT + 1);
						strRoomName = Utility.GetTowerName(_towerInfo.mainTheme, rand);
					}
					else
					{
						rand = Random.Range(0, randomList.Count);
						strRoomName = Utility.GetTowerName(_towerInfo.mainTheme, randomList[rand]);

						if(strRoomName99 == string.Empty)
						{
							// 제일 다음 방 정보는 나중에 로딩해야 되기때문에 정보를 남겨둔다.
							strRoomName99 = strRoomName;
						}

						randomList.RemoveAt(rand);
					}

					roomNameList.Add(strRoomName);
				}

				// All bundle loads run at once; the loop below waits until each has counted itself
				// in _nRoomLoadCount.
				for(int i = 0; i < roomNameList.Count; ++i)
				{
					StartCoroutine(LoadBattleStage(roomNameList[i]));
				}

				while(_nRoomLoadCount != roomNameList.Count)
				{
					yield return null;
				}

				// The first room is added alone and the wait holds until AddRoom has seen it, so
				// it is placed ahead at +RoomSize; the rest then follow, and _bB waits for them to
				// fill _tfRooms.
				Application.LoadLevelAdditive(roomNameList[0]);

				while(!_bA)
				{
					yield return null;
				}

				for(int i = 1; i < roomNameList.Count; ++i)
				{
					Application.LoadLevelAdditive(roomNameList[i]);
				}

				while(!_bB)
				{
					yield return null;
				}

				// The first room name is loaded again after _bB is set; AddRoom places this copy
				// at the next z slot behind the recorded rooms without adding it to _tfRooms.
				Application.LoadLevelAdditive(strRoomName99);

				BattleScene.Instance.SetLandscapes(null);
			}
		}
		else if(TempStorage.Instance.StageType == eStageType.eSecret)
		{
			_stageInfo = tb_stage.GetStageInfo((short)TempStorage.Instance.SecretStageNum, 3);
			if(_stageInfo != null)
			{
				BattleManager.Instance.maxPhase = BattleManager.Instance.roomInfo.TotalPhase;
				BattleScene.Instance.BattleLightNight.SetActive(true);
				BattleScene.Instance.SetLandscapes(null);

				string strRoomName = "map_secret_01";
				yield return StartCoroutine(this.LoadBattleStage(strRoomName));
				Application.LoadLevelAdditive(strRoomName);
			}
		}
		else
		{
			// The stage type's byte value is passed as the table's type key.
			byte type = (byte)TempStorage.Instance.StageType;
			_stageInfo = tb_stage.GetStageInfo((short)TempStorage.Instance.NormalStageNum, type);
			if(_stageInfo != null)
			{
				BattleManager.Instance.maxPhase = BattleManager.Instance.roomInfo.TotalPhase;

				if(TempStorage.Instance.DifficultyType == eStageType.eNormal)
				{
					BattleScene.Instance.BattleLightMorning.SetActive(true);	
				}
				else
				{
					BattleScene.Instance.BattleLightNight.SetActive(true);
				}

				List<string> roomNameList = new List<string>();				
				// DifficultyType's byte value serves as the day/night index in both the room and
				// the landscape names.
				int dayNight = (byte)TempStorage.Instance.DifficultyType;
				string strRoomName99 = string.Empty;

				List<int> randomList = new List<int>();
				for(int i = 0; i < MAX_ROOM_COUNT; ++i)
				{
					randomList.Add(i+1);
				}

				for(int i = 0; i < BattleManager.Instance.maxPhase + 1; ++i)
				{
					int rand = -1;
					string strRoomName = string.Empty;
					if(randomList.Count == 0)
					{
						rand = Random.Range(1, MAX_ROOM_COUNT + 1);
						strRoomName = Utility.GetRoomName(_stageInfo.nMainThema, _stageInfo.nSubThema, rand, dayNight);
					}
					else
					{
						rand = Random.Range(0, randomList.Count);
						strRoomName = Utility.GetRoomName(_stageInfo.nMainThema, _stageInfo.nSubThema, randomList[rand], dayNight);

						if(strRoomName99 == string.Empty)
						{
							// 제일 다음 방 정보는 나중에 로딩해야 되기때문에 정보를 남겨둔다.
							strRoomName99 = strRoomName;
						}

						randomList.RemoveAt(rand);
					}

					roomNameList.Add(strRoomName);
				}

				for(int i = 0; i < roomNameList.Count; ++i)
				{
					StartCoroutine(LoadBattleStage(roomNameList[i]));
				}

				while(_nRoomLoadCount != roomNameList.Count)
				{
					yield return null;
				}

				Application.LoadLevelAdditive(roomNameList[0]);

				while(!_bA)
				{
					yield return null;
				}

				for(int i = 1; i < roomNameList.Count; ++i)
				{
					Application.LoadLevelAdditive(roomNameList[i]);
				}

				while(!_bB)
				{
					yield return null;
				}

				Application.LoadLevelAdditive(strRoomName99);

				// With nMainThema 2 and dayNight 1 this gives "landscapes_2_001".
				string strLandscapeName = string.Format("landscapes_{0}_{1:000}", _stageInfo.nMainThema, dayNight);

				yield return StartCoroutine(ResourceManager.Instance.Load_AssetBundle_Texture("texture/", strLandscapeName, null));

				Texture2D texLandscape = ResourceManager.Instance.GetResource_Texture2D("texture/", strLandscapeName);
				BattleScene.Instance.SetLandscapes(texLandscape);
			}
		}

		yield return null;
	}// end LoadStage


	/// <summary>
	/// 방 에셋번들 로딩
	/// </summary>
	private IEnumerator LoadBattleStage(string roomName)
	{
		// Repeated room names share one bundle. The bundle name is recorded only when the download
		// succeeds; a repeat started in the same frame finds it recorded once its download ends.
		if(!_sceneName.Contains(roomName))
		{
			// Bundles are read from local storage through WWW at scene/<roomName>.assetbundle
			// under the data path.
			string path = string.Format("file://{0}/scene/{1}.assetbundle", GameSetting.DefaultDataPath, roomName);
			WWW www = new WWW(path);
			yield return www;

			if(www.error == null && !_sceneName.Contains(roomName))
			{
				try
				{
					AssetBundle bundle = www.assetBundle;

					// load all assets in the asset bundle
					bundle.LoadAll();

					bundle.name = roomName;

					_sceneName.Add(roomName);
					_assetBundle.Add(bundle);
				}
				finally
				{
				}
			}
		}

		// Counted even when the name was already loaded or the download failed, so LoadStage's
		// wait ends once every started load has finished.
		_nRoomLoadCount++;
	}// end LoadBattleStage

	/// <summary>
	/// 전투씬 방 추가
	/// </summary>
	/// <param name="tfRoom">룸</param>
	public void AddRoom(Transform tfRoom)
	{
		tfRoom.parent = BattleScene.Instance.BattleRoom.transform;
		tfRoom.localScale = Vector3.one;

		// 비밀 스테이지, PvP

		if(TempStorage.Instance.StageType == eStageType.eSecret || TempStorage.Instance.StageType == eStageType.ePvP || TempStorage.Instance.StageType == eStageType.eFriendBattle)
		{
			// The last two characters of the object name give the room number, so room names must
			// be at least two characters long.
			string strRoomNum = tfRoom.name.Substring(tfRoom.name.Length - 2, 2);
			if(strRoomNum == "99")
			{
				// A "99" room goes one slot past the recorded rooms, or ahead at +RoomSize when
				// none are recorded yet; it is never added to _tfRooms.
				if(_tfRooms.Count > 0)
				{
					float z = _tfRooms.Count * -BattleScene.Instance.RoomSize;
					tfRoom.localPosition = new Vector3(0f, -0.008f, z);
				}
				else
				{
					tfRoom.localPosition = new Vector3(0f, -0.008f, BattleScene.Instance.RoomSize);
				}
			}
			else
			{
				// Recorded rooms stack toward negative z: with RoomSize 10 they sit at 0, -10,
				// -20.
				float z = _tfRooms.Count * -BattleScene.Instance.RoomSize;
				tfRoom.localPosition = new Vector3(0f, -0.008f, z);

				_tfRooms.Add(tfRoom);
			}
		}
		else
		{
			// With RoomSize 10 and maxPhase 3, the first room goes to +10, the next three to 0,
			// -10 and -20 with _bB set after the third, and the extra copy to -30.
			if(!_bA)
			{
				// 첫번 째 방
				_bA = true;
				tfRoom.localPosition = new Vector3(0f, -0.008f, BattleScene.Instance.RoomSize);
			}
			else if(_bB)
			{
				float z = _tfRooms.Count * -BattleScene.Instance.RoomSize;
				tfRoom.localPosition = new Vector3(0f, -0.008f, z);
			}
			else
			{
				float z = _tfRooms.Count * -BattleScene.Instance.RoomSize;
				tfRoom.localPosition = new Vector3(0f, -0.008f, z);
				
				_tfRooms.Add(tfRoom);

				if(BattleManager.Instance.maxPhase <= _tfRooms.Count)
				{
					// 마지막 방
					_bB = true;
				}
			}
		}
	}// end AddRoom

	/// <summary>
	/// 게임씬 컨텐츠 제거
	/// </summary>
	private void DeletePreviewT4M()
	{
		// DestroyImmediate is needed because Destroy defers removal to the end of the frame, so
		// Find would keep returning the same object and the loop would never end.
		while(true)
		{
			GameObject obj = GameObject.Find("PreviewT4M");
			if(obj == null)
				break;

			DestroyImmediate(obj);
		}
	}// end DeletePreviewT4M

	/// <summary>
	/// 히든 오브젝트 on/off
	/// </summary>
	/// <param name="isEnable"></param>
	public void SetEnableHideObject(int roomNum, bool isEnable)
	{
		// roomNum indexes _tfRooms, which leaves out the first room and the "99" rooms; only the
		// first child named "Hide object", in any letter case, is toggled.
		for(int i = 0; i < _tfRooms[roomNum].childCount; ++i)
		{
			Transform child = _tfRooms[roomNum].GetChild(i);
			if(child.name.Equals("Hide object", System.StringComparison.OrdinalIgnoreCase))
			{
				child.gameObject.SetActive(isEnable);
				break;
			}

		}
	}// end SetEnableHideObject

	/// <summary>
	/// 실행 단계에 따른 히든 오브젝트 활성화
	/// </summary>
	/// <param name="isEnable">활성화 체크</param>
	public void SetHideObject(bool isEnable)
	{
		// currPhase is used directly as the _tfRooms index, so phase 0 means the first recorded
		// room.
		SetEnableHideObject(BattleManager.Instance.currPhase, isEnable);

	}// end SetHideObject



}// end class StageManager

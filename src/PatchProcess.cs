/*
 * Brings the local data folder up to date with a remote patch server in two passes: first the zip
 * archive list, then the normal file list. StartPatch launches RunPatch and waits on _isFinished.
 * RunPatch reads the version of each locally saved list, downloads the server list, fills
 * _dicPatchInfo with entries newer than the local version, downloads each entry and then saves the
 * server list locally, so the next run starts from the new version. The version fields, flags and
 * _dicPatchInfo are shared by the coroutines and reset by PatchError, which either retries on its
 * own or asks the user. PlayerPrefs records how far a pass got, so an interrupted pass can skip
 * files it already saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

public class PatchProcess : MonoSingleton<PatchProcess>
{
	// ----------------------------------------- //
	// var & func.
	// ----------------------------------------- //
	private byte[] _bytesPatchList;
	/// <summary>
	/// Raw bytes of the server zip list, held until UpdateListFile saves them.
	/// </summary>
	private byte[] _bytesZipList;

	/// <summary>
	/// Version from the first line of the locally saved normal list; stays 0 while no readable list
	/// file exists.
	/// </summary>
	private int	_nLocalVersion;
	private int	_nNextLocalVersion;
    /// <summary>
    /// Version from the first line of the locally saved zip list; 0 on a first install.
    /// </summary>
    private int _nZipLocalVersion;
    /// <summary>
    /// Server zip list version; set back to _nZipLocalVersion when the zip pass is skipped, so the
    /// normal filter in MakePatchList then compares against the local zip version.
    /// </summary>
    private int _nZipNextVersion;

	private bool _isFinished;
	private bool _isSuccess;
	/// <summary>
	/// Consecutive failures counted by PatchError; reset to 0 on the third.
	/// </summary>
	private int _nRepatchCount;

    /// <summary>
    /// Set by MakePatchList when a server list is newer than the local one, and cleared by the
    /// Wi-Fi prompt's accept button, which is what releases the wait loops in RunPatch.
    /// </summary>
    private bool _isNewPatchVersion;
    /// <summary>
    /// True once the user has accepted the prompt or the device is on a local network; after that
    /// no further prompt is shown.
    /// </summary>
    private bool _isWifiMsgBox;

	private string PATCHFILE_NAME = "patchlist.assetbundle";
    private string ZIPPATCHFILE_NAME = "zippatchlist.assetbundle";

	/// <summary>
	/// Limit for server list requests, polled by CheckServerVersion and configured in Awake.
	/// </summary>
	TimesUtility.CDelayTime _timeOut = new TimesUtility.CDelayTime();

	struct PatchInfo
	{
		public string address;
		public string fileName;
		public int version;
	}

	/// <summary>
	/// Files to fetch in the current pass, keyed by file name so that only the newest version of
	/// each file is kept.
	/// </summary>
	Dictionary<string, PatchInfo> _dicPatchInfo = new Dictionary<string, PatchInfo>();

	void Awake()
	{
		if (GameManager.Instance.ManagerBase != null)
		{
			transform.parent = GameManager.Instance.ManagerBase.transform;
		}
		_timeOut.Set(5);
	}

    public override void OnDestroy()
    {
        _timeOut = null;
        _dicPatchInfo.Clear();

        _bytesPatchList = null;
        _bytesZipList = null;

        base.OnDestroy();
    }

	public IEnumerator StartPatch()
	{
        // Started by name so that PatchError can stop it with StopCoroutine("RunPatch") and
        // RetryPatch can start it again.
        StartCoroutine("RunPatch");

        // Retries restart RunPatch instead of ending it, so only a completed run ends this wait.
        while (!_isFinished)
			yield return null;

        // Resume markers are cleared only after a complete run, so the next patch begins at its
        // first file.
        PlayerPrefs.DeleteKey( "PATCH_VERSION" );
        PlayerPrefs.DeleteKey( "PATCH_INDEX" );

        Destroy(gameObject);
	}

	IEnumerator RunPatch()
	{
        // "컨텐츠 최신화 확인 중입니다." 문구 설정
        UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_CHECK_UPDATE_CONTENTS));
        GC.Collect();
        Resources.UnloadUnusedAssets();

#region [LocalCheck]
		// Both local versions must be known before the server lists are compared against them.
		yield return StartCoroutine(CheckLocalVersion(true));
        yield return StartCoroutine(CheckLocalVersion(false));
#endregion

        // Drops entries left by an earlier, failed attempt.
        _dicPatchInfo.Clear();

		// zip 파일 체크.
        if (GameSetting.SelectServerIndex == (int)LiveType.Amazon) // 아마존일경우는 아마존으로 전송하기
        {
            yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL_AMAZON, GameSetting.PLATFROM, ZIPPATCHFILE_NAME), true));
        }
        else
        {
            yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL, GameSetting.PLATFROM, ZIPPATCHFILE_NAME), true));
        }

        if (_nZipLocalVersion == 0)
        {
            // zip에 버젼이 0 이라면 초기 설치 이므로 패스 한다. 
        }
        else 
        {
            // 현재 버젼 체크
            if (GameSetting.SelectServerIndex == (int)LiveType.Amazon) // 아마존일경우는 아마존으로 전송하기
            {
                // check = true only reads the server version and does not store the list or fill
                // _dicPatchInfo.
                yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL_AMAZON, GameSetting.PLATFROM, PATCHFILE_NAME), false, true));
            }
            else
            {
                yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL, GameSetting.PLATFROM, PATCHFILE_NAME), false, true));
            }
		
           	// Example: local 5, server normal 10, server zip 12 gives gaps of 5 and 7, both under
           	// 20, so the zip pass is dropped and normal files alone bring the data up to date.
           	if ( (_nNextLocalVersion - _nLocalVersion) < 20 && (_nZipNextVersion - _nLocalVersion) < 20 )
		    {
                _isNewPatchVersion = false;
                _nZipNextVersion = _nZipLocalVersion;
            }
        }

        // A local-network connection counts as Wi-Fi, so no data-usage prompt is needed.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            _isWifiMsgBox = true;
        }

        // Accept runs BtnTouch_WifiCheck, which clears _isNewPatchVersion; the other button closes
        // the game.
        if (_isNewPatchVersion && !_isWifiMsgBox)
        {
            UIManager.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_WIFI), new Action<GameObject>(BtnTouch_WifiCheck), new Action<GameObject>(GameManager.Instance.Btn_CloseGame));
        }

		if( _isNewPatchVersion )
		{
			if( !_isWifiMsgBox )
            {
                // Spins each frame until the accept button clears the flag.
                while (_isNewPatchVersion)
                {
                    yield return null;
                }
            }

            yield return StartCoroutine( StartPatchUpdate( true ) );

            yield return null;

            UpdateListFile( true ); // 원격 서버에서 갱신받은 패치 파일로 대체 한다.
        }

        // normal 파일 체크.
        _dicPatchInfo.Clear();

        if(GameSetting.SelectServerIndex == (int)LiveType.Amazon) // 아마존일경우는 아마존으로 전송하기
        {
            yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL_AMAZON, GameSetting.PLATFROM, PATCHFILE_NAME), false, false));
        }
        else
        {
            yield return StartCoroutine(CheckServerVersion(string.Format("{0}{1}{2}", GameSetting.PATCH_URL, GameSetting.PLATFROM, PATCHFILE_NAME), false, false));
        }

        // Prompts here only if the zip pass neither prompted nor found a local network, since
        // accepting set _isWifiMsgBox.
        if (_isNewPatchVersion && !_isWifiMsgBox)
        {
            UIManager.Instance.OpenSystemMsgBox(string.Empty, TextTranslation.GetText(T_ID.MSG_WARNING_WIFI), new Action<GameObject>(BtnTouch_WifiCheck), new Action<GameObject>(GameManager.Instance.Btn_CloseGame));
        }

        if (!_isWifiMsgBox)
        {
            while (_isNewPatchVersion)
            {
                yield return null;
            }
        }

        // StartPatchUpdate does nothing when _dicPatchInfo is empty, so this also runs when
        // nothing is new.
        yield return StartCoroutine( StartPatchUpdate( false ) );

        yield return null;

        UpdateListFile( false ); // 원격 서버에서 갱신받은 패치 파일로 대체 한다.


        GC.Collect();
        GC.WaitForPendingFinalizers();
        Resources.UnloadUnusedAssets();


		// Releases the wait in StartPatch.
		_isFinished = true;
	}

	IEnumerator CheckLocalVersion(bool isZip)
	{
        string url = string.Empty;
        string filePath = string.Empty;

        if (isZip)
        {
            url = string.Format("file://{0}/{1}", GameSetting.DefaultDataPath, ZIPPATCHFILE_NAME);
            filePath = string.Format("{0}/{1}", GameSetting.DefaultDataPath, ZIPPATCHFILE_NAME);
        }
        else
        {
            url = string.Format("file://{0}/{1}", GameSetting.DefaultDataPath, PATCHFILE_NAME);
            filePath = string.Format("{0}/{1}", GameSetting.DefaultDataPath, PATCHFILE_NAME);
        }

        if (File.Exists(filePath))
        {
            using (WWW www = new WWW(url))
            {
                yield return www;

                if (www.error == null)
                {
                    // The list is stored as a TextAsset inside an asset bundle; its text holds one
                    // row per line.
                    TextAsset textAsset = UnityEngine.Object.Instantiate(www.assetBundle.mainAsset) as TextAsset;

                    string[] _RowDatas = textAsset.text.Split('\n');

                    if (_RowDatas.Length > 1)	// 1행은 버전입니다.
                    {
                        if (isZip)
                        {
                            _nZipLocalVersion = int.Parse(_RowDatas[0]);
                        }
                        else
                        {
                            _nLocalVersion = int.Parse(_RowDatas[0]);
                        }
                    }
                    // Unload(true) frees the bundle and its loaded assets once the version is
                    // read.
                    www.assetBundle.Unload(true);
                }

            }
        }
		GC.Collect();
        GC.WaitForPendingFinalizers();
	}

	/// <summary>
	/// Downloads a server list; isZip picks which fields it fills, and check limits it to the
	/// version number. Timeouts, request errors and parse failures all go to PatchError.
	/// </summary>
	IEnumerator CheckServerVersion( string url, bool isZip, bool check = false )
	{
        using (WWW www = new WWW(url))
        {
            UIManager.Instance.SetLoadingText2(string.Empty);
            
            _timeOut.Play();
            // Waits until the request finishes, reports an error or runs out of time.
            while ( !www.isDone && string.IsNullOrEmpty(www.error) && !_timeOut.CheckTime())
            {
                yield return null;
            }

            // The timeout is tested first, so a timed-out request is reported as a network failure
            // whatever its error state.
            if ( _timeOut.CheckTime() )   // TimeOut 
            {
                PatchError(TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK));
            }

            else if (www.error == null)
            {
                // A bad bundle, a non-numeric version or a malformed row throws here and is
                // reported below as a failed download of that list.
                try
                {
                    TextAsset textAsset = UnityEngine.Object.Instantiate(www.assetBundle.mainAsset) as TextAsset;

                    string[] _RowDatas = textAsset.text.Split('\n');   // 내용 (행 단위)

                    // patchlist 파일 적용
                    if (_RowDatas.Length > 1)	// 1행은 버전입니다.
                    {
                        if (isZip)
                        {
                            // The whole bundle is kept rather than just its text, so the saved
                            // file can be loaded again as a bundle by CheckLocalVersion.
                            _bytesZipList = www.bytes;

                            _nZipNextVersion = int.Parse(_RowDatas[0]);

                            UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_CEHCK_ZIP_FILE_VERSION)); // zip파일 버전 체크
                        }
                        else
                        {
                            if (!check)
                            {
                                _bytesPatchList = www.bytes;
                            }

                            _nNextLocalVersion = int.Parse(_RowDatas[0]);

                            UIManager.Instance.SetLoadingText(TextTranslation.GetText(T_ID.MSG_CHECK_NORMAL_FILE_VERSION)); // 일반파일 버전 체크
                        }

                        if (!check)
                        {
                            // The version fields above are set first because MakePatchList reads
                            // them.
                            MakePatchList(_RowDatas, isZip);
                        }
                    }

                    www.assetBundle.Unload(true);
                }
                catch
                {
                    if (isZip)
                    {
                        PatchError(string.Format(TextTranslation.GetText(T_ID.MSG_FAILED_FILE_DOWNLOAD), ZIPPATCHFILE_NAME));
                    }
                    else
                    {
                        PatchError(string.Format(TextTranslation.GetText(T_ID.MSG_FAILED_FILE_DOWNLOAD), PATCHFILE_NAME));
                    }
                }
            }
            else
            {
                PatchError(TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK));
            }
        }
		GC.Collect();
        GC.WaitForPendingFinalizers();
	}

	/// <summary>
	/// Reads tab-separated rows of address, file name and version after the version line, only when
	/// the server version exceeds the local one. Example: local 5, zip target 8, server 10; normal
	/// rows at 9 and 10 are kept, rows 6 to 8 are skipped as covered by the zip, and 11 is skipped
	/// as beyond the list's version.
	/// </summary>
	void MakePatchList( string[] data, bool isZip )
	{
        int _LocalVersion = 0;
        int _NextLocalVersion = 0;


        if (isZip)
        {
            _LocalVersion = _nZipLocalVersion;
            _NextLocalVersion = _nZipNextVersion;
        }
        else
        {
            _LocalVersion = _nLocalVersion;
            _NextLocalVersion = _nNextLocalVersion;
        }

        if (_NextLocalVersion > _LocalVersion)	// 현재 버전과 패치 텍스트 버전이 다르면 
		{
            if (!_isNewPatchVersion)
            {
                _isNewPatchVersion = true;
            }
            
            // 0행은 버전입니다.
            for (int i = 1; i < data.Length; i++)
            {
                string line = data[i];

                // Strips carriage returns so CRLF lists parse like LF lists.
                line = line.Replace("\r", string.Empty);

                if (string.IsNullOrEmpty(line))
                    continue;

                PatchInfo info = new PatchInfo();

                // A row with fewer than three fields or a non-numeric version throws, which
                // CheckServerVersion catches.
                string[] slist = line.Split('\t');

                info.address = slist[0];
                info.fileName = slist[1];
                info.version = int.Parse(slist[2]);

                if ( _NextLocalVersion < info.version )
                    continue;

                if (isZip && _LocalVersion >= info.version )
                    continue;

                // The normal pass skips versions at or below the higher of the zip target and the
                // local normal version.
                if (!isZip && (_nZipNextVersion > _nLocalVersion ? _nZipNextVersion : _nLocalVersion) >= info.version)
                {
                    continue;
                }

                // For a repeated file name the higher version replaces the stored one; on equal
                // versions the first row is kept.
                if (_dicPatchInfo.ContainsKey(info.fileName))
                {
                    if (info.version > _dicPatchInfo[info.fileName].version)
                    {
                        _dicPatchInfo.Remove(info.fileName);
                        _dicPatchInfo.Add(info.fileName, info);
                    }
                }
                else
                {
                    _dicPatchInfo.Add(info.fileName, info);
                }
            }
        }
    }

    /// <summary>
    /// Downloads the entries one by one, counting 1-based positions, and records each success in
    /// PlayerPrefs.
    /// </summary>
    IEnumerator StartPatchUpdate( bool isZip )
    {
        if ( _dicPatchInfo.Count > 0 )
        {
            T_ID textNum = T_ID.NONE;
            int _index = 0;

            if (isZip)
            {
                textNum = T_ID.MSG_ZIP_FILE_UPDATE;// "원격 서버 Zip파일 최신화 작업 중.. ({0}/{1})";
            }
            else
            {
                textNum = T_ID.MSG_NORMAL_FILE_UPDATE;// "원격 서버 파일 최신화 작업 중.. ({0}/{1})";
            }

            foreach (PatchInfo info in _dicPatchInfo.Values)
            {
                _index++;

                _isSuccess = false;

                // Resume example: stored version 10 and index 3 with target version 10 skips
                // positions 1 to 3 and starts downloading at position 4.
                if (PlayerPrefs.GetInt("PATCH_VERSION") == ((isZip) ? _nZipNextVersion : _nNextLocalVersion) &&
                    PlayerPrefs.GetInt("PATCH_INDEX") >= _index)
                {
                }
                else
                {
                    UIManager.Instance.SetLoadingText(string.Format(TextTranslation.GetText(textNum), _index, _dicPatchInfo.Count));

                    yield return StartCoroutine(RequestFileDownLoad(info));

                    if (_isSuccess)
                    {
                        PlayerPrefs.SetInt("PATCH_VERSION", (isZip) ? _nZipNextVersion : _nNextLocalVersion);
                        PlayerPrefs.SetInt("PATCH_INDEX", _index);
                    }
                    else
                    {
                        // Stops the pass at the first failure; PatchError has already been called
                        // by RequestFileDownLoad.
                        break;
                    }
                }
            }
        }
    }

     /// <summary>
     /// Fetches base URL + platform + version/address/fileName; for example, version 12, address
     /// "ui" and file "a.assetbundle" give "...12/ui/a.assetbundle". It saves the file under
     /// DefaultDataPath and sets _isSuccess only if every step succeeds.
     /// </summary>
     IEnumerator RequestFileDownLoad(PatchProcess.PatchInfo sInfo)
	{
        string servIP = string.Empty;
        if (GameSetting.SelectServerIndex == (int)LiveType.Amazon) // 아마존일경우는 아마존으로 전송하기
        {
            servIP = GameSetting.PATCH_URL_AMAZON;
        }
        else
        {
            servIP = GameSetting.PATCH_URL;
        }

        string FullAddress = string.Format("{0}{1}{2}/{3}/{4}",
                                            servIP,
                                            GameSetting.PLATFROM,
											sInfo.version,
											sInfo.address,
											sInfo.fileName
											);

		using (WWW www = new WWW(FullAddress))
		{
            while (!www.isDone)
            {
                yield return null;
                // Example: progress 0.456 shows as "46%".
                UIManager.Instance.SetLoadingText2(string.Format("{0:#}%", (www.progress * 100)));
            }

			yield return www;

            if (www.error == null)
            {
                try
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(GameSetting.DefaultDataPath);
                    sb.Append("/");
                    // An empty address puts the file straight under the data path; otherwise its
                    // folder is created first.
                    if (sInfo.address != string.Empty)
                    {
                        sb.Append(sInfo.address);
                        // Rejects an address or file name that resolves outside the data path,
                        // such as one containing "..", by throwing; the catch below routes it to
                        // PatchError.
                        if (!IsUnderDataPath(sb.ToString()))
                        {
                            throw new IOException(sInfo.address);
                        }
                        if (!Directory.Exists(sb.ToString()))
                        {
                            Directory.CreateDirectory(sb.ToString());
                        }

                        sb.Append("/");
                    }
                    sb.Append(sInfo.fileName);

                    if (!IsUnderDataPath(sb.ToString()))
                    {
                        throw new IOException(sInfo.fileName);
                    }

                    if (www.bytes.Length > 0)
                    {
                        // Rows with the address "zip" are archives and are extracted into the data
                        // path rather than saved at the computed path.
                        if (sInfo.address != "zip")
                        {
                            SaveFiles(www.bytes, sb.ToString());
                        }
                        else
                        {
                            UnZipFiles(www.bytes);
                        }
                    }

                    if (sInfo.address != "zip")
                    {
                        www.assetBundle.Unload(true);
                    }

                    // Reached only when every step above succeeded; StartPatchUpdate reads this
                    // flag.
                    _isSuccess = true;
				}
				catch
				{
                    PatchError(TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK));
				}

			}
			else
			{
				PatchError(TextTranslation.GetText(T_ID.MSG_FAILED_CONNECT_NETWORK));
			}
		}
		GC.Collect();
        GC.WaitForPendingFinalizers();
	}

    // 압축 해제 함수
    // ZIP 파일을 통채로 메모리로 읽어 들여서 압축을 풉니다
    // 압축은 반드시 ZIP형식만 가능합니다. 알짜 파일 만 처리 할 수 있습니다.
    // (폴더 정보는 계산 하지 않습니다)

    public void UnZipFiles( byte[] btData )
    {
        // Extracts each entry relative to the data path, for example "ui/icons/a.png" to
        // DefaultDataPath/ui/icons/a.png. Entries whose folder resolves outside the data path are
        // skipped, and only entries with both a name and an extension are written, so directory
        // entries only create folders.
        using (MemoryStream memStream = new MemoryStream(btData))
        {
            using (ZipInputStream zipStream = new ZipInputStream(memStream))
            {

                ZipEntry ent;

                while ((ent = zipStream.GetNextEntry()) != null)
                {
                    string directoryName = Path.GetDirectoryName(ent.Name);
                    string fileName = Path.GetFileName(ent.Name);
                    string fileExt = Path.GetExtension(fileName);

                    string gfilepath = string.Format("{0}/{1}", GameSetting.DefaultDataPath, directoryName);

                    if (!IsUnderDataPath(gfilepath))
                    {
                        continue;
                    }

                    if (!Directory.Exists(gfilepath))
                    {
                        Directory.CreateDirectory(gfilepath);
                    }

                    // 알짜 파일 만 처리 ( 폴더는 처리 하지 않습니다 )
                    if (fileName != string.Empty && fileExt != string.Empty)
                    {
                        using (FileStream streamWriter = File.Create(string.Format("{0}/{1}", gfilepath, Path.GetFileName(ent.Name))))
                        {
                            int size = 4096;
                            byte[] data = new byte[size];

                            // 쓰기..
                            while (true)
                            {
                                // Read returns bytes of the current entry only; 0 marks that
                                // entry's end.
                                size = zipStream.Read(data, 0, data.Length);
                                if (size > 0)
                                    streamWriter.Write(data, 0, size);
                                else
                                    break;
                            }
                        }
                    }
                }
            }
        }

        GC.Collect();
        GC.WaitForPendingFinalizers();
    }


	/// <summary>
	/// Saves the downloaded list over the local one, so the next CheckLocalVersion reads the new
	/// version. RunPatch calls it only after the pass's downloads have finished.
	/// </summary>
	void UpdateListFile(bool isZip)
	{
        string pPath = string.Empty;

		if( isZip )
		{
            pPath = string.Format("{0}/{1}", GameSetting.DefaultDataPath, ZIPPATCHFILE_NAME);

			if( _bytesZipList.Length > 0 )
			{
                SaveFiles(_bytesZipList, pPath);
			}
        }
		else
		{
            pPath = string.Format("{0}/{1}", GameSetting.DefaultDataPath, PATCHFILE_NAME);

			if( _bytesPatchList != null && _bytesPatchList.Length > 0 )
			{
                SaveFiles(_bytesPatchList, pPath);
			}
		}
		
		return;
	}


    /// <summary>
    /// Normalizes both paths to full form with one trailing separator, then compares prefixes.
    /// Example with root "/data/": "/data/ui/x" passes, while "/data/../etc" becomes "/etc/" and
    /// fails. The trailing separator stops "/data2" from matching.
    /// </summary>
    private static bool IsUnderDataPath( string path )
    {
        char sep = Path.DirectorySeparatorChar;
        string root = Path.GetFullPath(GameSetting.DefaultDataPath + "/").Replace(Path.AltDirectorySeparatorChar, sep).TrimEnd(sep) + sep;
        string full = Path.GetFullPath(path).Replace(Path.AltDirectorySeparatorChar, sep).TrimEnd(sep) + sep;
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    /// <summary>
    /// FileMode.Create overwrites any existing file at the path.
    /// </summary>
    void SaveFiles( byte[] b, string str )
    {
        FileStream fs = new FileStream(str, FileMode.Create);

        fs.Seek(0, SeekOrigin.Begin);
        fs.Write(b, 0, b.Length);
        fs.Dispose();
        fs.Close();

        fs = null;

        GC.Collect();
        GC.WaitForPendingFinalizers();
    }



	/// <summary>
	/// Its parameter matches the message-box callback signature; obj is not used.
	/// </summary>
	public void RetryPatch( GameObject obj )
	{

        StartCoroutine("RunPatch");
	}


	/// <summary>
	/// Stops RunPatch, drops the lists and versions so the retry reads everything again, and counts
	/// the failure.
	/// </summary>
	void PatchError( string strMsg )
	{
        StopCoroutine("RunPatch");

        _dicPatchInfo.Clear();

        _bytesPatchList = null;
        _bytesZipList = null;

        _nLocalVersion = 0;
        _nNextLocalVersion = 0;
        _nZipLocalVersion = 0;
        _nZipNextVersion = 0;

        _nRepatchCount++;
        // The third failure in a row stops automatic retries and leaves the retry to the user's
        // button.
        if (_nRepatchCount >= 3)	// 리트라이 횟수 늘림 2 -> 3
		{
			_nRepatchCount = 0;
            UIManager.Instance.OpenSystemMsgBox( "SYSTEM", strMsg, new System.Action<GameObject>(RetryPatch));
		}
		else
		{
			StartCoroutine( RetryPatch_Coroutine() );
		}
	}

	IEnumerator RetryPatch_Coroutine()
	{
		// At timeScale 1 this waits 5 seconds before retrying.
		yield return new WaitForSeconds(5 * Time.timeScale);

		RetryPatch(null);
	}

    /// <summary>
    /// Accept handler for the Wi-Fi prompt; clearing _isNewPatchVersion ends the wait loops in
    /// RunPatch.
    /// </summary>
    public void BtnTouch_WifiCheck( GameObject go )
    {
        _isWifiMsgBox = true;
        _isNewPatchVersion = false;
    }
}

/*
 * Boss-layout variant of the one-against-many staging. The layout comes from
 * "Pos/Warrior1_N_Boss", with N equal to the number of extra targets in multiTarget plus one. The
 * camera hangs under marker "3" with a near clip plane of 7. DirectStart saves the local positions
 * of the attacker, the main target and each extra target, plus the camera's parent and local
 * transform, before moving anything. DirectEnd writes them back after the fade and then clears the
 * saved list, so multiTarget must keep its length and order because both loops index it by the
 * saved list's positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 1명 대 다수 타겟이 보스일 경우.
/// </summary>
public class Direct_004 : Direct_Root , IEvent
{
    Transform _tfCameraParent;
    Vector3 _v3CameraPos = Vector3.zero;
    Vector3 _v3CameraRot = Vector3.zero;

    Vector3 _v3Pos_me = Vector3.zero;
    Vector3 _v3Pos_target = Vector3.zero;
    /// <summary>
    /// Extra-target positions in multiTarget order; filled by DirectStart and cleared only after
    /// DirectEnd's last frame.
    /// </summary>
    List<Vector3> _v3Pos_Sub = new List<Vector3>();

    public Direct_004()
    {
    }

    #region IEvent Impl

    /// <summary>
    /// 연출 시작시
    /// </summary>
    /// <param name="me">공격자</param>
    /// <param name="target">타겟</param>
    public IEnumerator DirectStart(UnitState me, UnitState target)
    {
        _me = me;
        _target = target;

        // 위치 조정.
        Transform p = null;
        Transform e = null;
        List<Transform> es = new List<Transform>();

        _v3Pos_me = _me.transform.localPosition;
        _v3Pos_target = target.transform.localPosition;

        foreach (UnitState unit in TurnProcess.Instance.AtteckTarget.multiTarget)
        {
            _v3Pos_Sub.Add(unit.transform.localPosition);
        }

        Transform tfPos = DirectScene.Instance.transform.FindChild("Pos");
        // With one extra target this looks up "Warrior1_2_Boss" and uses its markers "P", "1" and
        // "2".
        Transform tfJob = tfPos.FindChild(string.Format("Warrior1_{0}_Boss", _v3Pos_Sub.Count + 1));
        p = tfJob.FindChild("P");
        e = tfJob.FindChild("1");

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            es.Add(tfJob.FindChild((i + 2).ToString()));
        }

        _me.transform.localPosition = p.transform.localPosition;
        _target.transform.localPosition = e.transform.localPosition;

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            // Extra target i goes to marker i+2; es was filled in that order.
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = es[i].transform.localPosition;
        }

        // Only Player, Mercenary and Friend attackers keep the authored sides; for any other
        // attacker, every placed unit is mirrored.
        if (me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend)
        {

        }
        else
        {
            // 위치 반전.
            Vector3 v3PosTemp = _me.transform.localPosition;
            // Mirror in z: a center of 2 and a z of 5 give fZ 3 and a new z of -1.
            float fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _me.transform.localPosition = v3PosTemp;

            v3PosTemp = _target.transform.localPosition;
            fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _target.transform.localPosition = v3PosTemp;

            for (int i = 0; i < _v3Pos_Sub.Count; i++)
            {
                v3PosTemp = TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition;
                fZ = v3PosTemp.z - _fCenterZ;
                v3PosTemp.z = _fCenterZ - fZ;
                TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = v3PosTemp;
            }
        }

        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
        }

        // 카메라 조정.
        _tfCameraParent = _cameraMain.transform.parent;
        _v3CameraPos = _cameraMain.transform.localPosition;
        _v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

        Transform tf = DirectScene.Instance.CameraDummy;

        if (tf != null)
        {
            _cameraMain.transform.parent = tf.FindChild("3");
            // Gives 30 degrees at a manual height of 720 and 45 at 1080.
            _cameraMain.fieldOfView =  UIManager.Instance.nManualHeight * 30f / 720f;
            _cameraMain.nearClipPlane = 7;
            _cameraMain.transform.localPosition = Vector3.zero;
            _cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);
        }

        yield return null;

        // 기물 숨기기.
        StageManager.Instance.SetHideObject(true);
        HideObject();
    }

    /// <summary>
    /// 연출 끝났을때
    /// </summary>
    public IEnumerator DirectEnd() 
    {
        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.OpenPanel(G_ID.FADE_IN_OUT, null);

        yield return new WaitForSeconds(0.4f);
        // Sets the parent first, then the local position and rotation, so the saved values are
        // applied under the parent they came from.
        _cameraMain.transform.parent = _tfCameraParent;
        _cameraMain.nearClipPlane = 0.01f;
        _cameraMain.transform.localPosition = _v3CameraPos;
        _cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
        _cameraMain.fieldOfView = _fSaveFov;

        _me.transform.localPosition = _v3Pos_me;
        _target.transform.localPosition = _v3Pos_target;
        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
        }
        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);
        // Extra targets are turned back toward the attacker at its restored position.
        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
        }

        ShowObjects();

        // 기물 보여주기.
        StageManager.Instance.SetHideObject(false);

        yield return null;

        // Must be emptied before the next DirectStart, because the layout name and every loop
        // depend on this list's count.
        _v3Pos_Sub.Clear();
    }

    /// <summary>
    /// 사망했을때 연출
    /// </summary>
    public IEnumerator DirectDie() {
        yield return true;
    }

    /// <summary>
    /// 맞았을때 연출
    /// </summary>
    public IEnumerator DIrectHit() {

        SetLookAtTarget(_target, true);

        yield return true;
    }
    #endregion
}

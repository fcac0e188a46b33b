/*
 * Stages one attacker against a main target plus the extra targets in
 * TurnProcess.Instance.AtteckTarget.multiTarget. It picks the layout "Pos/Warrior1_N", where N
 * counts the main target and the extras. DirectStart records every unit's local position, then
 * moves the attacker to marker "P", the main target to "1" and extra target i to marker i+2. It
 * mirrors them all in z for attackers other than Player, Mercenary or Friend, and aims everyone at
 * the attacker. DirectEnd restores positions, facing and the camera from the saved fields and
 * clears the saved list, so multiTarget must keep its count and order between the two calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 1명 대 다수
/// </summary>
public class Direct_003 : Direct_Root , IEvent
{
    Transform _tfCameraParent;
    Vector3 _v3CameraPos = Vector3.zero;
    Vector3 _v3CameraRot = Vector3.zero;

    Vector3 _v3Pos_me = Vector3.zero;
    Vector3 _v3Pos_target = Vector3.zero;
    /// <summary>
    /// Holds one saved position per extra target, in multiTarget order. It is emptied only at the
    /// very end of DirectEnd, so a second DirectStart before that would append to the old entries.
    /// </summary>
    List<Vector3> _v3Pos_Sub = new List<Vector3>();

    public Direct_003()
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
        // Two extra targets give "Warrior1_3", whose markers "P", "1", "2" and "3" are used.
        Transform tfJob = tfPos.FindChild(string.Format("Warrior1_{0}",_v3Pos_Sub.Count+1));
        p = tfJob.FindChild("P");
        e = tfJob.FindChild("1");

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            // Markers start at "2" because "1" belongs to the main target.
            es.Add(tfJob.FindChild((i + 2).ToString()));
        }

        _me.transform.localPosition = p.transform.localPosition;
        _target.transform.localPosition = e.transform.localPosition;

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = es[i].transform.localPosition;
        }

        if (me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend)
        {

        }
        else
        {
            // 위치 반전.
            Vector3 v3PosTemp = _me.transform.localPosition;
            // New z is 2*_fCenterZ - z; a center of 4 and a z of 7 give 1.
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
            // Extra targets face the attacker, while the attacker faces only the main target.
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
        }

        // 카메라 조정.
        _tfCameraParent = _cameraMain.transform.parent;
        _v3CameraPos = _cameraMain.transform.localPosition;
        _v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

        Transform tf = DirectScene.Instance.CameraDummy;

        if (tf != null)
        {
            _cameraMain.transform.parent = tf.FindChild("2");
            // Gives 22 degrees at a manual height of 720.
            _cameraMain.fieldOfView = (UIManager.Instance.nManualHeight) *  22f / 720f;
            _cameraMain.nearClipPlane = 8;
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
        // Runs 0.4 s after the fade panel opens. Reparenting before writing the local values makes
        // them relative to the original parent.
        _cameraMain.transform.parent = _tfCameraParent;
        _cameraMain.nearClipPlane = 0.01f;
        _cameraMain.transform.localPosition = _v3CameraPos;
        _cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
        _cameraMain.fieldOfView = _fSaveFov;

        _me.transform.localPosition = _v3Pos_me;
        _target.transform.localPosition = _v3Pos_target;
        // Index i matches the order in which the positions were saved from multiTarget in
        // DirectStart.
        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
        }
        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);

        for (int i = 0; i < _v3Pos_Sub.Count; i++)
        {
            TurnProcess.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
        }

        ShowObjects();

        // 기물 보여주기.
        StageManager.Instance.SetHideObject(false);

        yield return null;

        // Clearing here leaves the list empty for the next DirectStart.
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

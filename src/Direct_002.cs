/*
 * Same one-against-one staging, but the marker positions come from "Pos/Warrior1_1_Boss". The
 * camera is mounted on CameraDummy marker "1" with a wider field of view and a near clip plane of
 * 5. DirectStart records the units' local positions and the camera's parent, local position and
 * rotation. DirectEnd pauses 0.5 s, opens a fade panel and waits another 0.4 s, then writes those
 * values back, re-aims both units and shows the hidden objects. DirectDie only yields once, and
 * DIrectHit calls SetLookAtTarget on the stored target.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 1명 대 1명 하지만 타겟이 보스일 경우.
/// </summary>
public class Direct_002 : Direct_Root, IEvent
{
    Transform _tfCameraParent;
    Vector3 _v3CameraPos = Vector3.zero;
    Vector3 _v3CameraRot = Vector3.zero;

    Vector3 _v3Pos_me = Vector3.zero;
    Vector3 _v3Pos_target = Vector3.zero;

    public Direct_002()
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
        Transform tfPos = DirectScene.Instance.transform.FindChild("Pos");
        p = tfPos.FindChild("Warrior1_1_Boss").FindChild("P");
        e = tfPos.FindChild("Warrior1_1_Boss").FindChild("1");

        _v3Pos_me = _me.transform.localPosition;
        _v3Pos_target = _target.transform.localPosition;

        _me.transform.localPosition = p.transform.localPosition;
        _target.transform.localPosition = e.transform.localPosition;

        // Player, Mercenary and Friend attackers keep the layout as authored; any other attacker
        // type flips it in the branch below.
        if (me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend)
        {

        }
        else 
        {
            // 위치 반전.
            Vector3 v3PosTemp = _me.transform.localPosition;
            // Reflects z about _fCenterZ; with a center of 0, a marker at z 6 ends at -6.
            float fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _me.transform.localPosition = v3PosTemp;

            v3PosTemp = _target.transform.localPosition;
            fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _target.transform.localPosition = v3PosTemp;
        }

        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);

        // 카메라 조정.
        _tfCameraParent = _cameraMain.transform.parent;
        _v3CameraPos = _cameraMain.transform.localPosition;
        _v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

        // If CameraDummy is null the camera stays where it is, but its state has still been saved
        // and is restored in DirectEnd.
        Transform tf = DirectScene.Instance.CameraDummy;

        if (tf != null)
        {
            _cameraMain.transform.parent = tf.FindChild("1");
            // Gives 30 degrees at a manual height of 720 and 45 at 1080.
            _cameraMain.fieldOfView = UIManager.Instance.nManualHeight * 30f / 720f;
            _cameraMain.nearClipPlane = 5;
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
    public IEnumerator DirectEnd() {

        yield return new WaitForSeconds(0.5f);

        UIManager.Instance.OpenPanel(G_ID.FADE_IN_OUT, null);

        yield return new WaitForSeconds(0.4f);
        // The parent goes back first so the saved local position and rotation are applied relative
        // to it.
        _cameraMain.transform.parent = _tfCameraParent;
        _cameraMain.nearClipPlane = 0.01f;
        _cameraMain.transform.localPosition = _v3CameraPos;
        _cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
        _cameraMain.fieldOfView = _fSaveFov;

        _me.transform.localPosition = _v3Pos_me;
        _target.transform.localPosition = _v3Pos_target;
        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);

        ShowObjects();

        // 기물 보여주기.
        StageManager.Instance.SetHideObject(false);

        yield return true;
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

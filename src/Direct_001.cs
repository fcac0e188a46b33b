/*
 * Stages a one-against-one scene by moving the attacker and target to markers "P" and "1" under
 * "Pos/Warrior1_1". The layout is mirrored in z when the attacker is not a Player, Mercenary or
 * Friend, and the two units are turned to face each other. The camera is mounted on CameraDummy
 * marker "0". DirectStart saves the units' local positions and the camera's parent, local position
 * and rotation into fields; DirectEnd reads the same fields back after a fade, so it must follow
 * the DirectStart that filled them. Scene objects are hidden at the end of DirectStart and shown
 * again in DirectEnd.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 1명 대 1명
/// </summary>
public class Direct_001 : Direct_Root , IEvent
{
    Transform _tfCameraParent;
    Vector3 _v3CameraPos = Vector3.zero;
    Vector3 _v3CameraRot = Vector3.zero;

    Vector3 _v3Pos_me = Vector3.zero;
    Vector3 _v3Pos_target = Vector3.zero;

    public Direct_001()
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
        p = tfPos.FindChild("Warrior1_1").FindChild("P");
        e = tfPos.FindChild("Warrior1_1").FindChild("1");

        // Saved before moving so DirectEnd can return both units to their battle positions.
        _v3Pos_me = _me.transform.localPosition;
        _v3Pos_target = _target.transform.localPosition;

        _me.transform.localPosition = p.transform.localPosition;
        _target.transform.localPosition = e.transform.localPosition;

        if(me.ThisUnitType == UnitType.Player || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend)
        {

        }
        else 
        {
            // 위치 반전.
            Vector3 v3PosTemp = _me.transform.localPosition;
            // Mirror across _fCenterZ: z becomes 2*_fCenterZ - z, so a center of 5 and a z of 8
            // give fZ 3 and a new z of 2.
            float fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _me.transform.localPosition = v3PosTemp;

            v3PosTemp = _target.transform.localPosition;
            fZ = v3PosTemp.z - _fCenterZ;
            v3PosTemp.z = _fCenterZ - fZ;
            _target.transform.localPosition = v3PosTemp;
        }

        // Facing is set after mirroring so it matches the final positions.
        _me.transform.LookAt(_target.transform);
        _target.transform.LookAt(_me.transform);

        // 카메라 조정.
        _tfCameraParent = _cameraMain.transform.parent;
        _v3CameraPos = _cameraMain.transform.localPosition;
        _v3CameraRot = _cameraMain.transform.localRotation.eulerAngles;

        Transform tf = DirectScene.Instance.CameraDummy;

        if(tf != null)
        {
            _cameraMain.transform.parent = tf.FindChild("0");
            _cameraMain.nearClipPlane = 4;
            // Scales with the manual UI height: 720 gives 22 degrees and 1080 gives 33.
            _cameraMain.fieldOfView = UIManager.Instance.nManualHeight *  22f / 720f;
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
        // Restoring starts 0.9 s after DirectEnd begins, which is 0.4 s after the fade panel
        // opens. The parent is restored before the local position and rotation so those values
        // apply under the original parent.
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

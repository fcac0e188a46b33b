/*
 * Moves the main camera halfway toward the attacker when a direction starts. When it ends, the
 * camera widens its field of view and then waits for EndTween before finishing. DirectStart stores
 * both units so that DIrectHit can later use the target. DirectEnd keeps polling the flag that
 * EndTween sets, so some other caller must invoke EndTween before DirectEnd can complete.
 */
using UnityEngine;
using System.Collections;

public class Direct_000 : Direct_Root , IEvent
{
    /// <summary>
    /// Set by EndTween and cleared by DirectEnd once seen, so each DirectEnd waits for a fresh
    /// signal.
    /// </summary>
    bool _bTweenUse;

    public Direct_000()
    {
    }

    #region IEvent implementation

    /// <summary>
    /// 연출 시작시
    /// </summary>
    /// <param name="me">공격자</param>
    /// <param name="target">타겟</param>
    public IEnumerator DirectStart(UnitState me, UnitState target)
    {
        // 기본 세팅
        _me = me;
        _target = target;
        SetLookAtTargetFinish(_me);

        // 카메라 세팅
        TweenPosition _pos = _cameraMain.GetComponent<TweenPosition>();
        _pos.from = _cameraMain.transform.position;

        // Midpoint of camera and attacker: a camera at (0,10,0) and an attacker at (0,0,10) give
        // (0,5,5).
        Vector3 v3Move = Vector3.Lerp(_pos.from, _me.transform.position, 0.5f);
        _pos.to = v3Move;

        _pos.duration = 1f;
        _pos.ResetToBeginning();
        _pos.PlayForward();

        // Matches the 1 s tween duration, so SetLookAtTargetFinish(null) runs only after the move
        // finishes.
        yield return new WaitForSeconds(1f);

        SetLookAtTargetFinish(null);
    }

    /// <summary>
    /// 연출 끝났을때
    /// </summary>
    public IEnumerator DirectEnd() {

        // 카메라 세팅
        TweenFOV _fov = _cameraMain.GetComponent<TweenFOV>();
        _fov.from = 15f;
        _fov.to = 35f;

        _fov.duration = 0.75f;
        _fov.ResetToBeginning();
        _fov.PlayForward();

        ResetCamera();

        // 카메라가 정상적으로 되돌아갈때까지 기다린다.
        while(!_bTweenUse)
        {
            yield return null;
        }

        _bTweenUse = false;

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

    public void EndTween()
    {
        _bTweenUse = true;
    }
    #endregion
}

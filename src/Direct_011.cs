/*
 * Stages an attack on a main target plus the extra units in the turn's multiTarget list.
 * DirectStart records the local positions of the attacker, the target and each extra unit, then
 * picks an anchor group whose name carries the victim count. The attacker goes to "P", the target
 * to "1" and extra unit i to child i+2. For non-player attackers all of them are mirrored in z,
 * and the victims turn toward the attacker. The camera then moves to dummy "10" and scene objects
 * are hidden. DirectEnd fades, restores the camera and units by index, and empties the saved list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

    public class Direct_011 : Direct_Root, IEvent
    {
        private Transform	_tfCameraParent = null;
        private Vector3		_v3CameraPos	= Vector3.zero;
        private Vector3		_v3CameraRot	= Vector3.zero;

        private Vector3		_v3Pos_me		= Vector3.zero;
        private Vector3		_v3Pos_target	= Vector3.zero;
        /// <summary>
        /// Holds the original positions of the multiTarget units in list order. DirectEnd restores
        /// them by the same index, so that list must keep its order and length between start and
        /// end.
        /// </summary>
        private List<Vector3> _v3Pos_Sub = new List<Vector3>();

        public IEnumerator DirectStart(UnitState me, UnitState target)
        {
            _me = me;
            _target = target;
            
            Transform p = null;
            Transform e = null;
			List<Transform> es = new List<Transform>();
			
			#region Transform

			_v3Pos_me = _me.transform.localPosition;
			_v3Pos_target = target.transform.localPosition;
				
			// New entries are appended without clearing the list first; only the Clear at the end
			// of DirectEnd stops a second run from adding to old entries.
			foreach(UnitState unit in MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget)
				_v3Pos_Sub.Add(unit.transform.localPosition);
			
			Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
			// The victim count is the extra units plus the main target: two extra units select
			// "ArchorR1_3", whose children are "P", "1", "2" and "3".
			Transform tfJob =  tfPos.FindChild(string.Format("ArchorR1_{0}", _v3Pos_Sub.Count + 1));
			
			p = tfJob.FindChild("P");
			e = tfJob.FindChild("1");	
				
			// Extra unit i uses the child named i+2, because "1" is already taken by the main
			// target.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				es.Add(tfJob.FindChild((i+2).ToString()));
				
			
            _me.transform.localPosition = p.transform.localPosition;
            _target.transform.localPosition = e.transform.localPosition;
			
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = es[i].transform.localPosition;
			
            // Only non-player attackers trigger the mirror. It reflects the attacker, the main
            // target and every extra unit across _fCenterZ (z becomes 2*_fCenterZ - z), so the
            // whole group flips together.
            if (me.ThisUnitType == UnitType.Character || me.ThisUnitType == UnitType.Mercenary || me.ThisUnitType == UnitType.Friend)
            {

            }
            else
            {
                Vector3 v3PosTemp = _me.transform.localPosition;
                float fZ = v3PosTemp.z - _fCenterZ;
               v3PosTemp.z = _fCenterZ - fZ;
                _me.transform.localPosition = v3PosTemp;

                v3PosTemp = _target.transform.localPosition;
                fZ = v3PosTemp.z - _fCenterZ;
                v3PosTemp.z = _fCenterZ - fZ;
                _target.transform.localPosition = v3PosTemp;
				
				for(int i = 0; i < _v3Pos_Sub.Count; i++)
				{
	                v3PosTemp = MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition;
	                fZ = v3PosTemp.z - _fCenterZ;
	                v3PosTemp.z = _fCenterZ - fZ;
	                MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = v3PosTemp;
				}
			}
			
            _me.transform.LookAt(_target.transform);
			_target.transform.LookAt(_me.transform);
			
			// Extra units face the attacker, not the main target.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);

			
			#endregion
            
			#region Camera


            // These are saved even when CameraDummy is null, so DirectEnd always restores defined
            // values.
            _tfCameraParent = _cameraMain.transform.parent;
            _v3CameraPos    = _cameraMain.transform.localPosition;
            _v3CameraRot    = _cameraMain.transform.localRotation.eulerAngles;

            Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
            if(tf != null)
            {
                _cameraMain.transform.parent           = tf.FindChild("10");
                // The field of view is 35 degrees at an nManualHeight of 720 and 70 degrees at
                // 1440.
                _cameraMain.fieldOfView         = MonoSingleton<UIManager>.Instance.nManualHeight * 35f / 720f;
                _cameraMain.nearClipPlane       = 6.0f;
                _cameraMain.transform.localPosition = Vector3.zero;
                _cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);

            }

			yield return null;

			#endregion   
			
            MonoSingleton<StageManager>.Instance.SetHideObject(true);

            HideObject();
        }

        public IEnumerator DirectEnd()
        {
            // Restoring starts 0.9 seconds in, once the fade panel has been open for 0.4 seconds.
            yield return new WaitForSeconds(0.5f);
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT, null);
            yield return new WaitForSeconds(0.4f);
				
				
            _cameraMain.transform.parent           = _tfCameraParent;
            // The near clip returns to a fixed 0.01 rather than a saved value.
            _cameraMain.nearClipPlane       = 0.01f;
            _cameraMain.transform.localPosition = _v3CameraPos;
            _cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
            _cameraMain.fieldOfView         = _fSaveFov;

             _me.transform.localPosition = _v3Pos_me;
			_target.transform.localPosition = _v3Pos_target;
			
			// This indexes multiTarget again, so the list must still hold at least as many units
			// as it did when DirectStart ran.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
			
            _me.transform.LookAt(_target.transform);
            _target.transform.LookAt(_me.transform);
			
			// The LookAt rotations were never saved, so facing is recomputed from the restored
			// positions.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
				
            ShowObjects();
            MonoSingleton<StageManager>.Instance.SetHideObject(false);
			yield return null;
			// This runs only when the coroutine resumes after its last yield, so stopping it early
			// leaves the saved positions in the list.
			_v3Pos_Sub.Clear();
        }

        public IEnumerator DirectDie()
        {
			yield return true;
        }

        public IEnumerator DIrectHit()
        {
			SetLookAtTarget(_target, true);

			yield return true;
        }
    }

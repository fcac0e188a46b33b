/*
 * Stages an attack on a main target plus the extra units in multiTarget, using the "_Boss" anchor
 * groups and camera dummy "11". DirectStart saves the original local positions and the camera
 * state, then places the attacker on "P", the target on "1" and extra unit i on child i+2. It
 * mirrors them all in z for non-player attackers, turns them toward the attacker, mounts the
 * camera and hides scene objects. DirectEnd fades, puts the camera and each unit back by list
 * index, and clears the saved positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

    public class Direct_012 : Direct_Root, IEvent
    {
        private Transform	_tfCameraParent = null;
        private Vector3		_v3CameraPos	= Vector3.zero;
        private Vector3		_v3CameraRot	= Vector3.zero;

        private Vector3		_v3Pos_me		= Vector3.zero;
        private Vector3		_v3Pos_target	= Vector3.zero;
        /// <summary>
        /// Holds the original multiTarget positions in list order; DirectEnd writes them back by
        /// the same index.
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
				
			// New entries are appended without clearing the list; DirectEnd's final Clear is what
			// keeps this list empty at the start of each run.
			foreach(UnitState unit in MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget)
				_v3Pos_Sub.Add(unit.transform.localPosition);
			
			Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
			// The name carries the victim count: one extra unit gives "ArchorR1_2_Boss", with
			// children "P", "1" and "2".
			Transform tfJob =  tfPos.FindChild(string.Format("ArchorR1_{0}_Boss", _v3Pos_Sub.Count + 1));
			
			p = tfJob.FindChild("P");
			e = tfJob.FindChild("1");	
				
			// Child "1" belongs to the main target, so extra unit i starts at child "2".
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				es.Add(tfJob.FindChild((i+2).ToString()));
				
			
            _me.transform.localPosition = p.transform.localPosition;
            _target.transform.localPosition = e.transform.localPosition;
			
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = es[i].transform.localPosition;
			
            // Player-side attackers keep the anchor layout. Otherwise every placed unit is
            // reflected across _fCenterZ: with a center of 0 and z of 3, fZ is 3 and the new z is
            // -3.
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
			
			// Extra units turn toward the attacker, after the mirror has set their final spots.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);

			
			#endregion
            
			#region Camera


            // These are saved before the camera is reparented, and even when CameraDummy is null.
            _tfCameraParent = _cameraMain.transform.parent;
            _v3CameraPos    = _cameraMain.transform.localPosition;
            _v3CameraRot    = _cameraMain.transform.localRotation.eulerAngles;

            Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
            if(tf != null)
            {
                _cameraMain.transform.parent           = tf.FindChild("11");
                // The field of view is nManualHeight * 40 / 720, so 720 gives 40 degrees.
                _cameraMain.fieldOfView         = MonoSingleton<UIManager>.Instance.nManualHeight * 40f / 720f;
                _cameraMain.nearClipPlane       = 6.0f;
                _cameraMain.transform.localPosition = Vector3.zero;
                _cameraMain.transform.localRotation = Quaternion.Euler(Vector3.zero);

            }

			yield return null;

			#endregion   
			
            // Objects are hidden only after one frame has passed with the camera placed.
            MonoSingleton<StageManager>.Instance.SetHideObject(true);

            HideObject();
        }

        public IEnumerator DirectEnd()
        {
            // Restoring starts 0.9 seconds in, once the fade panel has been open for 0.4 seconds.
            yield return new WaitForSeconds(0.5f);
            MonoSingleton<UIManager>.Instance.OpenPanel(G_ID.FADE_IN_OUT, null);
            yield return new WaitForSeconds(0.4f);
				
				
            // The near clip returns to a fixed 0.01, and the field of view to _fSaveFov.
            _cameraMain.transform.parent           = _tfCameraParent;
            _cameraMain.nearClipPlane       = 0.01f;
            _cameraMain.transform.localPosition = _v3CameraPos;
            _cameraMain.transform.localRotation = Quaternion.Euler(_v3CameraRot);
            _cameraMain.fieldOfView         = _fSaveFov;

             _me.transform.localPosition = _v3Pos_me;
			_target.transform.localPosition = _v3Pos_target;
			
			// multiTarget must still hold at least as many units as _v3Pos_Sub, or this index runs
			// past its end.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.localPosition = _v3Pos_Sub[i];
			
            _me.transform.LookAt(_target.transform);
            _target.transform.LookAt(_me.transform);
			
			// The LookAt rotations were not saved, so facing is recomputed from the restored
			// positions.
			for(int i = 0; i < _v3Pos_Sub.Count; i++)
				MonoSingleton<TurnProcess>.Instance.AtteckTarget.multiTarget[i].transform.LookAt(_me.transform);
				
            ShowObjects();
            MonoSingleton<StageManager>.Instance.SetHideObject(false);
			yield return null;
			// This runs only after the final yield resumes, so a coroutine stopped early keeps its
			// entries.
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

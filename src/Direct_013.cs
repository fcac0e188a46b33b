/*
 * Stages a one-on-one scene on the "mage1_1" anchor group. DirectStart saves the local positions
 * of the attacker and the target and the main camera's parent, position and rotation. It puts the
 * units on anchors "P" and "1", mirrors them in z for non-player attackers, turns them toward each
 * other, mounts the camera on dummy "12" and hides scene objects. DirectEnd fades and writes back
 * all saved state, so it depends on DirectStart having run first.
 */
using UnityEngine;
using System.Collections;

    public class Direct_013 : Direct_Root, IEvent
    {
        private Transform	_tfCameraParent = null;
        private Vector3		_v3CameraPos	= Vector3.zero;
        private Vector3		_v3CameraRot	= Vector3.zero;

        /// <summary>
        /// The units' local positions from before the move to the anchors; DirectEnd restores them.
        /// </summary>
        private Vector3		_v3Pos_me		= Vector3.zero;
        private Vector3		_v3Pos_target	= Vector3.zero;

        public IEnumerator DirectStart(UnitState me, UnitState target)
        {
            _me = me;
            _target = target;
            
            Transform p = null;
            Transform e = null;
			
			#region Transform
			Transform tfPos = MonoSingleton<DirectScene>.Instance.transform.FindChild("Pos");
			p = tfPos.FindChild("mage1_1").FindChild("P");
			e = tfPos.FindChild("mage1_1").FindChild("1");			
			
			// These are read before the anchor positions below overwrite them.
			_v3Pos_me = _me.transform.localPosition;
			_v3Pos_target = _target.transform.localPosition;

            _me.transform.localPosition = p.transform.localPosition;
            _target.transform.localPosition = e.transform.localPosition;

            // Character, Mercenary and Friend attackers keep the anchor layout; any other attacker
            // type has both units reflected across _fCenterZ. With a center of 2 and z of 6, fZ is
            // 4 and the new z is -2.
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
            }

            // Facing follows the mirror, so each unit turns toward the other's final spot.
            _me.transform.LookAt(_target.transform);
			_target.transform.LookAt(_me.transform);

			
			#endregion
            
			#region Camera


            // These are saved even when CameraDummy is null, so DirectEnd always has values to
            // restore.
            _tfCameraParent = _cameraMain.transform.parent;
            _v3CameraPos    = _cameraMain.transform.localPosition;
            _v3CameraRot    = _cameraMain.transform.localRotation.eulerAngles;

            Transform tf = MonoSingleton<DirectScene>.Instance.CameraDummy;
            if(tf != null)
            {
                _cameraMain.transform.parent           = tf.FindChild("12");
                // The field of view is 35 degrees at an nManualHeight of 720 and 52.5 degrees at
                // 1080.
                _cameraMain.fieldOfView         = MonoSingleton<UIManager>.Instance.nManualHeight * 35f / 720f;
                _cameraMain.nearClipPlane       = 8.0f;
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
			

            // The LookAt rotations were never saved, so facing is recomputed from the restored
            // positions.
            _me.transform.LookAt(_target.transform);
            _target.transform.LookAt(_me.transform);

            // Undoes SetHideObject(true) and HideObject in the reverse order.
            ShowObjects();
            MonoSingleton<StageManager>.Instance.SetHideObject(false);

            yield return true;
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

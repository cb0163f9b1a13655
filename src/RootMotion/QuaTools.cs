using UnityEngine;

namespace RootMotion {
	public static class QuaTools {
		
		//Finds the 'twist' angle between from direction and to direction from the twist axis perspective
		public static Quaternion FromToAroundAxis(Vector3 fromDirection, Vector3 toDirection, Vector3 axis) {
			Quaternion fromTo = Quaternion.FromToRotation(fromDirection, toDirection);
			
			float angle = 0f;
			Vector3 side = Vector3.zero;
			
			fromTo.ToAngleAxis(out angle, out side);
			
			float dot = Vector3.Dot(side, axis);
			if (dot < 0f) angle = -angle;
			
			return Quaternion.AngleAxis(angle, axis);
		}
		
		//Returns the axis convertion between local space and rotation.
		public static Quaternion GetAxisConvert(Quaternion localSpace, Quaternion rotation) {
			// This equals Inverse(rotation) * localSpace, so ConvertAxis(rotation, result) gives
			// back localSpace.
			Quaternion axisConvert = Quaternion.Inverse(Quaternion.Inverse(localSpace) * rotation);
			return axisConvert;
		}
		
		//Converts the rotation by an axisConvert
		public static Quaternion ConvertAxis(Quaternion rotation, Quaternion axisConvert) {		
			return rotation * axisConvert;
		}
		
		//Returns an axis of the best preference, similar to Vector3.right, Vector3.up and Vector3.forward but with preference. (ie Vector3.forward could return as -Vector3.forward if it is more suited for IK axis that way).
		public static Vector3 GetAxis(Vector3 v) {
			Vector3 bestAxis = Vector3.right;
			bool inverted = false;
			
			// X
			float dot = Vector3.Dot (v, Vector3.right);
			float dotAbs = Mathf.Abs(dot);
			if (dot < 0f) inverted = true;
			
			// Y
			float dotY = Vector3.Dot (v, Vector3.up);
			float dotYAbs = Mathf.Abs(dotY);
			if (dotYAbs > dotAbs) {
				dotAbs = dotYAbs;
				bestAxis = Vector3.up;
				inverted = dotY < 0f;
			}
			
			// Z
			float dotZ = Vector3.Dot (v, Vector3.forward);
			// dotYAbs is reused here to hold the z value.
			dotYAbs = Mathf.Abs(dotZ);
			if (dotYAbs > dotAbs) {
				bestAxis = Vector3.forward;
				inverted = dotZ < 0f;
			}
			
			if (inverted) bestAxis = -bestAxis;
			
			return bestAxis;
		}
		
	}
}

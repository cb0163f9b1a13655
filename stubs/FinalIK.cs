// Stand-in for the Final IK components the scripts call (BipedIK, LookAtIK, FullBodyBipedIK):
// they hold the IK targets the scripts set. No IK is solved; BipedIK applies its pelvis
// constraints (ConstraintPosition and ConstraintRotation, in src/RootMotion/FinalIK) each LateUpdate.
using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
	[Serializable]
	public class IKSolverLimb
	{
		public Vector3 IKPosition;
		public Quaternion IKRotation = Quaternion.identity;
		public void SetIKPosition(Vector3 position) { IKPosition = position; }
	}

	[Serializable]
	public class IKSolverFABRIK
	{
		public Vector3 IKPosition;
	}

	[Serializable]
	public class IKSolverLookAt
	{
		public Vector3 IKPosition;
	}

	[Serializable]
	public class Constraints
	{
		public ConstraintPosition positionConstraint = new ConstraintPosition();
		public ConstraintRotation rotationConstraint = new ConstraintRotation();
	}

	[Serializable]
	public class BipedIKSolvers
	{
		public IKSolverLimb leftFoot = new IKSolverLimb();
		public IKSolverLimb rightFoot = new IKSolverLimb();
		public IKSolverLimb leftHand = new IKSolverLimb();
		public IKSolverLimb rightHand = new IKSolverLimb();
		public IKSolverFABRIK spine = new IKSolverFABRIK();
		public Constraints pelvis = new Constraints();
	}

	public class BipedIK : MonoBehaviour
	{
		public BipedIKSolvers solvers = new BipedIKSolvers();

		void LateUpdate()
		{
			solvers.pelvis.positionConstraint.UpdateConstraint();
			solvers.pelvis.rotationConstraint.UpdateConstraint();
		}
	}

	public class LookAtIK : MonoBehaviour
	{
		public IKSolverLookAt solver = new IKSolverLookAt();
	}

	[Serializable]
	public class IKEffector
	{
		public Vector3 position;
	}

	[Serializable]
	public class IKSolverFullBodyBiped
	{
		public IKEffector leftHandEffector = new IKEffector();
	}

	public class FullBodyBipedIK : MonoBehaviour
	{
		public IKSolverFullBodyBiped solver = new IKSolverFullBodyBiped();
	}
}

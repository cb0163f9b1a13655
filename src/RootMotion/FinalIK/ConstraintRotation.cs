using UnityEngine;

namespace RootMotion.FinalIK
{
    // Constraint to a rotation
    [System.Serializable]
    public class ConstraintRotation : Constraint
    {

        #region Main Interface

        // The rotation the transform is constrained to
        public Quaternion rotation;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConstraintRotation()
        {
        }

        /// <summary>
        /// Constructor that creates a rotation constraints for the specified transform.
        /// </summary>
        /// <param name="transform">the transform</param>
        public ConstraintRotation(Transform transform)
        {
            // Weight keeps its default of 0, so nothing rotates until weight is set.
            this.transform = transform;
        }

        // Rotates the transform towards the constrained rotation
        public override void UpdateConstraint()
        {
            // Skip if weight <= 0
            if (weight <= 0) return;
            if (!isValid) return;

            // Slerp clamps weight to 0..1. Each call turns that fraction of the remaining angle,
            // so at 0.5 a 90° gap becomes 45°.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, weight);
        }
        #endregion Main Interface
    }
}

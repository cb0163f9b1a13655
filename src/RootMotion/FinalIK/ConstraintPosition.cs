using UnityEngine;

namespace RootMotion.FinalIK
{
    // Constraint to a position
    [System.Serializable]
    public class ConstraintPosition: Constraint 
    {

        #region Main Interface

        // position the transform is constrained to
        public Vector3 position;

        /// <summary>
        /// Constructor
        /// </summary>
        public ConstraintPosition()
        {
        }

        /// <summary>
        /// Constructor that creates a position constraints for the specified transform.
        /// </summary>
        /// <param name="transform">the transform</param>
        public ConstraintPosition(Transform transform)
        {
            // Weight keeps its default of 0, so nothing moves until weight is set.
            this.transform = transform;
        }

        // Moves the transform towards the constrained position
        public override void UpdateConstraint()
        {
            // Skip if weight <= 0
            if (weight <= 0) return;
            if (!isValid) return;

            // Lerp clamps weight to 0..1. At 1 the transform snaps to position; at 0.5 it covers
            // half the remaining distance on each call.
            transform.position = Vector3.Lerp(transform.position, position, weight);
        }
        #endregion Main Interface
    }
}

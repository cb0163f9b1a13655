using System;
using UnityEngine;

namespace RootMotion.FinalIK
{
    // Base class for Constraints of all types
    [Serializable]
    public abstract class Constraint
    {

        // The transform to constrain
        public Transform transform;

        // Weight of the constraint
        public float weight;

        /// <summary>
        /// Updates the constraint.
        /// </summary>
        public abstract void UpdateConstraint();

        /// <summary>
        /// Determines whether this instance is valid.
        /// </summary>
        public bool isValid
        {
            // True only when a transform is assigned; subclasses skip their update otherwise. A
            // destroyed transform also compares equal to null.
            get
            {
                return transform != null;
            }
        }
    }
}

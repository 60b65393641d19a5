namespace MelvoTra.Games.Drawables
{

    /// <summary>
    /// Rotation state; Torque changes AngularVelocity, which changes Rotation.
    /// </summary>
    public interface IRotatable
    {
        /// <summary>
        /// This call causes an object to accel rotation at (torque)
        /// </summary>
        float Torque { get; set; }

        /// <summary>
        /// Rotation Position of the object.
        /// </summary>
        float Rotation { get; set; }

        /// <summary>
        /// Holds information about the Rotatinon of an object from one Angle to
        /// another.
        /// </summary>
        float AngularVelocity { get; set; }

        /// <summary>
        /// Count of rotations, kept apart from the Rotation angle.
        /// </summary>
        float Rotations { get; set; }
        /// <summary>
        /// Adds torque to the current value.
        /// </summary>
        void ApplyTorque(float torque); 
    }
}

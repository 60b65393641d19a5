/*
 * Declares rotation state and a torque input for an object that can spin.
 */
namespace MelvoTra.Games.Drawables
{
  public interface IRotatable
  {
    float Torque { get; set; }
    float Rotation { get; set; }
    float AngularVelocity { get; set; }
    float Rotations { get; set; }
    void ApplyTorque(float torque);
  }
}

// Stand-in for ScriptHookVDotNet's enums and GTA.Math.Vector3: only the members that the mod names.
// Values are the stand-in's own; model hashes only need to differ from one another here.
using System.Globalization;

namespace GTA
{
    public enum PedHash { FreemodeMale01 = 1 }
    public enum VehicleHash { Thrax = 1, Halftrack, Insurgent }
    public enum WeaponHash { Unarmed, Pistol, PistolMk2, APPistol, MicroSMG, SMG, SpecialCarbine }
    public enum BlipSprite { Standard = 1, Enemy = 270 }
    public enum BlipColor { Red = 1, Blue = 3 }
    public enum VehicleSeat { Driver = -1, Passenger, LeftRear, RightRear, ExtraSeat1, ExtraSeat2, ExtraSeat3, ExtraSeat4, ExtraSeat5, ExtraSeat6 }
    public enum MarkerType { VerticalCylinder = 1 }
    public enum Relationship { Hate = 5 }
    public enum FiringPattern { FullAuto = 1 }
    public enum VehicleColor { }
    public enum Control { Context, VehicleHandbrake }
    public enum Font { }
}

namespace GTA.Math
{
    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z)
        {
            X = x; Y = y; Z = z;
        }

        public static Vector3 Zero => new Vector3();

        public float DistanceTo(Vector3 position)
        {
            float dx = X - position.X, dy = Y - position.Y, dz = Z - position.Z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Vector3 operator +(Vector3 left, Vector3 right) => new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);

        /// <summary>
        /// Formats as "(X, Y, Z)" in the invariant culture, whereas ScriptHookVDotNet's own Vector3
        /// writes "X:… Y:… Z:…" in the current culture.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
    }
}

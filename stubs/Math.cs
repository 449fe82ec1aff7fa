// Stand-in for the Unity engine: Vector2, Vector3, Quaternion, Mathf and Space, only what src/, the start and the tests call. Not the engine's code.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum Space { Self }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    /// Left-handed: x right, y up, z forward.
    public struct Vector3 : IEquatable<Vector3>
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        internal float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => Normalize(this);

        /// Unit vector, or zero when the vector is (almost) zero.
        public static Vector3 Normalize(Vector3 v)
        {
            float m = v.magnitude;
            return m > 1e-5f ? v / m : zero;
        }
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        /// Unsigned angle in degrees between the two directions (0 when either is zero).
        public static float Angle(Vector3 from, Vector3 to)
        {
            double d = Math.Sqrt((double)from.sqrMagnitude * to.sqrMagnitude);
            if (d < 1e-15) return 0f;
            double c = Math.Clamp(Dot(from, to) / d, -1.0, 1.0);
            return (float)(Math.Acos(c) * 180.0 / Math.PI);
        }
        /// t is clamped to [0, 1].
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        /// Approximate, as the engine's: equal when the squared distance is below 1e-10.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public bool Equals(Vector3 o) => x.Equals(o.x) && y.Equals(o.y) && z.Equals(o.z);
        public override bool Equals(object obj) => obj is Vector3 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", Round2(x), Round2(y), Round2(z));
        /// Rounded to two places with no negative zero, so -0.001 prints as 0.00.
        internal static double Round2(float v) => Math.Round((double)v, 2, MidpointRounding.AwayFromZero) + 0.0;
    }

    /// Rotation quaternion. An all-zero quaternion (new Quaternion()) acts as identity.
    public struct Quaternion
    {
        internal float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        const double D2R = Math.PI / 180.0, R2D = 180.0 / Math.PI;

        /// Unit length; a zero (or non-finite) quaternion gives identity.
        internal static Quaternion Unit(Quaternion q)
        {
            double n = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            if (n < 1e-12 || double.IsNaN(n) || double.IsInfinity(n)) return identity;
            return new Quaternion((float)(q.x / n), (float)(q.y / n), (float)(q.z / n), (float)(q.w / n));
        }

        /// Rotates by z, then x, then y (degrees).
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        /// angle degrees about axis (clockwise looking along the axis from its tip, as left-handed).
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = Vector3.Normalize(axis);
            if (n == Vector3.zero) return identity;
            double h = angle * D2R / 2;
            float s = (float)Math.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(h));
        }

        /// The shortest rotation turning direction from into direction to.
        public static Quaternion FromToRotation(Vector3 from, Vector3 to)
        {
            Vector3 a = Vector3.Normalize(from), b = Vector3.Normalize(to);
            if (a == Vector3.zero || b == Vector3.zero) return identity;
            float d = Vector3.Dot(a, b);
            if (d > 1f - 1e-6f) return identity;
            if (d < -1f + 1e-6f)
            {
                Vector3 axis = Vector3.Cross(a, Vector3.right);
                if (axis.sqrMagnitude < 1e-6f) axis = Vector3.Cross(a, Vector3.up);
                return AngleAxis(180f, axis);
            }
            Vector3 c = Vector3.Cross(a, b);
            return Unit(new Quaternion(c.x, c.y, c.z, 1f + d));
        }

        /// The rotation whose +z points along forward and +y as near up as it can; identity for a zero forward.
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 fz = Vector3.Normalize(forward);
            if (fz == Vector3.zero) return identity;
            Vector3 fx = Vector3.Normalize(Vector3.Cross(up, fz));
            if (fx == Vector3.zero) return FromToRotation(Vector3.forward, fz);
            Vector3 fy = Vector3.Cross(fz, fx);
            // Matrix with columns fx, fy, fz to quaternion.
            double m00 = fx.x, m01 = fy.x, m02 = fz.x, m10 = fx.y, m11 = fy.y, m12 = fz.y, m20 = fx.z, m21 = fy.z, m22 = fz.z;
            double tr = m00 + m11 + m22, s, qx, qy, qz, qw;
            if (tr > 0) { s = Math.Sqrt(tr + 1) * 2; qw = s / 4; qx = (m21 - m12) / s; qy = (m02 - m20) / s; qz = (m10 - m01) / s; }
            else if (m00 > m11 && m00 > m22) { s = Math.Sqrt(1 + m00 - m11 - m22) * 2; qw = (m21 - m12) / s; qx = s / 4; qy = (m01 + m10) / s; qz = (m02 + m20) / s; }
            else if (m11 > m22) { s = Math.Sqrt(1 + m11 - m00 - m22) * 2; qw = (m02 - m20) / s; qx = (m01 + m10) / s; qy = s / 4; qz = (m12 + m21) / s; }
            else { s = Math.Sqrt(1 + m22 - m00 - m11) * 2; qw = (m10 - m01) / s; qx = (m02 + m20) / s; qy = (m12 + m21) / s; qz = s / 4; }
            return Unit(new Quaternion((float)qx, (float)qy, (float)qz, (float)qw));
        }

        /// Spherical interpolation along the shorter arc; t is clamped to [0, 1].
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            a = Unit(a); b = Unit(b);
            double tt = Math.Clamp((double)t, 0.0, 1.0);
            double d = (double)a.x * b.x + (double)a.y * b.y + (double)a.z * b.z + (double)a.w * b.w;
            if (d < 0) { d = -d; b = new Quaternion(-b.x, -b.y, -b.z, -b.w); }
            double wa, wb;
            if (d > 0.9995) { wa = 1 - tt; wb = tt; }
            else
            {
                double th = Math.Acos(d), sn = Math.Sin(th);
                wa = Math.Sin((1 - tt) * th) / sn; wb = Math.Sin(tt * th) / sn;
            }
            return Unit(new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y),
                (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w)));
        }

        internal static Quaternion Inverse(Quaternion q)
        {
            q = Unit(q);
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// a * b rotates by b first, then by a.
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            a = Unit(a); b = Unit(b);
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            q = Unit(q);
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2f;
            return v + t * q.w + Vector3.Cross(u, t);
        }

        /// Degrees in [0, 360): the x, y, z that Euler(x, y, z) turns back into this rotation.
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = Unit(this);
                double qx = q.x, qy = q.y, qz = q.z, qw = q.w;
                double m12 = 2 * (qy * qz - qw * qx);
                double ex, ey, ez;
                if (Math.Abs(m12) < 0.999999)
                {
                    ex = Math.Asin(-m12);
                    ey = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy)); // m02, m22
                    ez = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz)); // m10, m11
                }
                else
                {   // Looking straight up or down: put all the turn into y.
                    ex = m12 < 0 ? Math.PI / 2 : -Math.PI / 2;
                    ey = Math.Atan2(-2 * (qx * qz - qw * qy), 1 - 2 * (qy * qy + qz * qz)); // -m20, m00
                    ez = 0;
                }
                return new Vector3(Deg360(ex), Deg360(ey), Deg360(ez));
            }
        }

        static float Deg360(double rad)
        {
            double d = rad * R2D % 360.0 + 0.0; // + 0.0 turns -0 into 0
            if (d < 0) d += 360.0;
            float f = (float)d;
            return f >= 360f ? 0f : f;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        internal static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        internal static float Clamp01(float value) => Clamp(value, 0f, 1f);
        /// t is clamped to [0, 1].
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Floor(float f) => (float)Math.Floor(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Ceil(float f) => (float)Math.Ceiling(f);
    }
}

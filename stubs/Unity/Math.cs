// Stand-in for UnityEngine's math types (Vector2/3/4, Quaternion, Matrix4x4, Mathf, Rect, Bounds, Random).
// System.Numerics does the work underneath; the conventions are Unity's.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal N.Vector3 Num => new N.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => Num.Length();
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Normalize() => this = normalized;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(N.Vector3.Cross(a.Num, b.Num));
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Vector4(Vector3 v) => new Vector4(v.x, v.y, v.z, 0);
        public static Vector4 operator *(Vector4 a, float d) => new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
        public static float Dot(Vector4 a, Vector4 b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public struct Quaternion
    {
        internal N.Quaternion q;
        internal Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        const float Rad = MathF.PI / 180;

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle * Rad));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)));
        public static float Angle(Quaternion a, Quaternion b) => 2 * MathF.Acos(Math.Min(1, Math.Abs(N.Quaternion.Dot(a.q, b.q)))) / Rad;

        /// <summary>Faces forward with the world's up kept up.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var z = forward.normalized;
            var x = Vector3.Cross(Vector3.up, z).normalized;
            if (x.magnitude == 0) x = Vector3.Cross(Vector3.forward, z).normalized;
            var y = Vector3.Cross(z, x);
            // System.Numerics keeps the images of the axes in its rows.
            var m = new N.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
        }

        /// <summary>Degrees in 0..360, undone by Euler (z, then x, then y).</summary>
        public Vector3 eulerAngles
        {
            get
            {
                float X = q.X, Y = q.Y, Z = q.Z, W = q.W;
                float sx = Math.Clamp(-2 * (Y * Z - W * X), -1, 1);
                float ax = MathF.Asin(sx);
                float ay = MathF.Atan2(2 * (X * Z + W * Y), 1 - 2 * (X * X + Y * Y));
                float az = MathF.Atan2(2 * (X * Y + W * Z), 1 - 2 * (X * X + Z * Z));
                static float Deg(float r) { var d = r / Rad % 360; return d < 0 ? d + 360 : d; }
                return new Vector3(Deg(ax), Deg(ay), Deg(az));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
        public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.Num, a.q));
    }

    /// <summary>Column-vector convention; the int indexer is column-major, as Unity's.</summary>
    public struct Matrix4x4
    {
        internal N.Matrix4x4 m;   // m[row, column]
        internal Matrix4x4(N.Matrix4x4 m) { this.m = m; }

        public float this[int row, int column] { get => m[row, column]; set => m[row, column] = value; }
        public float this[int index] { get => m[index % 4, index / 4]; set => m[index % 4, index / 4] = value; }

        public Matrix4x4 inverse { get { N.Matrix4x4.Invert(m, out var r); return new Matrix4x4(r); } }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) => new Matrix4x4(a.m * b.m);
        public static Vector4 operator *(Matrix4x4 a, Vector4 v)
        {
            float R(int r) => a[r, 0] * v.x + a[r, 1] * v.y + a[r, 2] * v.z + a[r, 3] * v.w;
            return new Vector4(R(0), R(1), R(2), R(3));
        }
        public Vector3 MultiplyPoint(Vector3 p)
        {
            var r = this * new Vector4(p.x, p.y, p.z, 1);
            return new Vector3(r.x, r.y, r.z) / r.w;
        }
        public Vector3 MultiplyVector(Vector3 v)
        {
            var r = this * new Vector4(v.x, v.y, v.z, 0);
            return new Vector3(r.x, r.y, r.z);
        }

        /// <summary>Translation and rotation (column-vector convention).</summary>
        internal static Matrix4x4 TR(Vector3 pos, Quaternion q)
        {
            var t = new Matrix4x4(N.Matrix4x4.Transpose(N.Matrix4x4.CreateFromQuaternion(q.q)));
            t[0, 3] = pos.x; t[1, 3] = pos.y; t[2, 3] = pos.z;
            return t;
        }
        public static Matrix4x4 Perspective(float fov, float aspect, float near, float far)
        {
            float f = 1 / MathF.Tan(fov * MathF.PI / 360);
            var p = new Matrix4x4();
            p[0, 0] = f / aspect; p[1, 1] = f;
            p[2, 2] = -(far + near) / (far - near); p[2, 3] = -2 * far * near / (far - near);
            p[3, 2] = -1;
            return p;
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Max(float a, float b) => Math.Max(a, b);

        /// <summary>
        /// Eases current toward target as a critically damped spring that settles in about smoothTime,
        /// carrying the velocity between calls.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, this uses the exact exponential and has no maximum speed
            // and no guard against overshooting the target, so results can differ slightly from
            // Unity's.
            double w = 2 / Math.Max(0.0001, smoothTime), t = Time.deltaTime;
            double c = current - target, b = currentVelocity + w * c, e = Math.Exp(-w * t);
            currentVelocity = (float)((currentVelocity - w * b * t) * e);
            return (float)(target + (c + b * t) * e);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
    }

    public static class Random
    {
        static readonly System.Random r = new System.Random();
        /// <summary>min inclusive, max exclusive.</summary>
        public static int Range(int min, int max) => r.Next(min, max);
    }
}

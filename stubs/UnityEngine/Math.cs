// Stand-in for the Unity engine: vectors, rotations, rays, planes, colours and layer masks.
using System;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 up => new(0, 1, 0);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public void Normalize() => this = normalized;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
        public static Vector3 operator *(float f, Vector3 a) => a * f;
        public static Vector3 operator /(Vector3 a, float f) => new(a.x / f, a.y / f, a.z / f);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    // Unity's Euler order: z, then x, then y, which is System.Numerics' roll, pitch, yaw.
    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        N.Quaternion q;
        Quaternion(N.Quaternion q) { this.q = q; }
        public static Quaternion identity => new(N.Quaternion.Identity);
        public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
        public static Quaternion LookRotation(Vector3 f) =>
            Euler(-MathF.Asin(Math.Clamp(f.normalized.y, -1, 1)) / Deg, MathF.Atan2(f.x, f.z) / Deg, 0);
        public static Quaternion Inverse(Quaternion r) => new(N.Quaternion.Inverse(r.q));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * new Vector3(0, 0, 1), u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                return new(Angle(MathF.Asin(Math.Clamp(-f.y, -1, 1))), Angle(MathF.Atan2(f.x, f.z)), Angle(MathF.Atan2(r.y, u.y)));
            }
        }

        static float Angle(float radians) => (radians / Deg % 360 + 360) % 360;
        public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new(r.X, r.Y, r.Z);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct Plane
    {
        Vector3 normal;
        float distance;
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

        public bool Raycast(Ray ray, out float enter)
        {
            float a = Vector3.Dot(ray.direction, normal);
            enter = MathF.Abs(a) < 1e-6f ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / a;
            return enter > 0;
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new() { value = v };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        /// <summary>
        /// t is not clamped here, so values outside 0 to 1 extrapolate, unlike Unity's Color.Lerp,
        /// which clamps t.
        /// </summary>
        public static Color Lerp(Color x, Color y, float t) =>
            new(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
    }

    public class Gradient
    {
        /// <summary>
        /// A new Gradient here has no keys, so Evaluate throws until colorKeys is set, unlike
        /// Unity's, which starts with white keys at 0 and 1. Alpha keys are not modelled; each
        /// colour's own alpha is used instead.
        /// </summary>
        public GradientColorKey[] colorKeys = { };

        public Color Evaluate(float time)
        {
            var k = colorKeys;
            if (time <= k[0].time) return k[0].color;
            for (int i = 1; i < k.Length; i++)
                if (time <= k[i].time) return Color.Lerp(k[i - 1].color, k[i].color, (time - k[i - 1].time) / (k[i].time - k[i - 1].time));
            return k[^1].color;
        }
    }
}

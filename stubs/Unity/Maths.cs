// A plain stand-in for the Unity engine, not the engine: vectors, rotations and random numbers, with
// System.Numerics doing the work.
using System;
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        /// <summary>
        /// A vector too short to have a direction stays zero.
        /// </summary>
        public Vector3 normalized
        {
            get
            {
                float length = Numeric.Length();
                return length > 1e-5f ? this * (1f / length) : zero;
            }
        }

        internal Num.Vector3 Numeric
        {
            get { return new Num.Vector3(x, y, z); }
        }

        internal static Vector3 Of(Num.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return Of(a.Numeric + b.Numeric);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return Of(a.Numeric - b.Numeric);
        }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return Of(v.Numeric * f);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return Num.Vector3.DistanceSquared(a.Numeric, b.Numeric) < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return Numeric.GetHashCode();
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return Num.Vector3.Distance(a.Numeric, b.Numeric);
        }

        /// <summary>
        /// One frame of a critically damped spring towards target that settles in about
        /// smoothTime; the distance it pulls from is cut to maxSpeed * smoothTime.
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime, float maxSpeed)
        {
            // Unlike Unity's SmoothDamp, this one has no check against overshoot: Unity snaps to
            // the target and zeroes the velocity when a step would pass it, while here a step can
            // go past the target.
            float omega = 2f / Math.Max(smoothTime, 1e-4f);
            float t = Time.deltaTime;
            Num.Vector3 offset = current.Numeric - target.Numeric;
            float reach = maxSpeed * smoothTime;
            if (offset.Length() > reach)
            {
                offset = Num.Vector3.Normalize(offset) * reach;
            }
            Num.Vector3 pull = currentVelocity.Numeric + offset * omega;
            float decay = MathF.Exp(-omega * t);
            currentVelocity = Of((currentVelocity.Numeric - pull * (omega * t)) * decay);
            return Of(current.Numeric - offset + (offset + pull * t) * decay);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 v, float f)
        {
            return new Vector2(v.x * f, v.y * f);
        }
    }

    public struct Rect
    {
        public Rect(Vector2 position, Vector2 size)
        {
            this.position = position;
            this.size = size;
        }

        public Vector2 position { get; set; }

        public Vector2 size { get; set; }
    }

    public struct Quaternion
    {
        private readonly Num.Quaternion q;

        private Quaternion(Num.Quaternion q)
        {
            this.q = q;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(Num.Quaternion.Identity); }
        }

        /// <summary>
        /// The rotation that turns the z axis to forward and keeps up as near as it can.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            Num.Vector3 z = Num.Vector3.Normalize(forward.Numeric);
            Num.Vector3 x = Num.Vector3.Normalize(Num.Vector3.Cross(upwards.Numeric, z));
            Num.Vector3 y = Num.Vector3.Cross(z, x);
            Num.Matrix4x4 basis = new Num.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1);
            return new Quaternion(Num.Quaternion.Normalize(Num.Quaternion.CreateFromRotationMatrix(basis)));
        }

        public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
        {
            float dot = Math.Min(Math.Abs(Num.Quaternion.Dot(from.q, to.q)), 1f);
            float angle = 2f * MathF.Acos(dot) * 180f / MathF.PI;
            if (angle < 1e-3f)
            {
                return to;
            }
            return new Quaternion(Num.Quaternion.Slerp(from.q, to.q, Math.Min(1f, maxDegreesDelta / angle)));
        }

        internal static Quaternion Multiply(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.q * b.q);
        }

        /// <summary>
        /// Degrees, turned about z first, then x, then y.
        /// </summary>
        internal static Quaternion Euler(Vector3 degrees)
        {
            float toRadians = MathF.PI / 180f;
            return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(degrees.y * toRadians, degrees.x * toRadians, degrees.z * toRadians));
        }

        /// <summary>
        /// The inverse of Euler, each angle from 0 to 360.
        /// </summary>
        internal Vector3 ToEuler()
        {
            float w = q.W, x = q.X, y = q.Y, z = q.Z;
            float pitch = MathF.Asin(Math.Clamp(-2f * (y * z - w * x), -1f, 1f));
            float yaw = MathF.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y));
            float roll = MathF.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z));
            return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
        }

        private static float Degrees(float radians)
        {
            float degrees = radians * 180f / MathF.PI % 360f;
            return degrees + (degrees < 0 ? 360f : 0f);
        }
    }

    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// The max is left out.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so the max is reached only through float rounding, whereas
            // Unity's float Range includes the max.
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}

// A stand-in for the Unity engine, written for this game: vectors, rotations, time and chance.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        /// <summary>
        /// Returns zero only for a vector of exactly zero length, unlike Unity, which also returns
        /// zero for very small magnitudes.
        /// </summary>
        public static Vector3 Normalize(Vector3 v) => v.magnitude > 0 ? v * (1 / v.magnitude) : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        /// <summary>
        /// Compares exactly, unlike Unity, whose == also counts vectors a tiny distance apart as
        /// equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
    }

    // Holds its Euler angles in degrees, applied about z, then x, then y.
    public struct Quaternion
    {
        internal Vector3 euler;

        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { euler = new Vector3(x, y, z) };

        internal Vector3 Rotate(Vector3 v)
        {
            float rad = MathF.PI / 180;
            var (sx, cx) = MathF.SinCos(euler.x * rad);
            var (sy, cy) = MathF.SinCos(euler.y * rad);
            var (sz, cz) = MathF.SinCos(euler.z * rad);
            (v.x, v.y) = (v.x * cz - v.y * sz, v.x * sz + v.y * cz);
            (v.y, v.z) = (v.y * cx - v.z * sx, v.y * sx + v.z * cx);
            (v.z, v.x) = (v.z * cy - v.x * sy, v.z * sy + v.x * cy);
            return v;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max) => source.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}

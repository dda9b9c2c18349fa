// Sustituto de Unity (el motor solo corre en su propio reproductor): vectores, colores,
// matematicas y numeros al azar, con lo que los scripts y el host de ejemplo usan de ellos.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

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

        public static Vector3 zero => new Vector3(0, 0, 0);

        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0);

        public static Color green => new Color(0, 1, 0);

        public static Color yellow => new Color(1, 0.92f, 0.016f);

        public static Color white => new Color(1, 1, 1);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);

        public static float Cos(float f) => (float)Math.Cos(f);

        public static float Sin(float f) => (float)Math.Sin(f);

        public static float Abs(float f) => Math.Abs(f);

        /// <summary>
        /// When min is above max this gives max, unlike Unity's Mathf.Clamp, which first tests
        /// value &lt; min and so returns min for low values.
        /// </summary>
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Random
    {
        static readonly System.Random azar = new System.Random();

        //El maximo queda fuera
        public static int Range(int minInclusive, int maxExclusive) => azar.Next(minInclusive, maxExclusive);

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is reached only through float rounding, unlike
        /// Unity, where both ends are inclusive.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)azar.NextDouble() * (maxInclusive - minInclusive);
    }
}

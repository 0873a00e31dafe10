// Stand-in for the Unity engine, not Unity's code: the value types, random numbers, frame time
// and touches that the game's scripts use.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 left { get { return new Vector2(-1, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }

        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    /// <summary>
    /// A rotation, held as the angle about z in degrees: the game turns in 2D only.
    /// </summary>
    public struct Quaternion
    {
        internal float angle;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        // The maximum is left out.
        public static int Range(int min, int max) { return source.Next(min, max); }

        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }

        public static float value { get { return (float)source.NextDouble(); } }
    }

    public static class Time
    {
        // 50 frames a game second.
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        // Set by the host while a finger is down.
        public static int touchCount;
    }
}

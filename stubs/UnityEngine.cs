// Stand-in for the parts of the Unity engine that src/ calls: key codes, 2D vectors, the keyboard
// and the debug log. Not Unity; the host sets which keys are held down.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { B, C, V }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static float Distance(Vector2 a, Vector2 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

// Stand-in for the Unity engine (not the engine itself): input, time, random numbers and the
// application. The host sets the input and the frame time before each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Backspace, Escape, Q, Question }
    public enum TouchPhase { Began }
    //****************************************************************

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }
    //****************************************************************

    public static class Input
    {
        // What is pressed in this frame; the host clears it for the next one.
        public static List<Touch> LstTouch = new List<Touch>();
        public static bool mouseDown;
        public static Vector3 mousePosition;
        public static List<KeyCode> LstKey = new List<KeyCode>();

        public static int touchCount { get { return LstTouch.Count; } }
        public static Touch GetTouch(int i) { return LstTouch[i]; }
        public static bool GetMouseButtonDown(int button) { return (button == 0) && mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return LstKey.Contains(key); }

        public static void Clear()
        {
            LstTouch.Clear();
            mouseDown = false;
            LstKey.Clear();
        }
    }
    //****************************************************************

    public static class Time
    {
        // Seconds since the last frame, set by the host.
        public static float deltaTime;
    }
    //****************************************************************

    public static class Random
    {
        // The source of the numbers; a host may put in another System.Random.
        public static System.Random source = new System.Random();

        // The upper bound is left out.
        public static int Range(int minInclusive, int maxExclusive) { return source.Next(minInclusive, maxExclusive); }
    }
    //****************************************************************

    public static class Application
    {
        public static bool quit;

        // No browser here: the address is printed on standard output.
        public static void OpenURL(string url) { Console.WriteLine(url); }

        public static void Quit() { quit = true; }
    }
}

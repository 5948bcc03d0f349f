// Stand-in for the Unity engine: Input (the start feeds it touches), the touch types and the on-screen keyboard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Menu = 319, Mouse0 = 323, Mouse1, Mouse2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        // What the start has fed since the last frame, then what this frame reports.
        static readonly Queue<(bool? press, Vector3 position)> fed = new Queue<(bool?, Vector3)>();
        static Vector3 pointer, lastPointer;
        static bool held, down, up;

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// Always (0, 0, -1) here, where Unity reads the device's accelerometer.
        /// </summary>
        public static Vector3 acceleration { get { return new Vector3(0f, 0f, -1f); } }
        public static bool anyKey { get { return held; } }
        public static bool anyKeyDown { get { return down; } }
        public static bool touchSupported { get { return true; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        /// <summary>
        /// No key ever reads as held here, where Unity reports the keyboard; only Escape shows, and
        /// only through GetKeyDown after FeedBack.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetButton(string name) { return false; }
        public static bool GetButtonDown(string name) { return false; }
        /// <summary>
        /// Every axis reads 0 here, where Unity gives the axis's value and reports an error for a
        /// name that is not set up.
        /// </summary>
        public static float GetAxis(string name) { return 0f; }
        static bool escape, escapeFed;

        /// <summary>The finger as a touch: present while held, and on the frame it lifts.</summary>
        public static int touchCount { get { return held || up ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index != 0 || touchCount == 0) throw new ArgumentException("Index out of bounds.");
            TouchPhase phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : pointer != lastPointer ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { fingerId = 0, position = pointer, deltaPosition = pointer - lastPointer, deltaTime = Time.deltaTime, tapCount = 1, phase = phase };
        }
        public static Touch[] touches { get { return touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) }; } }

        // ---- fed by the start ----
        /// <summary>A press (true), a release (false) or a move (null) at a screen position, seen from the next frame on.</summary>
        public static void Feed(bool? press, Vector3 screenPosition) { fed.Enqueue((press, screenPosition)); }
        /// <summary>The device's back key, seen on the next frame.</summary>
        public static void FeedBack() { escapeFed = true; }
        public static bool HasPending { get { return fed.Count > 0; } }

        internal static void Clear() { fed.Clear(); held = down = up = false; pointer = lastPointer = Vector3.zero; }

        internal static void BeginFrame()
        {
            lastPointer = pointer;
            down = up = false;
            escape = escapeFed; escapeFed = false;
            // One change of the button a frame, as a finger would give it.
            while (fed.Count > 0)
            {
                var (press, position) = fed.Peek();
                if (press.HasValue && (down || up)) break;
                fed.Dequeue();
                pointer = position;
                if (press == true && !held) { held = true; down = true; }
                else if (press == false && held) { held = false; up = true; }
            }
        }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    /// <summary>The on-screen keyboard: the start finishes the open one with typed text.</summary>
    public class TouchScreenKeyboard
    {
        public static TouchScreenKeyboard Current { get; private set; }
        public string text { get; set; }
        public bool done { get; private set; }
        public bool wasCanceled { get; private set; }
        public bool active { get; set; }
        public static bool hideInput { get; set; }
        public static bool visible { get { return Current != null && Current.active && !Current.done; } }
        /// <summary>
        /// The area is fixed at the screen's width and a third of its height, where Unity reports
        /// the area of the keyboard on show.
        /// </summary>
        public static Rect area { get { return new Rect(0, 0, Screen.width, Screen.height / 3f); } }
        public static bool isSupported { get { return true; } }
        public readonly TouchScreenKeyboardType type;

        TouchScreenKeyboard(string text, TouchScreenKeyboardType type) { this.text = text; this.type = type; active = true; }
        public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
        /// <summary>
        /// Every option after the keyboard type is ignored here.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
        {
            Current = new TouchScreenKeyboard(text ?? string.Empty, keyboardType);
            return Current;
        }
        /// <summary>Finishes the open keyboard with this text (the start's `type`).</summary>
        public static bool Finish(string typed)
        {
            if (Current == null || Current.done) return false;
            Current.text = typed; Current.done = true; Current.active = false;
            return true;
        }
        public static void Cancel() { if (Current != null) { Current.wasCanceled = true; Current.done = true; Current.active = false; } }
    }
}

// The host's part of what Unity would do (Unity cannot be had here): it makes what the start's scene would
// hold, adds the start component, runs frames of 1/60 s through the UnityEngine stand-in, and carries out one
// command a line (wait, click, press, drag, release, send, show).
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// 宿主：代替场景和引擎驱动各个启动组件
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// 每帧时长(秒)
        /// </summary>
        public const float FRAME_TIME = 1f / 60f;

        /// <summary>
        /// 鼠标位置
        /// </summary>
        private static Vector3 mMousePosition;

        /// <summary>
        /// 创建启动场景(game、ads、basics、sequences)，并运行第一帧
        /// </summary>
        public static void Start(string start)
        {
            // Each case builds the objects its start component needs. For "game" that is a camera
            // at (3.25, 5.2, -10) with orthographic size 5.3, plus a GameLauncher. For "basics"
            // and "sequences" the component's Transform fields are set right after AddComponent,
            // before any frame runs. An unknown name throws before any frame runs.
            switch (start)
            {
                case "game":
                    GameObject camera = new GameObject("Main Camera");
                    camera.AddComponent<Camera>().orthographicSize = 5.3f;
                    camera.transform.position = new Vector3(3.25f, 5.2f, -10);
                    new GameObject("GameLauncher").AddComponent<GameLauncher>();
                    break;
                case "ads":
                    new GameObject("TestAd").AddComponent<TestAd>();
                    break;
                case "basics":
                    Basics basics = new GameObject("Basics").AddComponent<Basics>();
                    basics.cubeA = CreateObject("CubeA", new Vector3(2, 0, 0));
                    basics.cubeB = CreateObject("CubeB", new Vector3(-2, 0, 0));
                    break;
                case "sequences":
                    new GameObject("Sequences").AddComponent<Sequences>().target = CreateObject("Target", Vector3.zero);
                    break;
                default:
                    throw new ArgumentException("unknown start: " + start);
            }
            // One frame runs here, so the start components have had a frame before Program passes
            // the first command to Execute.
            EngineLoop.RunFrame(FRAME_TIME);
        }

        /// <summary>
        /// Builds a bare, parentless GameObject at the given world position and returns its
        /// Transform, which is the type the Basics and Sequences fields take.
        /// </summary>
        private static Transform CreateObject(string name, Vector3 position)
        {
            Transform transform = new GameObject(name).transform;
            transform.position = position;
            return transform;
        }

        /// <summary>
        /// 执行一条命令，返回输出
        /// </summary>
        public static string Execute(string line)
        {
            // Splitting with RemoveEmptyEntries tolerates repeated spaces. A blank or
            // whitespace-only line runs nothing and returns empty output.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return string.Empty;
            }
            switch (words[0])
            {
                case "wait":
                    // Seconds become a whole number of frames by rounding: "wait 0.5" gives 0.5 /
                    // (1/60) = 30 frames, and anything under half a frame gives 0 frames. The
                    // invariant culture makes "0.5" parse the same on every machine. A missing
                    // argument throws.
                    int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FRAME_TIME);
                    for (int i = 0; i < frames; i++)
                    {
                        EngineLoop.RunFrame(FRAME_TIME);
                    }
                    return string.Empty;
                case "click":
                    // The first IPointerClickHandler on the named active object is called
                    // directly, with no frame run. An object without a handler is silently
                    // skipped, and an unknown name throws from Find.
                    IPointerClickHandler handler = Find(words[1]).GetComponent<IPointerClickHandler>();
                    if (handler != null)
                    {
                        handler.OnPointerClick(new PointerEventData());
                    }
                    return string.Empty;
                case "press":
                case "drag":
                    // press and drag behave the same way. Each stores x and y (z is 0) as the
                    // mouse position and runs one frame with the button held.
                    mMousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                    return Mouse(true);
                case "release":
                    // release keeps the last stored position and runs one frame with the button
                    // up.
                    return Mouse(false);
                case "send":
                    // Calls the method named by the third word on the named object through
                    // SendMessage. Both words must be present.
                    Find(words[1]).SendMessage(words[2]);
                    return string.Empty;
                case "show":
                    return Show();
            }
            throw new ArgumentException("unknown command: " + line);
        }

        /// <summary>
        /// GameObject.Find only returns active objects, so an inactive object and a missing name
        /// both throw here.
        /// </summary>
        private static GameObject Find(string name)
        {
            GameObject go = GameObject.Find(name);
            if (go == null)
            {
                throw new ArgumentException("no active object named " + name);
            }
            return go;
        }

        /// <summary>
        /// The mouse state is set before the frame runs, so Input reads during that frame see it.
        /// Each press, drag or release costs exactly one frame.
        /// </summary>
        private static string Mouse(bool pressed)
        {
            Input.SetMouse(mMousePosition, pressed);
            EngineLoop.RunFrame(FRAME_TIME);
            return string.Empty;
        }

        /// <summary>
        /// 每个显示中的文本(路径和内容)，以及每个根对象的位置、旋转和缩放
        /// </summary>
        private static string Show()
        {
            // All text lines are written first, then the root objects, each group in the order
            // FindObjectsOfType returns.
            StringBuilder builder = new StringBuilder();
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                // Each text is named by its full path from PathOf, and its content is printed
                // as-is.
                builder.AppendFormat("text {0}: {1}\n", PathOf(text.transform), text.text);
            }
            foreach (Transform transform in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                // Only root transforms are printed; children appear only through the text paths
                // above.
                if (transform.parent == null)
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, "object {0} at {1} rotation {2} scale {3}\n", transform.name,
                        Format(transform.position), Format(transform.rotation.eulerAngles), Format(transform.localScale));
                }
            }
            return builder.ToString();
        }

        private static string PathOf(Transform transform)
        {
            // Recurses up to the root and joins the names with "/": a Text under Panel under
            // Canvas gives "Canvas/Panel/Text".
            return transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;
        }

        private static string Format(Vector3 v)
        {
            // Prints two decimals in the invariant culture: the game camera's position (3.25, 5.2,
            // -10) prints as "(3.25, 5.20, -10.00)".
            return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
        }
    }
}

// Stand-in for the Unity player, not the engine: the scene list, one frame of the loop, and the
// presses and touches a person would give. The only members here that are not Unity's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Player
    {
        /// <summary>Builds scene i, as its scene file would.</summary>
        public static Action[] Scenes;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pending = -1;
        static readonly List<(IEnumerator routine, float time, int frame)> routines = new List<(IEnumerator, float, int)>();
        static int frameCount;
        static bool building;

        /// <summary>The mouse goes down at a screen point, over the UI object ui or, when null, over the world.</summary>
        public static void Press(Vector3 screenPoint, GameObject ui)
        {
            Input.mousePosition = screenPoint;
            Input.down = true;
            EventSystem.current.SetSelectedGameObject(ui);
        }

        public static void Release() => Input.up = true;
        public static void Touch() => Input.touch = true;

        public static void Run(float seconds)
        {
            for (float end = Time.timeSinceLevelLoad + seconds; Time.timeSinceLevelLoad < end;)
            {
                Frame();
            }
        }

        /// <summary>Start once, then Update, on each enabled script of an active object; then coroutines; then time and audio move on.</summary>
        public static void Frame()
        {
            if (pending >= 0)
            {
                Load();
            }
            List<MonoBehaviour> scripts = Active<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(b => !b.started))
            {
                script.started = true;
                Method(script, "Start")?.Invoke(script, null);
            }
            foreach (MonoBehaviour script in scripts)
            {
                Method(script, "Update")?.Invoke(script, null);
            }
            var due = routines.FindAll(r => Time.timeSinceLevelLoad >= r.time && frameCount >= r.frame);
            routines.RemoveAll(due.Contains);
            due.ForEach(r => Step(r.routine));
            frameCount++;
            float seconds = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.timeSinceLevelLoad += seconds;
            Active<AudioSource>().ForEach(source => source.Advance(seconds));
            Input.down = Input.up = Input.touch = false;
        }

        static void Load()
        {
            int index = pending;
            pending = -1;
            objects.Clear();
            routines.Clear();
            Time.timeSinceLevelLoad = 0;
            building = true;
            Scenes[index]();
            building = false;
            Say("scene " + index + " loaded");
        }

        // Runs a coroutine to its next yield; it goes on next frame, or once a WaitForSeconds is over.
        internal static void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                float wait = routine.Current is WaitForSeconds seconds ? seconds.seconds : 0;
                routines.Add((routine, Time.timeSinceLevelLoad + wait, frameCount + 1));
            }
        }

        internal static MethodInfo Method(object script, string name) => script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal static List<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // The screen and the speaker: a line for each change that would be seen or heard, none while a scene is built.
        internal static void Say(string line)
        {
            if (!building)
            {
                Console.WriteLine(line);
            }
        }
    }
}

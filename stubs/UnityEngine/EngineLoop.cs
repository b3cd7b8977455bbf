// Stand-in for the Unity engine's player loop and scene loading. The host steps it frame by frame;
// pending Start calls, coroutines, scene loads and HOTween sequences advance only through Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>The two Unity scenes and the component each holds.</summary>
        private static readonly Dictionary<string, string> scenes = new Dictionary<string, string>
        {
            { "Logo", "LogoSceneHandler" },
            { "Main", "Director" },
        };

        public static readonly List<GameObject> roots = new List<GameObject>();
        public static bool quit;

        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly List<Component> starting = new List<Component>();
        private static readonly List<Routine> routines = new List<Routine>();

        /// <summary>A running coroutine and what it last yielded.</summary>
        private class Routine
        {
            public Component owner;
            public IEnumerator body;
            public object wait;
        }

        public static void LoadScene(string _name)
        {
            foreach (GameObject t_root in roots.ToArray())
                Object.Destroy(t_root);

            Prefabs.Build(scenes[_name]);
        }

        public static void Step()
        {
            foreach (Component t_component in starting.ToArray())
            {
                starting.Remove(t_component);
                if (!t_component.destroyed)
                    Object.Call(t_component, "Start", null);
            }

            foreach (AsyncOperation t_load in loads.ToArray())
            {
                if (t_load.progress < 0.9f)
                    t_load.progress = 0.9f;
                else if (t_load.allowSceneActivation)
                {
                    loads.Remove(t_load);
                    LoadScene(t_load.scene);
                    t_load.progress = 1f;
                    t_load.isDone = true;
                }
            }

            foreach (Routine t_routine in routines.ToArray())
            {
                object t_wait = t_routine.wait;
                if (t_wait is WaitForSeconds)
                {
                    ((WaitForSeconds)t_wait).seconds -= FrameTime;
                    if (((WaitForSeconds)t_wait).seconds > 0f)
                        continue;
                }
                else if (t_wait is AsyncOperation && !((AsyncOperation)t_wait).isDone)
                    continue;

                Advance(t_routine);
            }

            Holoville.HOTween.HOTween.Update(FrameTime);
        }

        public static void Run(float _seconds)
        {
            for (int i = 0; i < Math.Round(_seconds / FrameTime); ++i)
                Step();
        }

        /// <summary>Calls the named method on every behaviour in the open scenes, as for application events.</summary>
        public static void Broadcast(string _method, object _value)
        {
            foreach (GameObject t_root in roots.ToArray())
                BroadcastTree(t_root, _method, _value);
        }

        private static void BroadcastTree(GameObject _go, string _method, object _value)
        {
            _go.SendMessage(_method, _value);
            foreach (Transform t_child in _go.transform.children.ToArray())
                BroadcastTree(t_child.gameObject, _method, _value);
        }

        internal static void Awake(Component _component)
        {
            Object.Call(_component, "Awake", null);
            starting.Add(_component);
        }

        internal static void StartCoroutine(Component _owner, IEnumerator _routine)
        {
            Routine t_routine = new Routine { owner = _owner, body = _routine };
            routines.Add(t_routine);
            Advance(t_routine);
        }

        private static void Advance(Routine _routine)
        {
            if (!_routine.owner.destroyed && _routine.body.MoveNext())
                _routine.wait = _routine.body.Current;
            else
                routines.Remove(_routine);
        }
    }
}

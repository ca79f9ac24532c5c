// Stand-in for the game engine's player loop (not engine API): runs a frame at a time for the host, keeps
// the scene's objects, delivers posted callbacks, runs coroutines, invokes and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const int WAIT_FRAME = 1;
        private const int WAIT_SECONDS = 2;
        private const int WAIT_END_OF_FRAME = 3;
        private const int WAIT_COROUTINE = 4;

        private class Timer
        {
            public MonoBehaviour m_pOwner;
            public string m_strMethod;
            public Action m_pAction;
            public float m_fDue;
            public float m_fRepeat;
        }

        private static readonly List<GameObject> s_lRoots = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_lBehaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> s_lAwakeQueue = new List<MonoBehaviour>();
        private static readonly List<Action> s_lPosted = new List<Action>();
        private static readonly List<Object> s_lDestroyQueue = new List<Object>();
        private static readonly List<Timer> s_lTimers = new List<Timer>();
        private static readonly List<Coroutine> s_lCoroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> s_dCallbacks = new Dictionary<string, MethodInfo>();
        private static string s_strPendingScene;
        private static bool s_isLoading;
        private static bool s_isInStep;
        private static bool s_isEndOfFrame;
        private static int s_iFrame;

        // Raised once a frame after Update and the coroutines (tweens advance here).
        public static event Action OnFrame;
        // Raised by Reset, so that outside code drops what it holds.
        public static event Action OnReset;
        // An exception thrown by game code called from the loop; it is logged and the loop goes on.
        public static event Action<Exception> OnException;
        // Set by the host: builds the named scene; false when no such scene exists (it loads empty).
        public static Func<string, bool> SceneBuilder;

        public static IList<GameObject> Roots
        {
            get { return s_lRoots.ToArray(); }
        }

        public static string ActiveSceneName { get; private set; }

        public static void Post(Action action)
        {
            lock (s_lPosted)
            {
                s_lPosted.Add(action);
            }
        }

        public static void Step(float deltaTime)
        {
            s_isInStep = true;
            s_iFrame++;
            Time.Advance(deltaTime);
            Input.BeginFrame();

            List<Action> posted;
            lock (s_lPosted)
            {
                posted = new List<Action>(s_lPosted);
                s_lPosted.Clear();
            }
            foreach (Action action in posted)
            {
                Run(action);
            }

            foreach (MonoBehaviour behaviour in s_lBehaviours.ToArray())
            {
                if (!behaviour.m_isDestroyed && behaviour.m_isEnabledState && !behaviour.m_isStarted)
                {
                    behaviour.m_isStarted = true;
                    object result = CallCallback(behaviour, "Start");
                    if (result is IEnumerator)
                    {
                        behaviour.StartCoroutine((IEnumerator)result);
                    }
                }
            }
            // Start, Update, invokes, coroutines, LateUpdate and end-of-frame coroutines run each
            // step, but unlike Unity's player loop there is no FixedUpdate or rendering phase.
            CallAll("Update");
            RunTimers();
            foreach (Coroutine coroutine in s_lCoroutines.ToArray())
            {
                if (IsDue(coroutine))
                {
                    Advance(coroutine);
                }
            }
            if (OnFrame != null)
            {
                Run(OnFrame);
            }
            CallAll("LateUpdate");

            s_isEndOfFrame = true;
            foreach (Coroutine coroutine in s_lCoroutines.ToArray())
            {
                if (!coroutine.m_isDone && coroutine.m_iWaitKind == WAIT_END_OF_FRAME && coroutine.m_iResumeFrame <= s_iFrame)
                {
                    Advance(coroutine);
                }
            }
            s_isEndOfFrame = false;

            // Queued objects are destroyed only after the end-of-frame coroutines have run, so
            // those coroutines still see them, whereas Unity destroys them before rendering, which
            // comes before WaitForEndOfFrame resumes.
            while (s_lDestroyQueue.Count > 0)
            {
                Object obj = s_lDestroyQueue[0];
                s_lDestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            s_lCoroutines.RemoveAll(c => c.m_isDone);

            if (s_strPendingScene != null)
            {
                string sceneName = s_strPendingScene;
                s_strPendingScene = null;
                LoadSceneNow(sceneName);
            }
            s_isInStep = false;
        }

        public static void Reset()
        {
            foreach (GameObject root in s_lRoots.ToArray())
            {
                DestroyNow(root);
            }
            s_lRoots.Clear();
            s_lBehaviours.Clear();
            s_lAwakeQueue.Clear();
            lock (s_lPosted)
            {
                s_lPosted.Clear();
            }
            s_lDestroyQueue.Clear();
            s_lTimers.Clear();
            s_lCoroutines.Clear();
            s_strPendingScene = null;
            ActiveSceneName = null;
            s_isLoading = false;
            s_iFrame = 0;
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Resources.Reset();
            if (OnReset != null)
            {
                OnReset();
            }
        }

        internal static void LoadScene(string sceneName)
        {
            s_strPendingScene = sceneName;
        }

        private static void LoadSceneNow(string sceneName)
        {
            foreach (GameObject root in s_lRoots.ToArray())
            {
                if (!root.m_isPersistent)
                {
                    DestroyNow(root);
                }
            }
            ActiveSceneName = sceneName;
            s_isLoading = true;
            try
            {
                if (SceneBuilder != null)
                {
                    // The builder's result is ignored: an unknown name still destroys the
                    // non-persistent roots and becomes ActiveSceneName, whereas Unity logs an
                    // error for a scene that cannot be loaded and keeps the current one.
                    SceneBuilder(sceneName);
                }
            }
            finally
            {
                s_isLoading = false;
            }
            List<MonoBehaviour> queued = new List<MonoBehaviour>(s_lAwakeQueue);
            s_lAwakeQueue.Clear();
            foreach (MonoBehaviour behaviour in queued)
            {
                RefreshComponent(behaviour);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!s_lRoots.Contains(go) && !go.m_isAsset)
            {
                s_lRoots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_lRoots.Remove(go);
        }

        // Brings the callbacks of every script under go up to date with its active state.
        internal static void RefreshTree(GameObject go)
        {
            foreach (Component component in go.m_lComponents.ToArray())
            {
                RefreshComponent(component);
            }
            foreach (Transform child in go.transform.m_lChildren.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        internal static void RefreshComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || behaviour.m_isDestroyed)
            {
                return;
            }
            if (s_isLoading)
            {
                if (!s_lAwakeQueue.Contains(behaviour))
                {
                    s_lAwakeQueue.Add(behaviour);
                }
                return;
            }
            bool isActive = behaviour.gameObject.activeInHierarchy;
            if (isActive && !behaviour.m_isAwoken)
            {
                behaviour.m_isAwoken = true;
                s_lBehaviours.Add(behaviour);
                CallCallback(behaviour, "Awake");
                if (behaviour.m_isDestroyed)
                {
                    return;
                }
            }
            bool shouldBeEnabled = isActive && behaviour.enabled;
            if (shouldBeEnabled && !behaviour.m_isEnabledState)
            {
                behaviour.m_isEnabledState = true;
                CallCallback(behaviour, "OnEnable");
            }
            else if (!shouldBeEnabled && behaviour.m_isEnabledState)
            {
                behaviour.m_isEnabledState = false;
                CallCallback(behaviour, "OnDisable");
                if (!isActive)
                {
                    StopAllCoroutines(behaviour);
                }
            }
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!Object.IsNull(obj) && !s_lDestroyQueue.Contains(obj))
            {
                s_lDestroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj))
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_lChildren.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in go.m_lComponents.ToArray())
                {
                    DestroyComponent(component);
                }
                Transform parent = go.transform.m_pParent;
                if (parent != null)
                {
                    parent.m_lChildren.Remove(go.transform);
                }
                else
                {
                    s_lRoots.Remove(go);
                }
                go.m_isDestroyed = true;
                return;
            }
            Component target = obj as Component;
            if (target != null && !(target is Transform))
            {
                DestroyComponent(target);
                target.gameObject.m_lComponents.Remove(target);
            }
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null)
            {
                if (behaviour.m_isEnabledState)
                {
                    behaviour.m_isEnabledState = false;
                    CallCallback(behaviour, "OnDisable");
                }
                if (behaviour.m_isAwoken)
                {
                    CallCallback(behaviour, "OnDestroy");
                }
                StopAllCoroutines(behaviour);
                CancelInvoke(behaviour, null);
                s_lBehaviours.Remove(behaviour);
            }
            component.m_isDestroyed = true;
        }

        internal static void QuitAll()
        {
            foreach (MonoBehaviour behaviour in s_lBehaviours.ToArray())
            {
                if (!behaviour.m_isDestroyed)
                {
                    CallCallback(behaviour, "OnApplicationQuit");
                }
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.m_pOwner = owner;
            coroutine.m_pRoot = routine;
            coroutine.m_stRoutines.Push(routine);
            s_lCoroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_lCoroutines)
            {
                if (ReferenceEquals(coroutine.m_pOwner, owner))
                {
                    coroutine.m_isDone = true;
                }
            }
        }

        private static bool IsDue(Coroutine coroutine)
        {
            if (coroutine.m_isDone)
            {
                return false;
            }
            switch (coroutine.m_iWaitKind)
            {
                case WAIT_FRAME:
                    return coroutine.m_iResumeFrame <= s_iFrame;
                case WAIT_SECONDS:
                    return Time.time >= coroutine.m_fResumeTime;
                case WAIT_COROUTINE:
                    return coroutine.m_pWaitFor.m_isDone;
            }
            return false;
        }

        private static void Advance(Coroutine coroutine)
        {
            while (!coroutine.m_isDone)
            {
                IEnumerator top = coroutine.m_stRoutines.Peek();
                bool hasMore;
                try
                {
                    hasMore = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    coroutine.m_isDone = true;
                    return;
                }
                if (coroutine.m_isDone)
                {
                    return;
                }
                if (!hasMore)
                {
                    coroutine.m_stRoutines.Pop();
                    if (coroutine.m_stRoutines.Count == 0)
                    {
                        coroutine.m_isDone = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                // Any yielded value not handled below, such as null, a number or
                // WaitForFixedUpdate, just waits one frame here; Unity resumes WaitForFixedUpdate
                // after the next physics step instead.
                coroutine.m_iWaitKind = WAIT_FRAME;
                coroutine.m_iResumeFrame = s_iFrame + 1;
                if (current is WaitForSeconds)
                {
                    coroutine.m_iWaitKind = WAIT_SECONDS;
                    coroutine.m_fResumeTime = Time.time + ((WaitForSeconds)current).m_fSeconds;
                }
                else if (current is WaitForEndOfFrame)
                {
                    coroutine.m_iWaitKind = WAIT_END_OF_FRAME;
                    coroutine.m_iResumeFrame = s_isInStep && !s_isEndOfFrame ? s_iFrame : s_iFrame + 1;
                }
                else if (current is IEnumerator)
                {
                    coroutine.m_stRoutines.Push((IEnumerator)current);
                    continue;
                }
                else if (current is Coroutine)
                {
                    Coroutine other = (Coroutine)current;
                    if (other.m_isDone)
                    {
                        continue;
                    }
                    coroutine.m_iWaitKind = WAIT_COROUTINE;
                    coroutine.m_pWaitFor = other;
                }
                else if (current is AsyncOperation)
                {
                    ((AsyncOperation)current).WaitForCompletion();
                }
                return;
            }
        }

        // Invoke and timers

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            Timer timer = new Timer();
            timer.m_pOwner = owner;
            timer.m_strMethod = methodName;
            timer.m_fDue = Time.time + time;
            timer.m_fRepeat = repeatRate;
            s_lTimers.Add(timer);
        }

        internal static void AddTimer(float due, Action action)
        {
            Timer timer = new Timer();
            timer.m_pAction = action;
            timer.m_fDue = due;
            timer.m_fRepeat = -1f;
            s_lTimers.Add(timer);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            s_lTimers.RemoveAll(t => ReferenceEquals(t.m_pOwner, owner) && (methodName == null || t.m_strMethod == methodName));
        }

        private static void RunTimers()
        {
            List<Timer> due = s_lTimers.FindAll(t => t.m_fDue <= Time.time);
            due.Sort((a, b) => a.m_fDue.CompareTo(b.m_fDue));
            foreach (Timer timer in due)
            {
                if (!s_lTimers.Contains(timer))
                {
                    continue;
                }
                if (timer.m_fRepeat > 0f)
                {
                    timer.m_fDue += timer.m_fRepeat;
                }
                else
                {
                    s_lTimers.Remove(timer);
                }
                if (timer.m_pAction != null)
                {
                    Run(timer.m_pAction);
                }
                else if (!timer.m_pOwner.m_isDestroyed)
                {
                    MethodInfo method = GameObject.FindMessageMethod(timer.m_pOwner.GetType(), timer.m_strMethod, null);
                    if (method != null)
                    {
                        Call(timer.m_pOwner, method, null);
                    }
                }
            }
        }

        // Calling game code

        private static void CallAll(string callback)
        {
            foreach (MonoBehaviour behaviour in s_lBehaviours.ToArray())
            {
                if (!behaviour.m_isDestroyed && behaviour.m_isEnabledState && behaviour.m_isStarted)
                {
                    CallCallback(behaviour, callback);
                }
            }
        }

        private static object CallCallback(MonoBehaviour behaviour, string callback)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + ":" + callback;
            MethodInfo method;
            if (!s_dCallbacks.TryGetValue(key, out method))
            {
                method = null;
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        break;
                    }
                }
                s_dCallbacks[key] = method;
            }
            return method == null ? null : Call(behaviour, method, null);
        }

        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            return null;
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static void Report(Exception e)
        {
            Debug.LogException(e);
            if (OnException != null)
            {
                OnException(e);
            }
        }
    }
}

// Stand-in for GameFramework and UnityGameFramework: event args, the reference pool, GameEntry and the EventComponent.
using System;
using System.Collections.Generic;

namespace GameFramework
{
    public interface IReference
    {
        void Clear();
    }

    public static class ReferencePool
    {
        public static T Acquire<T>() where T : class, IReference, new()
        {
            // Always a new instance in this stub. The real pool hands back a released one when it
            // has one.
            return new T();
        }
    }
}

namespace GameFramework.Event
{
    public abstract class GameEventArgs : EventArgs, GameFramework.IReference
    {
        public abstract int Id { get; }

        public abstract void Clear();
    }
}

namespace UnityGameFramework.Runtime
{
    using GameFramework.Event;

    public static class GameEntry
    {
        public static T GetComponent<T>() where T : UnityEngine.MonoBehaviour
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }

    public class EventComponent : UnityEngine.MonoBehaviour
    {
        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly Queue<(object sender, GameEventArgs e)> queue = new Queue<(object, GameEventArgs)>();

        public bool HasQueued => queue.Count > 0;

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (!handlers.TryGetValue(id, out var list))
            {
                handlers[id] = list = new List<EventHandler<GameEventArgs>>();
            }
            // Adds a repeated handler in this stub. The real event pool throws unless duplicate
            // handlers are allowed.
            list.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handlers.TryGetValue(id, out var list))
            {
                list.Remove(handler);
            }
        }

        public bool Check(int id, EventHandler<GameEventArgs> handler) => handlers.TryGetValue(id, out var list) && list.Contains(handler);

        public void Fire(object sender, GameEventArgs e)
        {
            queue.Enqueue((sender, e));
        }

        private void Update()
        {
            while (queue.Count > 0)
            {
                var (sender, e) = queue.Dequeue();
                if (handlers.TryGetValue(e.Id, out var list))
                {
                    foreach (var handler in list.ToArray())
                    {
                        handler(sender, e);
                    }
                }
            }
        }
    }
}

/*
 * Snapshots object state with BinaryFormatter, swapping every live object for an index into the
 * live list. Reading the bytes back therefore gives copies of the plain data but the very same
 * slides, scenes and project objects. FromISerializable stores an object's GetObjectData entries,
 * and Info replays them as a new SerializationInfo. Copy serializes a whole object and reads it
 * straight back. Both paths pass the HistoryState as the streaming context, which is how
 * LiveReference finds the live list.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zaldaren.Design
{
    /// <summary>
    /// A snapshot of an object's ISerializable data. The values are deep copies, except slides,
    /// scenes, their collections, projects, project files and the object itself: those stay
    /// references to the live objects, so a snapshot holds one object and not the whole project.
    /// </summary>
    public class HistoryState
    {
        private readonly Type type;
        private readonly object root;
        /// <summary>
        /// Written once in a constructor and only read afterwards. Every read of Info deserializes
        /// it again.
        /// </summary>
        private readonly byte[] data;
        /// <summary>
        /// Index 0 is always the root. Other live objects are appended the first time the selector
        /// meets them, and the saved data keeps only their index.
        /// </summary>
        private readonly ArrayList live = new ArrayList();

        /// <summary>
        /// True for Copy, where the root is copied like ordinary data. False for snapshots, where
        /// references back to the root come back as the live root itself.
        /// </summary>
        private readonly bool copyRoot;

        private HistoryState(object root, bool copyRoot)
        {
            this.type = root.GetType();
            this.root = root;
            this.copyRoot = copyRoot;
            live.Add(root);
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter(new LiveSelector(this), new StreamingContext(StreamingContextStates.Clone, this)).Serialize(stream, root);
                data = stream.ToArray();
            }
        }

        /// <summary>
        /// A deep copy of obj that shares the slides, scenes, projects and project files it refers
        /// to (other than obj itself) with the original.
        /// </summary>
        internal static object Copy(object obj)
        {
            HistoryState state = new HistoryState(obj, true);
            using (MemoryStream stream = new MemoryStream(state.data))
            {
                // Read back with no selector: each LiveReference resolves itself through the state
                // passed as context.
                return new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone, state)).Deserialize(stream);
            }
        }

        private HistoryState(ISerializable obj)
        {
            type = obj.GetType();
            root = obj;
            SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
            // The entries are stored as parallel name and value arrays inside one object[].
            obj.GetObjectData(info, new StreamingContext(StreamingContextStates.Other, this));
            ArrayList names = new ArrayList();
            ArrayList values = new ArrayList();
            foreach (SerializationEntry entry in info)
            {
                names.Add(entry.Name);
                values.Add(entry.Value);
            }
            live.Add(obj);
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter(new LiveSelector(this), new StreamingContext(StreamingContextStates.Other, this));
                formatter.Serialize(stream, new object[] { names.ToArray(typeof(string)), values.ToArray() });
                data = stream.ToArray();
            }
        }

        /// <summary>Takes a snapshot of obj's GetObjectData.</summary>
        public static HistoryState FromISerializable(ISerializable obj)
        {
            return new HistoryState(obj);
        }

        /// <summary>A fresh copy of the saved data, ready for SetObjectData.</summary>
        public SerializationInfo Info
        {
            get
            {
                object[] saved;
                using (MemoryStream stream = new MemoryStream(data))
                {
                    BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Other, this));
                    saved = (object[])formatter.Deserialize(stream);
                }
                string[] names = (string[])saved[0];
                object[] values = (object[])saved[1];
                // Every read returns fresh copies of the data values, so one snapshot can be
                // restored repeatedly without sharing objects with an earlier restore. A null
                // value is recorded with type object.
                SerializationInfo info = new SerializationInfo(type, new FormatterConverter());
                for (int i = 0; i < names.Length; i++)
                {
                    info.AddValue(names[i], values[i], values[i] == null ? typeof(object) : values[i].GetType());
                }
                return info;
            }
        }

        private static bool IsLive(Type t)
        {
            // IsAssignableFrom also counts subclasses, so derived slides, scenes and the other
            // listed types are kept by reference too.
            return typeof(Slide).IsAssignableFrom(t) || typeof(Scene).IsAssignableFrom(t)
                || typeof(Slides).IsAssignableFrom(t) || typeof(Scenes).IsAssignableFrom(t)
                || typeof(Project).IsAssignableFrom(t) || typeof(ProjectFile).IsAssignableFrom(t);
        }

        /// <summary>Puts a reference to a live object in place of its data.</summary>
        private sealed class LiveSelector : ISurrogateSelector, ISerializationSurrogate
        {
            private readonly HistoryState state;

            public LiveSelector(HistoryState state)
            {
                this.state = state;
            }

            public void ChainSelector(ISurrogateSelector selector)
            {
                throw new NotSupportedException();
            }

            public ISurrogateSelector GetNextSelector()
            {
                return null;
            }

            public ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
            {
                selector = this;
                // Offers itself for live types and for the root's own type, so that the root
                // reaches GetObjectData below. Every other type gets the formatter's default
                // handling.
                if (IsLive(type) || type == state.type)
                    return this;
                selector = null;
                return null;
            }

            public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                // Copies normally the root when copyRoot is set, and any non-live object of the
                // root's type. The root in snapshot mode and every live object become a
                // LiveReference instead.
                if ((obj == state.root && state.copyRoot) || (obj != state.root && !IsLive(obj.GetType())))
                {
                    ((ISerializable)obj).GetObjectData(info, context);
                    return;
                }
                int index = state.live.IndexOf(obj);
                // IndexOf comes first, so an object met twice keeps a single index.
                if (index < 0)
                    index = state.live.Add(obj);
                // SetType makes the formatter write a LiveReference that holds only the index.
                // Example: a snapshot of an object that refers to its slide gets live = [object,
                // slide] and stores index 1, which reads back as that same slide.
                info.SetType(typeof(LiveReference));
                info.AddValue("index", index);
            }

            public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                return obj;
            }
        }

        /// <summary>Stands in the saved data for a live object; resolves to it when read back.</summary>
        [Serializable]
        private sealed class LiveReference : ISerializable, IObjectReference
        {
            private readonly int index;

            private LiveReference(SerializationInfo info, StreamingContext context)
            {
                index = info.GetInt32("index");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("index", index);
            }

            public object GetRealObject(StreamingContext context)
            {
                // IObjectReference makes the formatter use this result in place of the
                // LiveReference. The context must be the HistoryState that wrote the data, which
                // both read paths arrange.
                return ((HistoryState)context.Context).live[index];
            }
        }
    }
}

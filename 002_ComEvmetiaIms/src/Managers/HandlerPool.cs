/*
 * Keeps one process-wide set of Android Handlers, one per Type value, each bound either to the
 * main looper or to a dedicated background thread. The static descriptor table gives each type its
 * thread name, its priority and whether it gets its own thread. The private constructor walks that
 * table and calls CreateHandler, which starts the thread and wraps its looper in a Handler. Every
 * handler is built as soon as the singleton is created, and callers then fetch handlers through
 * Instance and GetHandler and post work to them.
 */
using Android;
using Android.OS;
using Android.Util;

namespace Com.Evmetia.Ims.Managers
{
    public class HandlerPool
    {
        /// <summary>
        /// Each value's integer is used as an index into handlerMap, so the values must stay
        /// zero-based and contiguous, and each value needs a matching entry in handlerDescriptors.
        /// </summary>
        public enum Type
        {
            UI,
            LowPriority,
            ImageLoader,
            Transport,
            Db,
            SyncAccount
        };

        private class HandlerDescriptor
        {
            public readonly Type HandlerType;
            public readonly ThreadPriority Priority;
            public readonly string ThreadName;
            /// <summary>
            /// When false, no thread is created and the handler runs on the main looper instead.
            /// </summary>
            public readonly bool OwnsLooper;

            public HandlerDescriptor(Type handlerType, ThreadPriority priority, string threadName, bool ownsLooper)
            {
                HandlerType = handlerType;
                Priority = priority;
                ThreadName = threadName;
                OwnsLooper = ownsLooper;
            }
        }
        
        private class EvmeTiaHandler : HandlerThread
        {
            private readonly HandlerDescriptor descriptorRef;
            /// <summary>
            /// Stays -1 until Run executes on the new thread; it is volatile so that other threads
            /// reading it see the id written there.
            /// </summary>
            private volatile int threadId = -1;

            public EvmeTiaHandler(HandlerDescriptor descriptor) : base(descriptor.ThreadName)
            {
                descriptorRef = descriptor;
            }

            public HandlerDescriptor Descriptor
            {
                get { return descriptorRef; }
            }

            public override void Start()
            {
                base.Start();
            }

            /// <summary>
            /// Runs on the new thread itself, so MyTid returns that thread's own id, and the
            /// priority is applied before base.Run prepares the looper and starts processing
            /// messages.
            /// </summary>
            public override void Run()
            {
                threadId = Process.MyTid();
                Process.SetThreadPriority(threadId, descriptorRef.Priority);
                base.Run();
            }

            protected override void OnLooperPrepared()
            {
                base.OnLooperPrepared();
            }
        }

        // Defines constructor arguments for each EvmeTiaHandler instance.
        private static readonly HandlerDescriptor[] handlerDescriptors =
            {
                new HandlerDescriptor(Type.UI, ThreadPriority.Display, "UI", false),
                new HandlerDescriptor(Type.LowPriority, ThreadPriority.Lowest, "lowPriority", true),
                new HandlerDescriptor(Type.ImageLoader, ThreadPriority.LessFavorable, "imageLoader", true),
                new HandlerDescriptor(Type.Transport, ThreadPriority.MoreFavorable, "transport", true),
                new HandlerDescriptor(Type.Db, ThreadPriority.LessFavorable, "DB", true),
                new HandlerDescriptor(Type.SyncAccount, ThreadPriority.MoreFavorable, "SyncHandler", true),
            };

        /// <summary>
        /// Slots are indexed by (int)Type. This initializer and the _Instance initializer must stay
        /// below handlerDescriptors, because static fields initialize in textual order and the
        /// constructor reads both arrays.
        /// </summary>
        private static readonly Handler[] handlerMap = new Handler[handlerDescriptors.Length];

        // Singleton instance
        private static readonly HandlerPool _Instance = new HandlerPool();

        private const string Tag = "HandlerPool";

        private HandlerPool()
        {
            foreach (var curDescriptor in handlerDescriptors)
                handlerMap[(int)curDescriptor.HandlerType] = CreateHandler(curDescriptor.HandlerType);
        }

        public static HandlerPool Instance
        {
            get { return _Instance; }
        }

        /// <summary>
        /// Finds the descriptor by linear search, and a type with no descriptor falls back to the
        /// main looper. Reading Looper from a started HandlerThread waits until that thread has
        /// prepared its looper, so this returns only once the background thread is ready. Transport
        /// alone gets a ManagedHandler, and every other type gets a plain Handler.
        /// </summary>
        private static Handler CreateHandler(Type handlerType)
        {
            HandlerDescriptor descriptor = null;
            foreach (var curDescriptor in handlerDescriptors)
                if (curDescriptor.HandlerType == handlerType)
                {
                    descriptor = curDescriptor;
                    break;
                }

            var ownsLooper = descriptor != null && descriptor.OwnsLooper;
            Looper looper;
            if (ownsLooper)
            {
                // Create and start a new thread...
                var evmeTiaHandler = new EvmeTiaHandler(descriptor);
                evmeTiaHandler.Start();
                // ...and take its looper for later use.
                looper = evmeTiaHandler.Looper;
            }
            else
            {
                looper = Looper.MainLooper;
            }
            Handler handlerImpl;
            if (Type.Transport == handlerType)
                handlerImpl = new ManagedHandler(looper, true);
            else
                handlerImpl = new Handler(looper);
            return handlerImpl;
        }

        /// <summary>
        /// A value outside the table, such as a cast integer like (Type)10, makes the index throw.
        /// The exception is logged and null is returned, so callers receive null rather than an
        /// exception.
        /// </summary>
        public Handler GetHandler(Type type)
        {
            try
            {
                return (handlerMap[(int)type]);
            }
            catch (System.Exception e)
            {
                Log.Error(Tag, "GetHandler Exception: " + e);
            }

            return null;
        }
    }
}

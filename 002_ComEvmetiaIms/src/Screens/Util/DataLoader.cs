/*
 * A generic base for support-library AsyncTaskLoaders that produce a sequence of business
 * entities. A subclass supplies LoadQueryableInBackground. The sequence is wrapped in
 * JavaObjectWrapper to cross into Java, then unwrapped in DeliverResult, which keeps it in _data.
 * That cache lets OnStartLoading redeliver at once and reload only when content has changed or
 * nothing is cached. Count and GetEntity read the cache directly.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content;
using Com.Evmetia.Ims.Utilities;
using Mono.EvmeTia.Core.BL.Models;
using AsyncTaskLoader = Android.Support.V4.Content.AsyncTaskLoader;

namespace Com.Evmetia.Ims.Screens.Util
{
    public abstract class DataLoader<T> : AsyncTaskLoader where T :  IBusinessEntity, new()
    {
        protected IEnumerable<T> _data;
        protected abstract IEnumerable<T> LoadQueryableInBackground();

        public DataLoader(Context context) : base(context)
        {
        }

        public override Java.Lang.Object LoadInBackground()
        {
            return new JavaObjectWrapper<IEnumerable<T>>(LoadQueryableInBackground());
        }

        public sealed override void DeliverResult(Java.Lang.Object data)
        {
            // After a reset, the incoming result is dropped and the cache cleared.
            if (IsReset)
            {
                _data = null;
                return;
            }

            _data = data.JavaCast<JavaObjectWrapper<IEnumerable<T>>>().Value;
            // The result is cached even while stopped but delivered only when started. The next
            // OnStartLoading then redelivers it from _data.
            if (IsStarted)
            {
                base.DeliverResult(data);
            }
        }

        protected sealed override void OnStartLoading()
        {
            if (_data != null)
            {
                // This re-wraps the cache and routes it through DeliverResult, which stores the
                // same sequence back in _data.
                DeliverResult(new JavaObjectWrapper<IEnumerable<T>>(_data));
            }
            if (TakeContentChanged() || _data == null)
            {
                ForceLoad();
            }
        }

        protected sealed override void OnStopLoading()
        {
            CancelLoad();
        }

        public sealed override void OnCanceled(Java.Lang.Object data)
        {
            _data = null;
        }

        protected sealed override void OnReset()
        {
            base.OnReset();
            OnStopLoading();
        }

        public void Destroy()
        {
        }

        /// <summary>
        /// Call this only after a result has arrived. While _data is null, LINQ Count throws.
        /// </summary>
        public int Count => _data.Count();

        public virtual T GetEntity(int position)
        {
            // When the sequence is a List, as ProfileLoader returns, ElementAt indexes directly,
            // and an out-of-range position throws.
            return _data.ElementAt(position);
        }
    }
}

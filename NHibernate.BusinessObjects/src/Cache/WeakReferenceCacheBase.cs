/*
 * Caches values behind CachedReference wrappers in a dictionary guarded by lock(this), and leaves
 * subclasses to decide how a reference is created, what happens when it is read and whether it
 * survives a sweep. Lookups drop entries whose reference is no longer alive, and a sweep does the
 * same for every entry. A sweep runs either on a Timer, which fires at once and then every period
 * milliseconds, or on demand through the thread pool. Every constructor runs Initialize, which
 * must create the dictionary before AutoCollect is set, because the setter does nothing while the
 * dictionary is null. Disposing stops the timer and nulls the dictionary, which also ends any
 * sweep in progress.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace NHibernate.BusinessObjects.Cache
{
    /// <summary>
    /// Base class for all caches which use weak references to store its cached objects.
    /// </summary>
    /// <typeparam name="TKey">Type of key used in the cache.</typeparam>
    /// <typeparam name="TValue">Type of cached value</typeparam>
    public abstract class WeakReferenceCacheBase<TKey, TValue, TReference> : CacheBase, IDisposable
        where TValue : class
        where TReference : CachedReference<TValue>
    {
        /// <summary>
        /// Used both as the default interval and as the fallback when a period of 0 reaches
        /// EnableTimer.
        /// </summary>
        private const uint DEFAULT_PERIOD = 60000; // = 1 min

        private bool _autoCollect;
        private IDictionary<TKey, TReference> _cache;
        private Timer _collectionTimer;

        /// <summary>
        /// Called under the lock for each entry during a sweep; an entry is removed only when this
        /// returns false and the reference is also not alive, so returning true keeps even a dead
        /// entry.
        /// </summary>
        protected abstract bool OnTestReference(TReference reference);
        protected abstract TReference CreateCachedReference(TValue target);
        /// <summary>
        /// Called under the cache lock each time TryGetValue finds a live entry, before the value
        /// is handed out.
        /// </summary>
        protected abstract void OnGetReference(TReference refernce);

        private uint _period = DEFAULT_PERIOD;

        #region Constructors

        protected WeakReferenceCacheBase(string id) : base(id)
        {
            Initialize(true, DEFAULT_PERIOD);
        }

        protected WeakReferenceCacheBase(bool autoCollect, string id) : base(id)
        {
            Initialize(autoCollect, DEFAULT_PERIOD);
        }
        
        protected WeakReferenceCacheBase(uint period, string id) : base(id)
        {
            Initialize(true, period);
        }
        
        #endregion Constructors

        #region Properties

        protected bool AutoCollect
        {
            get { return _autoCollect; }
            // The change applies only when the value differs and the cache has not been disposed,
            // so setting true after Dispose is ignored; since the field starts false, passing
            // false to Initialize starts no timer.
            set
            {
                lock (this)
                {
                    if (_autoCollect != value && _cache != null)
                    {
                        _autoCollect = value;
                        EnableTimer(_autoCollect);
                    }
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, so an existing key must be
        /// removed first; the reference is created and stored under the same lock that guards
        /// lookups.
        /// </summary>
        protected TReference Add(TKey key, TValue value)
        {
            if (key.Equals(value))
                throw new Exception("The value must not be used as key");

            TReference reference;
            lock (this)
            {
                reference = CreateCachedReference(value);
                _cache.Add(key, reference);
                return reference; // returns the reference, that the inherited class may use it for anything
            }
        }

        protected bool TryGetValue(TKey key, out TValue value)
        {
            bool wasFound = false;
            value = default(TValue);

            TReference weakReference;
            lock (this)
            {
                if (_cache.TryGetValue(key, out weakReference))
                {
                    // The target is read before IsAlive is tested, and it is handed out only when
                    // IsAlive reports true; otherwise value stays null and the method returns
                    // false.
                    TValue target = weakReference.Target;

                    if (weakReference.IsAlive)
                    {
                        wasFound = true;
                        OnGetReference(weakReference);
                        value = target;
                    }
                    else
                    {
                        // A dead entry is dropped on lookup so it does not have to wait for the
                        // next sweep.
                        _cache.Remove(key);
                    }
                }

                return wasFound;
            }
        }

        protected void Remove(TKey key)
        {
            lock (this)
            {
                _cache.Remove(key);
            }
        }
        
        protected void Clear()
        {
            lock (this)
            {
                if (_cache != null)
                    _cache.Clear();
            }
        }

        protected bool Contains(TKey key)
        {
            lock (this)
            {
                return _cache.ContainsKey(key);
            }
        }

        /// <summary>
        /// Returns at once; the sweep runs later on a thread-pool thread, so dead entries may still
        /// be present when the caller continues.
        /// </summary>
        protected void Collect()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(Collect));
        }

        private void Initialize(bool autoCollect, uint period)
        {
            _period = period;
            _cache = new Dictionary<TKey, TReference>();
            AutoCollect = autoCollect;
        }

        private void EnableTimer(bool enable)
        {
            if (enable)
            {
                // Due time 0 runs the first sweep immediately; a period of 0 is replaced, so a
                // cache built with period 0 sweeps every 60000 ms.
                _collectionTimer = new Timer(new TimerCallback(Collect), null, 0u, (_period > 0) ? _period : DEFAULT_PERIOD);
            }
            else
            {
                if (_collectionTimer != null)
                {
                    _collectionTimer.Dispose();
                    _collectionTimer = null;
                }
            }
        }

        private void Collect(object stateInfo)
        {
            Dictionary<TKey, TReference> cache;
            lock (this)
            {
                if (_cache != null)
                {
                    // copying cache to decouple it from the state of the cache, so we can not lock the outer cache until 
                    // test-period has been finished. Else, lot of performance will be lost for each reference tested...
                    cache = new Dictionary<TKey, TReference>(_cache);
                }
                else
                {
                    return;
                }
            }

            // The lock is taken again for each entry so other callers can use the cache between
            // tests; if Dispose ran in between, _cache is null and the sweep stops.
            foreach (KeyValuePair<TKey, TReference> pairs in cache)
            {
                lock (this)
                {
                    if (_cache == null)
                        return;

                    // testing it...
                    TReference reference = pairs.Value;
                    if (!OnTestReference(reference) && !reference.IsAlive)
                    {
                        // removing it due the GC should have been already freed it... :(
                        _cache.Remove(pairs.Key);
                    }
                }
            }
        }
        
        #endregion Methods

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            lock (this)
            {
                if (_cache != null)
                {
                    // AutoCollect is set while _cache is still non-null, because the setter
                    // ignores a disposed cache; the setter and Clear take the same lock again,
                    // which Monitor allows on the same thread.
                    AutoCollect = false;
                    Clear();
                    _cache = null;
                }
            }
        }
        
        #endregion IDisposable Members
    }
}

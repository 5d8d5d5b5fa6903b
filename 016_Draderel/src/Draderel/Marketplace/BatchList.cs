using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;

namespace Draderel.Marketplace
{
    /// <summary>
    /// Collects items with their callbacks and hands them to the batch action in lists of at most the batch size:
    /// a full list is sent at once, the rest on Flush.
    /// </summary>
    public class BatchList<TItem, TSuccess, TError>
    {
        private readonly object _lock = new object();
        private readonly int _size;
        private readonly Action<List<ResultTask<TItem, TSuccess, TError>>> _action;
        private List<ResultTask<TItem, TSuccess, TError>> _items = new List<ResultTask<TItem, TSuccess, TError>>();

        public BatchList(int size, Action<List<ResultTask<TItem, TSuccess, TError>>> action)
        {
            _size = Math.Max(1, size);
            _action = action;
        }

        public int Count
        {
            get { lock (_lock) return _items.Count; }
        }

        public void Add(TItem item, Action<TSuccess> onSuccess, Action<TError> onError)
        {
            Add(new ResultTask<TItem, TSuccess, TError>(item, onSuccess, onError));
        }

        protected void Add(ResultTask<TItem, TSuccess, TError> task)
        {
            List<ResultTask<TItem, TSuccess, TError>> full = null;
            lock (_lock)
            {
                _items.Add(task);
                if (_items.Count >= _size)
                {
                    full = _items;
                    _items = new List<ResultTask<TItem, TSuccess, TError>>();
                }
            }

            if (full != null)
                _action(full);
        }

        /// <summary>Sends what is collected, in lists of at most the batch size.</summary>
        public void Flush()
        {
            List<ResultTask<TItem, TSuccess, TError>> pending;
            lock (_lock)
            {
                pending = _items;
                _items = new List<ResultTask<TItem, TSuccess, TError>>();
            }

            for (var i = 0; i < pending.Count; i += _size)
                _action(pending.Skip(i).Take(_size).ToList());
        }
    }

    /// <summary>A batch of items whose callbacks take an upload id and a list of item errors.</summary>
    public class BatchList<T> : BatchList<T, string, List<ItemError>>
    {
        public BatchList(int size, Action<List<ResultTask<T>>> action)
            : base(size, tasks => action(tasks.Cast<ResultTask<T>>().ToList()))
        {
        }

        public new void Add(T item, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            Add(new ResultTask<T>(item, onSuccess, onError));
        }
    }

    /// <summary>
    /// Collects items per key (for example the images of one article) and hands each key's items to the batch action
    /// in lists of at most the batch size.
    /// </summary>
    public class BatchDictionaryList<TKey, TItem>
    {
        private readonly object _lock = new object();
        private readonly int _size;
        private readonly Action<TKey, List<ResultTask<TItem>>> _action;
        private readonly List<KeyValuePair<TKey, List<ResultTask<TItem>>>> _items = new List<KeyValuePair<TKey, List<ResultTask<TItem>>>>();

        public BatchDictionaryList(int size, Action<TKey, List<ResultTask<TItem>>> action)
        {
            _size = Math.Max(1, size);
            _action = action;
        }

        public void Add(TKey key, TItem item, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            List<ResultTask<TItem>> full = null;
            lock (_lock)
            {
                var index = _items.FindIndex(pair => Equals(pair.Key, key));
                if (index < 0)
                {
                    _items.Add(new KeyValuePair<TKey, List<ResultTask<TItem>>>(key, new List<ResultTask<TItem>>()));
                    index = _items.Count - 1;
                }

                var list = _items[index].Value;
                list.Add(new ResultTask<TItem>(item, onSuccess, onError));
                if (list.Count >= _size)
                {
                    full = list;
                    _items.RemoveAt(index);
                }
            }

            if (full != null)
                _action(key, full);
        }

        /// <summary>Sends what is collected, key by key in the order the keys came.</summary>
        public void Flush()
        {
            List<KeyValuePair<TKey, List<ResultTask<TItem>>>> pending;
            lock (_lock)
            {
                pending = _items.ToList();
                _items.Clear();
            }

            foreach (var pair in pending)
                for (var i = 0; i < pair.Value.Count; i += _size)
                    _action(pair.Key, pair.Value.Skip(i).Take(_size).ToList());
        }
    }
}

/*
 * Pairs an item with a success callback and an error callback, which callers invoke themselves.
 * The single-parameter form fixes the success value to a string and the error value to a list of
 * ItemError.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Exceptions;

namespace Draderel.Common.Interface
{
    public class ResultTask<T>: ResultTask<T, string, List<ItemError>>
    {
        public ResultTask(T item, Action<string> onSuccess, Action<List<ItemError>> onError) : base(item, onSuccess, onError)
        {
        }
    }
    public class ResultTask<TItem, TSuccess, TError>
    {
        public TItem Item { get; }
        public Action<TSuccess> OnSuccess { get; }
        public Action<TError> OnError { get; }

        public ResultTask(TItem item, Action<TSuccess> onSuccess, Action<TError> onError)
        {
            Item = item;
            OnSuccess = onSuccess;
            OnError = onError;
        }
    }
}

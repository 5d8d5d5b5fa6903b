/*
 * Declares three contracts: a disposable object with create and destroy hooks, string rendering of
 * a property chosen by enum value, and a mutable feature set with queries.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Enums;

namespace Draderel.Common
{
    public interface ILifecycle : IDisposable
    {
        void OnCreate();
        void OnDestroy();
    }

    public interface IPropertyObject
    {
        string ToString(Enum property);
    }

    public interface ISupportFeatures
    {
        HashSet<Features> SupportedFeatures { get; }

        void AddFeature(Features feature);
        bool Supports(Features feature);
        bool SupportsSome(params Features[] features);
    }
}

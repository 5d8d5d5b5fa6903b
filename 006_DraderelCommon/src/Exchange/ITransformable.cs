/*
 * Covariant Convert contract: an ITransformable<Derived> also serves as an ITransformable<Base>.
 */
using System;

namespace Draderel.Common.Exchange
{
    public interface ITransformable<out T>
    {
        T Convert();
    }
}

/*
 * Declares an upload task that is also an ILifecycle and IDisposable; Write, Finish and
 * HandleExeption form its steps.
 */
using System;

namespace Draderel.Common.Upload
{
    public interface IUploadTask : ILifecycle, IDisposable
    {
        bool Finished { get; }
        bool Write(int bytes);
        IUploadTask Finish();
        IUploadTask HandleExeption(Exception e);
    }
}

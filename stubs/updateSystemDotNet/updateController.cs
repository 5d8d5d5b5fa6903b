// Stand-in for the updateSystem.NET client library (008's update-server client), which no registry serves,
// and whose update server is not here. It holds the members 008's Updater sets and reads. It reaches no
// server: a search for updates ends with an error saying that no update server can be reached, so the
// Updater takes its "no update found" path.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading;
using updateSystemDotNet.Core.Types;

namespace updateSystemDotNet
{
    public enum releaseTypes
    {
        final,
        beta,
        alpha,
        devel
    }

    /// <summary> Which kinds of release a search looks for. </summary>
    public class releaseFilter
    {
        public bool checkForFinal { get; set; }
        public bool checkForBeta { get; set; }
        public bool checkForAlpha { get; set; }
    }

    /// <summary> The answer of a search: it found an update or not. </summary>
    public class checkForUpdatesCompletedEventArgs : AsyncCompletedEventArgs
    {
        public checkForUpdatesCompletedEventArgs(bool result, Exception error) : base(error, false, null)
        {
            Result = result;
        }

        public bool Result { get; }
    }

    /// <summary> The updates a search found. </summary>
    public class updateFoundEventArgs : EventArgs
    {
        public updateFoundEventArgs(updateResult result)
        {
            Result = result;
        }

        public updateResult Result { get; }
    }

    /// <summary> Searches the update server for newer releases, downloads and applies them. </summary>
    public class updateController
    {
        public string updateUrl { get; set; }
        public string projectId { get; set; }
        public string publicKey { get; set; }
        public releaseFilter releaseFilter { get; } = new releaseFilter();
        public bool autoCloseHostApplication { get; set; }
        public bool autoCloseUpdateInstaller { get; set; }
        public bool showDialogsInTaskbar { get; set; }
        public bool enableLogging { get; set; }
        public bool disableCancel { get; set; }
        public string applicationLocation { get; set; }

        /// <summary> The installed release. </summary>
        public releaseInfo releaseInfo { get; } = new releaseInfo();

        /// <summary> What the last search found. </summary>
        public updateResult currentUpdateResult { get; private set; } = new updateResult();

        public event EventHandler<checkForUpdatesCompletedEventArgs> checkForUpdatesCompleted;
        public event EventHandler<updateFoundEventArgs> updateFound;
        public event ProgressChangedEventHandler downloadUpdatesProgressChanged;
        public event AsyncCompletedEventHandler downloadUpdatesCompleted;

        /// <summary> Searches on another thread; no update server can be reached from here. </summary>
        public void checkForUpdatesAsync()
        {
            new Thread(() =>
            {
                currentUpdateResult = new updateResult();
                var error = new WebException($"The update server {updateUrl} can not be reached from here.", WebExceptionStatus.NameResolutionFailure);
                checkForUpdatesCompleted?.Invoke(this, new checkForUpdatesCompletedEventArgs(false, error));
            }) { IsBackground = true, Name = nameof(checkForUpdatesAsync) }.Start();
        }

        /// <summary> Downloads the packages of the last search; without a server there is nothing to download. </summary>
        public void downloadUpdates()
        {
            if (currentUpdateResult.newUpdatePackages.Count == 0)
                throw new InvalidOperationException("No update was found to download.");
            downloadUpdatesProgressChanged?.Invoke(this, new ProgressChangedEventArgs(100, null));
            downloadUpdatesCompleted?.Invoke(this, new AsyncCompletedEventArgs(null, false, null));
        }

        /// <summary> Applies the downloaded packages; without a download there is nothing to apply. </summary>
        public void applyUpdate()
        {
            if (currentUpdateResult.newUpdatePackages.Count == 0)
                throw new InvalidOperationException("No update was downloaded to apply.");
        }
    }
}

namespace updateSystemDotNet.appExceptions
{
    /// <summary> A downloaded package whose signature does not match the public key. </summary>
    public class invalidSignatureException : Exception
    {
        public invalidSignatureException(string message) : base(message)
        {
        }
    }
}

namespace updateSystemDotNet.Core.Types
{
    /// <summary> A release: its version, kind and step (the number of a beta or alpha). </summary>
    public class releaseInfo
    {
        public string Version { get; set; }
        public releaseTypes Type { get; set; }
        public int Step { get; set; }
    }

    /// <summary> One downloadable update. </summary>
    public class updatePackage
    {
        public releaseInfo releaseInfo { get; set; } = new releaseInfo();
        public string ReleaseDate { get; set; }
        public long packageSize { get; set; }
        public bool isServicePack { get; set; }
        public string Description { get; set; }

        /// <summary> The fields the publisher adds to a package (e.g. MinWawiVersion). </summary>
        public Dictionary<string, string> customFields { get; set; } = new Dictionary<string, string>();
    }

    /// <summary> The changes of an update. </summary>
    public class changelogDocument
    {
        public string germanChanges { get; set; }
    }

    /// <summary> The updates a search found, with their change logs. </summary>
    public class updateResult
    {
        public List<updatePackage> newUpdatePackages { get; } = new List<updatePackage>();
        public Dictionary<updatePackage, changelogDocument> Changelogs { get; } = new Dictionary<updatePackage, changelogDocument>();
    }
}

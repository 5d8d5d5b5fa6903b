using System;
using System.Collections.Generic;
using Mindscape.Raygun4Net;
using Mindscape.Raygun4Net.Messages;

namespace Draderel.Common
{
    /// <summary>
    /// The crash-report client all programs share, with the user the reports are sent for.
    /// </summary>
    public static partial class Raygun
    {
        private const string ApiKey = "RAYGUN_API_KEY";

        private static readonly object Locker = new object();

        /// <summary>
        /// Messages that are never reported (known, harmless failures).
        /// </summary>
        public static readonly List<string> ExcludingMessages = new List<string>
        {
            "Thread was being aborted",
            "A task was canceled"
        };

        public static RaygunClient Client { get; } = new RaygunClient(ApiKey);

        public static string EMail
        {
            get => Client.UserInfo?.Email;
            set => User.Email = value;
        }

        public static string Identifier
        {
            get => Client.UserInfo?.Identifier;
            set => User.Identifier = value;
        }

        public static string FullName
        {
            get => Client.UserInfo?.FullName;
            set => User.FullName = value;
        }

        private static RaygunIdentifierMessage User
        {
            get
            {
                lock (Locker)
                {
                    return Client.UserInfo ?? (Client.UserInfo = new RaygunIdentifierMessage(string.Empty) { IsAnonymous = false });
                }
            }
        }

        /// <summary>
        /// Reports the exception; with filter, exceptions whose message is excluded are not sent.
        /// A failing report is ignored.
        /// </summary>
        public static void Send(Exception exception, bool filter = true)
        {
            if (exception == null)
            {
                return;
            }
            if (filter && exception.Message.ContainsAny(ExcludingMessages, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            try
            {
                Client.Send(exception);
            }
            catch (Exception)
            {
            }
        }
    }
}

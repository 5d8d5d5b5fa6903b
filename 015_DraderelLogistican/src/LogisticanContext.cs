using System;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Logistican
{
    /// <summary>
    /// The running shipping tool: the checks for new shipments run in the background (TinyCore)
    /// and the tool's window is the label overview; closing it ends the tool.
    /// </summary>
    public class LogisticanContext : ApplicationContext
    {
        private readonly TinyCore core = new TinyCore();

        public LogisticanContext()
        {
            ExceptionUtils.DoCatched(() => core.Start(), false, Log.LogLevel.Error);

            var overview = new FormOverview();
            if (!overview.allowed || overview.IsDisposed)
            {
                ExitThread();
                return;
            }
            MainForm = overview;
            overview.Show();
        }

        protected override void ExitThreadCore()
        {
            ExceptionUtils.DoCatched(() => core.Stop(), false, Log.LogLevel.Error);
            base.ExitThreadCore();
        }
    }
}

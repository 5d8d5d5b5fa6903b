/*
 * Starts a form's message loop on its own STA thread so it runs apart from the caller's thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Draderel.Utils
{
    public static class FormExtension
    {
        public static void RunInNewThread(this Form form, bool isBackground)
        {
            if (form == null)
                throw new ArgumentNullException("form");
            // A form whose handle already exists is taken as running and rejected.
            if (form.IsHandleCreated)
                throw new InvalidOperationException("Form is already running.");

            Thread t = new Thread(ApplicationRunProc);
            // Windows Forms needs a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = isBackground;
            t.Start(form);
        }

        private static void ApplicationRunProc(object state)
        {
            Application.Run(state as Form);
        }
    }
}

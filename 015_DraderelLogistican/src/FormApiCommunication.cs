/*
 * Holds the single open progress form that ShowForm sets and CloseForm clears.
 */
using System.Windows.Forms;

namespace Draderel.Logistican
{
    public partial class FormApiCommunication : Form
    {
        private static FormApiCommunication form;
    }
}

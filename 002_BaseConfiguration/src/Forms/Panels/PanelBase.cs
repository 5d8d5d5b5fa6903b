/*
 * Lets designer-style tooling treat the abstract PanelBase as a plain UserControl by swapping the
 * type during reflection and instantiation. Each concrete panel links back to the main form and
 * resets its own checkbox whenever it is shown.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace BaseConfiguration.Forms.Panels
{
    public class AbstractControlDescriptionProvider<TPanelControl, TBase> : TypeDescriptionProvider
    {
        /// <summary>
        /// Wraps the provider already registered for TPanelControl, so any type other than
        /// TPanelControl resolves exactly as before.
        /// </summary>
        public AbstractControlDescriptionProvider()
            : base(TypeDescriptor.GetProvider(typeof(TPanelControl)))
        {
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            if (objectType == typeof(TPanelControl))
            {
                return typeof(TBase);
            }
            return base.GetReflectionType(objectType, instance);

        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {

            // An abstract type cannot be instantiated, so requests for TPanelControl create a
            // TBase instead.
            if (objectType == typeof(TPanelControl))
            {
                objectType = typeof(TBase);
            }

            return base.CreateInstance(provider, objectType, argTypes, args);

        }
    }


    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<PanelBase, UserControl>))]
    public abstract class PanelBase : UserControl
    {
        /// <summary>
        /// Must be assigned before the panel becomes visible, because Panel_VisibleChanged calls
        /// into it.
        /// </summary>
        public MainForm mainForm;

        /// <summary>
        /// Static, so every panel subclass shares this single value.
        /// </summary>
        public static string PanelName;
        public abstract int _checkBoxListIndex { get; }


        public abstract void BtnNext_Click(object sender, EventArgs e);


        /// <summary>
        /// Durch diese Methode wird bei jedem neuen Aufruf des aktuellen Panels die Checkboxen der Panels zurückgesetzt.
        /// </summary>
        public virtual void Panel_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Unchecked);
            }
        }
    }

}

// Stand-in for DevExpress.XtraBars.Docking2010 (DevExpress WinForms document manager) and its WindowsUI view:
// DocumentManager, BaseView, WindowsUIView, Document, PageGroup, Flyout, ISupportNavigation, INavigationArgs,
// the navigation, navigation-bar and document-action events. The view fills its container with a caption,
// a row of page headers and the active document's control; activating a document tells the pages
// (OnNavigatedFrom / NavigatedTo / OnNavigatedTo) as the WindowsUI view does, and shows the document actions
// as buttons unless NavigationBarsShowing is cancelled.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;

namespace DevExpress.XtraBars.Docking2010
{
    public class DocumentManager : Component, ISupportInitialize
    {
        private Control containerControl;
        private BaseView view;

        public DocumentManager() { }

        public DocumentManager(IContainer container) { container?.Add(this); }

        public List<BaseView> ViewCollection { get; } = new ViewList();

        public Control ContainerControl
        {
            get { return containerControl; }
            set { containerControl = value; Attach(); }
        }

        public BaseView View
        {
            get { return view; }
            set { view = value; if (view != null) view.Manager = this; Attach(); }
        }

        private void Attach()
        {
            if (containerControl != null && view != null) view.AttachTo(containerControl);
        }

        public void BeginInit() { }

        public void EndInit() { Attach(); }

        private class ViewList : List<BaseView>
        {
        }
    }

    public static class ViewCollectionExtensions
    {
        public static void AddRange(this List<BaseView> list, BaseView[] views) { list.AddRange((IEnumerable<BaseView>)views); }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class BaseDocument
    {
        public Control Control { get; internal set; }

        public string Caption { get; set; }

        public object Tag { get; set; }

        public override string ToString() { return Caption; }
    }

    public abstract class BaseView : Component, ISupportInitialize
    {
        protected BaseView() { }

        protected BaseView(IContainer container) { container?.Add(this); }

        public DocumentManager Manager { get; internal set; }

        public List<BaseDocument> Documents { get; } = new List<BaseDocument>();

        public string Caption { get; set; }

        public abstract BaseDocument AddDocument(Control control);

        internal abstract void AttachTo(Control container);

        public void BeginInit() { }

        public void EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.WindowsUI
{
    public class Document : BaseDocument
    {
    }

    public interface IContentContainer
    {
        string Name { get; set; }

        string Caption { get; set; }
    }

    public interface INavigationArgs
    {
        object Parameter { get; set; }

        BaseDocument Document { get; }

        object Source { get; }

        object Target { get; }
    }

    public interface ISupportNavigation
    {
        void OnNavigatedTo(INavigationArgs args);

        void OnNavigatedFrom(INavigationArgs args);
    }

    public class NavigationEventArgs : EventArgs, INavigationArgs
    {
        public NavigationEventArgs(BaseDocument document, object source, object target, object parameter)
        {
            Document = document;
            Source = source;
            Target = target;
            Parameter = parameter;
        }

        public object Parameter { get; set; }

        public BaseDocument Document { get; private set; }

        public object Source { get; private set; }

        public object Target { get; private set; }
    }

    public delegate void NavigationEventHandler(object sender, NavigationEventArgs e);

    public class NavigationBarsCancelEventArgs : CancelEventArgs
    {
    }

    public delegate void NavigationBarsCancelEventHandler(object sender, NavigationBarsCancelEventArgs e);

    public interface IDocumentAction
    {
        string Caption { get; }

        Image Image { get; }

        bool CanExecute(Document document);

        void Execute(Document document);
    }

    public class DocumentAction : IDocumentAction
    {
        private readonly Func<Document, bool> canExecute;
        private readonly Action<Document> execute;

        public DocumentAction(Action<Document> execute) : this(d => true, execute) { }

        public DocumentAction(Func<Document, bool> canExecute, Action<Document> execute)
        {
            this.canExecute = canExecute;
            this.execute = execute;
        }

        public string Caption { get; set; }

        public string Description { get; set; }

        public Image Image { get; set; }

        public bool CanExecute(Document document) { return canExecute == null || canExecute(document); }

        public void Execute(Document document) { execute?.Invoke(document); }
    }

    public class QueryDocumentActionsEventArgs : EventArgs
    {
        public QueryDocumentActionsEventArgs(Document document) { Document = document; }

        public Document Document { get; private set; }

        public IList<IDocumentAction> DocumentActions { get; } = new List<IDocumentAction>();
    }

    public delegate void QueryDocumentActionsEventHandler(object sender, QueryDocumentActionsEventArgs e);

    public class PageGroupProperties
    {
        public DefaultBoolean ShowPageHeaders { get; set; } = DefaultBoolean.Default;
    }

    public class DocumentCollection : List<Document>
    {
        private readonly Action changed;

        internal DocumentCollection(Action changed) { this.changed = changed; }

        public new void Add(Document document) { base.Add(document); changed(); }

        public void AddRange(Document[] documents) { base.AddRange(documents); changed(); }
    }

    /// <summary>A group of pages shown one at a time, with a row of page headers.</summary>
    public class PageGroup : Component, IContentContainer, ISupportInitialize
    {
        public PageGroup() { Items = new DocumentCollection(() => ItemsChanged?.Invoke(this, EventArgs.Empty)); }

        public PageGroup(IContainer container) : this() { container?.Add(this); }

        public string Name { get; set; }

        public string Caption { get; set; }

        public int ButtonInterval { get; set; }

        public PageGroupProperties Properties { get; } = new PageGroupProperties();

        public DocumentCollection Items { get; private set; }

        public Document SelectedDocument { get; internal set; }

        internal event EventHandler ItemsChanged;

        internal WindowsUIView View { get; set; }

        public void SetSelected(Document document) { View?.Controller.Activate(document); }

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class FlyoutAction
    {
        public string Caption { get; set; }

        public string Description { get; set; }
    }

    /// <summary>A question shown over the view; answered as a message box with FlyoutButtons.</summary>
    public class Flyout : Component, IContentContainer, ISupportInitialize
    {
        public Flyout() { }

        public Flyout(IContainer container) { container?.Add(this); }

        public string Name { get; set; }

        public string Caption { get; set; }

        public MessageBoxButtons FlyoutButtons { get; set; } = MessageBoxButtons.OK;

        public FlyoutAction Action { get; set; } = new FlyoutAction();

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class WindowsUIViewController
    {
        private readonly WindowsUIView view;

        internal WindowsUIViewController(WindowsUIView view) { this.view = view; }

        public bool Activate(BaseDocument document) { return view.ActivateDocument(document as Document); }
    }

    public class WindowsUIView : BaseView
    {
        private Panel host;
        private Label captionLabel;
        private FlowLayoutPanel headers;
        private Panel content;
        private FlowLayoutPanel actionBar;
        private Document active;

        public WindowsUIView() { Controller = new WindowsUIViewController(this); }

        public WindowsUIView(IContainer container) : base(container) { Controller = new WindowsUIViewController(this); }

        public event NavigationBarsCancelEventHandler NavigationBarsShowing;

        public event QueryDocumentActionsEventHandler QueryDocumentActions;

        public event NavigationEventHandler NavigatedTo;

        public WindowsUIViewController Controller { get; private set; }

        public List<IContentContainer> ContentContainers { get; } = new List<IContentContainer>();

        /// <summary>
        /// This stub only stores these three flags and never reads them, so setting them changes
        /// nothing here. In DevExpress each of them changes how the view behaves.
        /// </summary>
        public DefaultBoolean AddTileWhenCreatingDocument { get; set; }

        public DefaultBoolean AllowCaptionDragMove { get; set; }

        public DefaultBoolean UseSplashScreen { get; set; }

        public Document ActiveDocument => active;

        public IContentContainer ActiveContentContainer { get; private set; }

        public Document Flyout { get; set; }

        public override BaseDocument AddDocument(Control control)
        {
            var document = new Document { Control = control, Caption = control.Text };
            Documents.Add(document);
            return document;
        }

        /// <summary>Shows a flyout's question and gives the button the user chose.</summary>
        public DialogResult ShowFlyoutDialog(Flyout flyout)
        {
            // This stub shows a flyout's question as a standard message box owned by the form,
            // with the flyout's buttons. DevExpress instead draws the flyout as an overlay inside
            // the view.
            return MessageBox.Show(host?.FindForm(), flyout.Action.Description ?? string.Empty, flyout.Action.Caption ?? Caption ?? string.Empty, flyout.FlyoutButtons);
        }

        public void ActivateContainer(IContentContainer container)
        {
            ActiveContentContainer = container;
            var group = container as PageGroup;
            if (group != null && group.Items.Count > 0) ActivateDocument(group.SelectedDocument ?? group.Items[0]);
        }

        internal override void AttachTo(Control container)
        {
            if (host != null) return;
            host = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            content = new Panel { Dock = DockStyle.Fill };
            headers = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 28, Padding = new Padding(20, 4, 0, 0) };
            captionLabel = new Label { Dock = DockStyle.Top, Height = 40, Font = new Font(FontFamily.GenericSansSerif, 16F), Padding = new Padding(20, 8, 0, 0) };
            actionBar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 44, FlowDirection = FlowDirection.RightToLeft, Visible = false };
            host.Controls.Add(content);
            host.Controls.Add(actionBar);
            host.Controls.Add(headers);
            host.Controls.Add(captionLabel);
            container.Controls.Add(host);
            var form = container as Form;
            if (form != null) form.Load += (s, e) => ShowFirst();
            else container.HandleCreated += (s, e) => ShowFirst();
        }

        private void ShowFirst()
        {
            captionLabel.Text = Caption;
            foreach (var container in ContentContainers)
            {
                var group = container as PageGroup;
                if (group != null)
                {
                    group.View = this;
                    group.ItemsChanged += (s, e) => RefreshHeaders();
                }
            }
            if (active == null)
            {
                foreach (var container in ContentContainers)
                {
                    var group = container as PageGroup;
                    if (group != null && group.Items.Count > 0)
                    {
                        ActivateContainer(group);
                        return;
                    }
                }
                if (Documents.Count > 0) ActivateDocument((Document)Documents[0]);
            }
        }

        internal bool ActivateDocument(Document document)
        {
            if (document == null || host == null) return false;
            if (document == active) return true;
            var previous = active;
            var args = new NavigationEventArgs(document, previous, document, null);
            (previous?.Control as ISupportNavigation)?.OnNavigatedFrom(args);

            content.SuspendLayout();
            if (previous?.Control != null) content.Controls.Remove(previous.Control);
            document.Control.Dock = DockStyle.Fill;
            content.Controls.Add(document.Control);
            content.ResumeLayout();
            active = document;
            foreach (var container in ContentContainers)
            {
                var group = container as PageGroup;
                if (group != null && group.Items.Contains(document))
                {
                    group.SelectedDocument = document;
                    ActiveContentContainer = group;
                }
            }

            NavigatedTo?.Invoke(this, args);
            (document.Control as ISupportNavigation)?.OnNavigatedTo(args);
            RefreshHeaders();
            RefreshActions();
            return true;
        }

        /// <summary>One header a page of the active group, the active one in bold.</summary>
        private void RefreshHeaders()
        {
            if (headers == null) return;
            headers.Controls.Clear();
            var group = ActiveContentContainer as PageGroup;
            headers.Visible = group != null && group.Properties.ShowPageHeaders != DefaultBoolean.False;
            if (!headers.Visible) return;
            foreach (var document in group.Items)
            {
                headers.Controls.Add(new Label
                {
                    Text = document.Caption,
                    AutoSize = true,
                    Margin = new Padding(0, 0, Math.Max(6, group.ButtonInterval), 0),
                    Font = new Font(headers.Font, document == active ? FontStyle.Bold : FontStyle.Regular),
                    ForeColor = document == active ? Color.Black : Color.Gray
                });
            }
        }

        /// <summary>Asks for the navigation bar, then for the active document's actions, one button each.</summary>
        private void RefreshActions()
        {
            actionBar.Controls.Clear();
            var showing = new NavigationBarsCancelEventArgs();
            NavigationBarsShowing?.Invoke(this, showing);
            if (showing.Cancel)
            {
                actionBar.Visible = false;
                return;
            }
            var query = new QueryDocumentActionsEventArgs(active);
            QueryDocumentActions?.Invoke(this, query);
            foreach (var action in query.DocumentActions)
            {
                var button = new Button
                {
                    Text = action.Caption,
                    Image = action.Image,
                    TextImageRelation = TextImageRelation.ImageBeforeText,
                    AutoSize = true,
                    Enabled = action.CanExecute(active)
                };
                var documentAction = action;
                button.Click += (s, e) =>
                {
                    documentAction.Execute(active);
                    foreach (Control control in actionBar.Controls)
                    {
                        var a = control.Tag as IDocumentAction;
                        if (a != null) control.Enabled = a.CanExecute(active);
                    }
                };
                button.Tag = action;
                actionBar.Controls.Add(button);
            }
            actionBar.Visible = query.DocumentActions.Count > 0;
        }
    }
}

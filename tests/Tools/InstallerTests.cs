using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Draderel.Installer.Views;
using Xunit;

namespace Backend.Tests.Tools
{
    public class InstallerTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void Database_page_refuses_a_password_that_holds_the_user_name()
        {
            using (var form = new Form())
            {
                var page = new ucDatabaseInitPage();
                form.Controls.Add(page);
                // The form is shown because a WinForms control reports Visible as false while its
                // parent is not visible.
                form.Show();

                Field<TextEdit>(page, "txtUser").Text = "shopuser";
                var pass = Field<TextEdit>(page, "txtPass");
                var isPass = Field<PictureEdit>(page, "picIsPass");
                var missPass = Field<PictureEdit>(page, "picMissPass");

                // This password holds the user name in a different case, so the refusal must
                // ignore case.
                pass.Text = "Shopuser2024!";
                Assert.False(isPass.Visible);
                Assert.True(missPass.Visible);

                // A password without the user name passes and enables the start button.
                pass.Text = "Lager!Tor2024";
                Assert.True(isPass.Visible);
                Assert.False(missPass.Visible);
                Assert.True(Field<SimpleButton>(page, "startButton").Enabled);
            }
        }
    }
}

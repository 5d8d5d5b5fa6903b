using System.Reflection;
using System.Windows.Forms;
using BaseConfiguration.Forms.Panels;
using Xunit;

namespace Backend.Tests.Tools
{
    public class BaseConfigurationTests
    {
        /// <summary>
        /// Reads a private field by name. A renamed field makes GetField return null, and GetValue
        /// then throws a NullReferenceException.
        /// </summary>
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

        [Fact]
        public void Database_page_retries_only_with_host_user_and_password()
        {
            using (var panel = new PanelDatabase())
            {
                var host = Field<TextBox>(panel, "txbHost");
                var user = Field<TextBox>(panel, "txbUser");
                var pass = Field<TextBox>(panel, "txbPass");
                var retry = Field<Button>(panel, "btnDbNext");

                host.Text = "127.0.0.1,1433";
                user.Text = "sa";
                // Host and user alone keep the button disabled. All three fields must be filled,
                // and emptying any one disables it again.
                Assert.False(retry.Enabled);

                pass.Text = "Secret1!";
                Assert.True(retry.Enabled);

                host.Text = string.Empty;
                Assert.False(retry.Enabled);
            }
        }
    }
}

using AisModuleCore;
using System.Windows.Forms;
using Xunit;

namespace AisIssoClientBase.Tests
{
    public class LoginWindowTests
    {
        [Fact]
        public void LoginWindowShowsAppNameAndDescriptionFromConfig()
        {
            using (var form = new FormAisLogin(false))
            {
                form.Show();
                Application.DoEvents();
                Assert.Equal("АИС ИССО-Н", form.Text);
                Assert.Equal(aisAppCoordinator.Instance.AppName, form.Controls.Find("label3", true)[0].Text);
                Assert.StartsWith("Автоматизированная система", form.Controls.Find("label4", true)[0].Text);
            }
        }
    }
}

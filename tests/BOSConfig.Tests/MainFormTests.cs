using System.Windows.Forms;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The program's start switches.</summary>
    public class MainFormTests
    {
        [Fact]
        public void ABareProfileSwitchStartsWithTheProfileList()
        {
            using (var form = new MainForm("-profile"))
            {
                form.Show();
                Assert.Same(form.ConnectionPanel, form.Controls.Cast<Control>().Single());
            }
        }
    }
}

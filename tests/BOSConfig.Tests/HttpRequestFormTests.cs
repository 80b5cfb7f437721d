using System.Windows.Forms;
using BOSCommon.References;
using BOSConfig.Editors.Tasks.Config.TaskCommandEditors;
using RenriLia.Tasks.TaskCommands;
using Xunit;

namespace BOSConfig.Tests
{
    /// <summary>The editor of a task's HTTP request command.</summary>
    public class HttpRequestFormTests
    {
        [Fact]
        public void TheUrlPostDataAndReportedValuesAreShownAndKeptOrChangedOnOK()
        {
            var command = new HttpRequest { Url = "http://host/set?user=%u", PostData = "value=%0", Timeout = 2000 };
            command.ReportedProperties.Add(new ValueReference("Users\\Guest", "NewAlerts"));
            string shownUrl = null, shownPostData = null;
            object[] shownValues = null;
            using (var form = new HttpRequestForm())
            {
                form.Edit(command, null, null);
                form.Shown += (s, e) =>
                {
                    var url = (TextBox)form.Controls.Find("textBoxURL", true).Single();
                    shownUrl = url.Text;
                    shownPostData = form.Controls.Find("textBoxPostData", true).Single().Text;
                    shownValues = ((ListBox)form.Controls.Find("propertyReferenceListEditorReportedProperties", true).Single()).Items.Cast<object>().ToArray();
                    url.Text = "http://host/other";
                    form.button1.PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.Equal("http://host/set?user=%u", shownUrl);
            Assert.Equal("value=%0", shownPostData);
            Assert.Equal(new object[] { "Users\\Guest.NewAlerts" }, shownValues);
            Assert.Equal("http://host/other", command.Url);
            Assert.Equal("value=%0", command.PostData);
            Assert.Equal("Users\\Guest", command.ReportedProperties.Single().ObjectName);
            Assert.Equal("NewAlerts", command.ReportedProperties.Single().PropertyName);
            Assert.Equal(2000, command.Timeout);
        }
    }
}

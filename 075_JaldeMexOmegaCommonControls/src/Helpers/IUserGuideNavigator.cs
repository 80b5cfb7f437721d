/*
 * Opens the application's user guide at the chapter of a screen. The guide (UserGuide.html beside
 * the application) has one anchor per bookmark name.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace JaldeMex.Omega.Common.Controls.Helpers
{
    public enum UserGuideBookmark
    {
        Dali,
    }

    public interface IUserGuideNavigator
    {
        void OpenUserGuide(UserGuideBookmark bookmark);
    }

    public class UserGuideNavigator : IUserGuideNavigator
    {
        public const string GuideFileName = "UserGuide.html";

        /// <summary>
        /// The guide's address at the bookmark, for example file:///C:/jalneTix/UserGuide.html#Dali.
        /// </summary>
        public static string GetGuideUri(UserGuideBookmark bookmark) =>
            new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GuideFileName)).AbsoluteUri + "#" + bookmark;

        public void OpenUserGuide(UserGuideBookmark bookmark)
        {
            Process.Start(new ProcessStartInfo(GetGuideUri(bookmark)) { UseShellExecute = true });
        }
    }
}

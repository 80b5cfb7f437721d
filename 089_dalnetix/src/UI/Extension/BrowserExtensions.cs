using System.Reflection;
using System.Windows.Controls;

namespace dalnetix.UI.Extension {
    /// <summary>
    /// 添加了 <see cref="WebBrowser"/> 拓展方法。
    /// </summary>
    public static class BrowserExtensions {
        /// <summary>
        /// 设置 <see cref="WebBrowser"/> 的属性。
        /// </summary>
        /// <param name="browser">要设置属性的 <see cref="WebBrowser"/>。</param>
        /// <param name="property">要设置的属性名。</param>
        /// <param name="value">属性值。</param>
        public static void SetProperty(this WebBrowser browser, string property, object value) {
            if (browser == null || string.IsNullOrEmpty(property)) {
                return;
            }
            var info = browser.GetType().GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);
            if (info != null) {
                var target = info.GetValue(browser);
                if (target != null) {
                    target.GetType().InvokeMember(property, BindingFlags.SetProperty, null, target, new object[] { value });
                }
            }
        }
    }
}

using dalnetix.Core.Util;

namespace dalnetix.UI.Extension {
    /// <summary>
    /// 添加了 <see cref="CText"/> 、<see cref="CButton"/> 、<see cref="CIconVector"/> 类型的拓展方法。
    /// </summary>
    public static class CCanvasExtensions {
        #region Clear Content
        /// <summary>
        /// 清空 <see cref="CText"/> 的内容。
        /// </summary>
        /// <param name="text">要清空内容的 <see cref="CText"/>。</param>
        public static void ClearContent(this CText text) {
            if (text != null) {
                SetContent(text, string.Empty);
            }
        }

        /// <summary>
        /// 清空 <see cref="CButton"/> 的内容。
        /// </summary>
        /// <param name="button">要清空内容的 <see cref="CButton"/>。</param>
        public static void ClearContent(this CButton button) {
            if (button != null) {
                SetContent(button, string.Empty);
            }
        }

        /// <summary>
        /// 清空 <see cref="CIconVector"/> 的内容。
        /// </summary>
        /// <param name="icon">要清空内容的 <see cref="CIconVector"/>。</param>
        public static void ClearContent(this CIconVector icon) {
            if (icon != null) {
                SetContent(icon, string.Empty);
            }
        }
        #endregion

        #region Set Content
        /// <summary>
        /// 设置 <see cref="CText"/> 的内容。
        /// </summary>
        /// <param name="text">要设置内容的 <see cref="CText"/>。</param>
        /// <param name="content">要设置的内容。当 <paramref name="content"/> 不可用时，会自动隐藏该文本。</param>
        public static void SetContent(this CText text, string content) {
            if (text != null) {
                bool visible = !string.IsNullOrEmpty(content);
                text._text = content;
                text._visible = visible;
            }
        }

        /// <summary>
        /// 设置 <see cref="CButton"/> 的内容。
        /// </summary>
        /// <param name="button">要设置内容的 <see cref="CButton"/>。</param>
        /// <param name="content">要设置的内容。当 <paramref name="content"/> 不可用时，会自动隐藏该按钮。</param>
        public static void SetContent(this CButton button, string content) {
            if (button != null) {
                bool visible = !string.IsNullOrEmpty(content);
                button._text = content;
                button._active = visible;
                button._visible = visible;
            }
        }

        /// <summary>
        /// 设置 <see cref="CIconVector"/> 的内容。
        /// </summary>
        /// <param name="icon">要设置内容的 <see cref="CIconVector"/>。</param>
        /// <param name="content">要设置的内容。当 <paramref name="content"/> 不可用时，会自动隐藏该图标。</param>
        public static void SetContent(this CIconVector icon, string content) {
            if (icon != null) {
                bool visible = !string.IsNullOrEmpty(content);
                icon._icon = content;
                icon._enabled = visible;
                icon._visible = visible;
            }
        }
        #endregion
    }
}

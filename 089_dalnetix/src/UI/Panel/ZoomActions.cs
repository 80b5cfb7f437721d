/*
 * Immutable bundle of a caption, an animation flag and four optional callbacks that each take
 * ZoomArgs, stored under before/after expand and shrink names. The short constructor leaves all
 * four callbacks null, and animation is on unless false is passed.
 */
using System;
using System.Windows;

namespace dalnetix.UI.Panel
{
    public sealed class ZoomActions
    {
        public string Caption { get; private set; }
        public Action<ZoomArgs> BeforeExpandAction { get; private set; }
        public Action<ZoomArgs> AfterExpandAction { get; private set; }
        public Action<ZoomArgs> BeforeShrinkAction { get; private set; }
        public Action<ZoomArgs> AfterShrinkAction { get; private set; }
        public bool UseAnimation { get; private set; }

        /// <summary>
        /// Chains to the full constructor with every callback null.
        /// </summary>
        public ZoomActions(string caption, bool useAnimation = true) : this(caption, null, null, null, null, useAnimation) {}
        public ZoomActions(string caption, Action<ZoomArgs> beforeExpandAction, Action<ZoomArgs> afterExpandAction, Action<ZoomArgs> beforeShrinkAction, Action<ZoomArgs> afterShrinkAction, bool useAnimation = true)
        {
            Caption = caption;
            BeforeExpandAction = beforeExpandAction;
            AfterExpandAction = afterExpandAction;
            BeforeShrinkAction = beforeShrinkAction;
            AfterShrinkAction = afterShrinkAction;
            UseAnimation = useAnimation;
        }
    }
}

/*
 * Tag-bound frame that, like CChildControllerFrame, hands over to a Child frame on click. Instead
 * of collapsing the Tiler, it disables its direct parent element. The child is started, stopped
 * and kept in an ancestor panel together with this frame.
 */
using dalnetix.UI.Extension;
using System;
using System.Windows;
using System.Xml;

namespace dalnetix.UI.Frame
{
    /// <summary>
    /// - UI layer -
    /// </summary>
    public abstract class CTagChildControllerFrame : CTagFrame, IDisappearable
    {
        #region Construction

        public CTagChildControllerFrame(XmlReader xml) : base(xml) { }

        #endregion Construction

        #region Methods

        public virtual CFrame Child { get; set; }

        public override void Start()
        {
            base.Start();
            try
            {
                if (Child != null)
                {
                    Child.Start();
                    var parents = this.GetParents(2);
                    var parentPanel = parents[2] != null ? parents[2] : parents[1];
                    if (!parentPanel.Children.Contains(Child)) parentPanel.Children.Add(Child);
                }
            }
            catch (Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public override void Stop()
        {
            // Unlike CChildControllerFrame, this frame's own teardown runs first and the child is
            // stopped afterwards. An exception there is logged after this frame is already
            // stopped.
            base.Stop();
            try
            {
                if (Child != null)
                {
                    Child.Stop();
                    var parents = this.GetParents(2);
                    var parentPanel = parents[2] != null ? parents[2] : parents[1];
                    parentPanel.Children.Remove(Child);
                }
            }
            catch(Exception ex)
            {
                CLog.logError(GetType().FullName, ex);
            }
        }

        public virtual void Disappear() { OnFinish(1); }

        /// <summary>
        /// If the direct parent is not a UIElement, the cast yields null and this throws before the
        /// child is shown.
        /// </summary>
        protected override void Show(Point point)
        {
            (this.Parent as UIElement).Disable();
            Child.Enable();
        }

        /// <summary>
        /// Reverses Show: the child is disabled and the parent enabled again. Disappear routes
        /// through here with value 1.
        /// </summary>
        protected virtual void OnFinish(int value)
        {
            Child.Disable();
            (this.Parent as UIElement).Enable();
        }
        #endregion Methods
    }
}

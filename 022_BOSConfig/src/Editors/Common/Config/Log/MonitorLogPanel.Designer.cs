using UICommon.Editors;

namespace BOSConfig.Editors.Common.Config.Log
{
    public partial class MonitorLogPanel : BaseLogPanel
    {
        private ToolStripButtonSvg toolStripButtonRecord;
        private System.Windows.Forms.ToolStrip toolStrip3;

        public override void InitSubControls()
        {
            Init();
        }

        private void Init()
        {
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRecord = new UICommon.Editors.ToolStripButtonSvg();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip3
            // 
            this.toolStrip3.BackColor = System.Drawing.Color.White;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRecord});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip3.Size = new System.Drawing.Size(636, 25);
            this.toolStrip3.TabIndex = 98;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.Checked = true;
            this.toolStripButtonRecord.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonRecord.ImageSvg = "Record";
            this.toolStripButtonRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(64, 22);
            this.toolStripButtonRecord.Text = "Record";
            // 
            // MonitorLogPanel
            // 
            this.Controls.Add(this.toolStrip3);
            this.Name = "ValueLogPanel";
            this.Controls.SetChildIndex(this.toolStrip3, 0);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

namespace QuaveLia
{
    partial class NestedGrid
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.HScrollBar = new System.Windows.Forms.HScrollBar();
            this.VScrollBar = new System.Windows.Forms.VScrollBar();
            this.CanvasCtl = new QuaveLia.BlankControl();
            this.SuspendLayout();
            // 
            // HScrollBar
            // 
            this.HScrollBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.HScrollBar.Location = new System.Drawing.Point(0, 98);
            this.HScrollBar.Name = "HScrollBar";
            this.HScrollBar.Size = new System.Drawing.Size(123, 17);
            this.HScrollBar.TabIndex = 0;
            // 
            // VScrollBar
            // 
            this.VScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.VScrollBar.Location = new System.Drawing.Point(123, 0);
            this.VScrollBar.Name = "VScrollBar";
            this.VScrollBar.Size = new System.Drawing.Size(17, 98);
            this.VScrollBar.TabIndex = 1;
            // 
            // CanvasCtl
            // 
            this.CanvasCtl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CanvasCtl.CausesValidation = false;
            this.CanvasCtl.Location = new System.Drawing.Point(0, -1);
            this.CanvasCtl.Margin = new System.Windows.Forms.Padding(0);
            this.CanvasCtl.Name = "CanvasCtl";
            this.CanvasCtl.Size = new System.Drawing.Size(123, 99);
            this.CanvasCtl.TabIndex = 2;
            this.CanvasCtl.TabStop = false;
            this.CanvasCtl.Paint += new System.Windows.Forms.PaintEventHandler(this.CanvasCtl_Paint);
            // 
            // NestedGrid
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CausesValidation = false;
            this.Controls.Add(this.CanvasCtl);
            this.Controls.Add(this.VScrollBar);
            this.Controls.Add(this.HScrollBar);
            this.Name = "NestedGrid";
            this.Size = new System.Drawing.Size(141, 115);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.HScrollBar HScrollBar;
        private System.Windows.Forms.VScrollBar VScrollBar;
        private BlankControl CanvasCtl;
    }
}

/*
 * Declares a blank main window: its constructor only runs InitializeComponent, which sets
 * font-based scaling, a 672 by 393 client area and the title, while Dispose releases the component
 * container when one exists.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace belrera_winform_dll
{
    public class Form_Main : Form
    {
        private System.ComponentModel.IContainer components;

        public Form_Main()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 393);
            this.Name = "Form_Main";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

    }
}

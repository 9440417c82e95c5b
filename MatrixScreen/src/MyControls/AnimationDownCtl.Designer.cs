namespace MatrixScreen.MyControls
{
    partial class AnimationDownCtl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.myRadioButton1 = new MatrixScreen.MyControls.MyRadioButton();
            this.myCombox3 = new MatrixScreen.MyControls.MyCombox();
            this.myCombox2 = new MatrixScreen.MyControls.MyCombox();
            this.myCombox1 = new MatrixScreen.MyControls.MyCombox();
            this.myRadioButton2 = new MatrixScreen.MyControls.MyRadioButton();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.SystemColors.Control;
            this.label4.Font = new System.Drawing.Font("思源黑体", 8.999999F);
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Image = global::MatrixScreen.Properties.Resources.点整编辑器1;
            this.label4.Location = new System.Drawing.Point(15, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 32);
            this.label4.TabIndex = 36;
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label4.Click += new System.EventHandler(this.label4_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("思源黑体", 8F);
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(52, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 32);
            this.label1.TabIndex = 40;
            this.label1.Text = "点阵编辑器";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myRadioButton1
            // 
            this.myRadioButton1.BackColor = System.Drawing.Color.Transparent;
            this.myRadioButton1.Checked = false;
            this.myRadioButton1.ForeColor = System.Drawing.Color.White;
            this.myRadioButton1.IcoHeight = 20;
            this.myRadioButton1.Location = new System.Drawing.Point(0, 49);
            this.myRadioButton1.Name = "myRadioButton1";
            this.myRadioButton1.Size = new System.Drawing.Size(80, 24);
            this.myRadioButton1.TabIndex = 39;
            this.myRadioButton1.tText = "自定义";
            // 
            // myCombox3
            // 
            this.myCombox3.BackColor = System.Drawing.Color.Transparent;
            this.myCombox3.BackgroundImage = global::MatrixScreen.Properties.Resources.动画选择0;
            this.myCombox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myCombox3.ComBoxBackColor = System.Drawing.SystemColors.Window;
            this.myCombox3.ComBoxForeColor = System.Drawing.SystemColors.WindowText;
            this.myCombox3.DropDownWidth = 109;
            this.myCombox3.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myCombox3.ForeColor = System.Drawing.Color.White;
            this.myCombox3.Location = new System.Drawing.Point(17, 76);
            this.myCombox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myCombox3.Name = "myCombox3";
            this.myCombox3.SelectedIndex = -1;
            this.myCombox3.SelectedItem = null;
            this.myCombox3.Size = new System.Drawing.Size(120, 32);
            this.myCombox3.TabIndex = 37;
            this.myCombox3.Text = "  旋转0°";
            this.myCombox3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myCombox2
            // 
            this.myCombox2.BackColor = System.Drawing.Color.Transparent;
            this.myCombox2.BackgroundImage = global::MatrixScreen.Properties.Resources.动画选择0;
            this.myCombox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myCombox2.ComBoxBackColor = System.Drawing.SystemColors.Window;
            this.myCombox2.ComBoxForeColor = System.Drawing.SystemColors.WindowText;
            this.myCombox2.DropDownWidth = 109;
            this.myCombox2.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myCombox2.ForeColor = System.Drawing.Color.White;
            this.myCombox2.Location = new System.Drawing.Point(165, 41);
            this.myCombox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myCombox2.Name = "myCombox2";
            this.myCombox2.SelectedIndex = -1;
            this.myCombox2.SelectedItem = null;
            this.myCombox2.Size = new System.Drawing.Size(120, 32);
            this.myCombox2.TabIndex = 37;
            this.myCombox2.Text = "  颜色选择";
            this.myCombox2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myCombox1
            // 
            this.myCombox1.BackColor = System.Drawing.Color.Transparent;
            this.myCombox1.BackgroundImage = global::MatrixScreen.Properties.Resources.动画选择0;
            this.myCombox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myCombox1.ComBoxBackColor = System.Drawing.SystemColors.Window;
            this.myCombox1.ComBoxForeColor = System.Drawing.SystemColors.WindowText;
            this.myCombox1.DropDownWidth = 109;
            this.myCombox1.Font = new System.Drawing.Font("思源黑体", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myCombox1.ForeColor = System.Drawing.Color.White;
            this.myCombox1.Location = new System.Drawing.Point(165, 1);
            this.myCombox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.myCombox1.Name = "myCombox1";
            this.myCombox1.SelectedIndex = -1;
            this.myCombox1.SelectedItem = null;
            this.myCombox1.Size = new System.Drawing.Size(120, 32);
            this.myCombox1.TabIndex = 37;
            this.myCombox1.Text = "  动画选择";
            this.myCombox1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // myRadioButton2
            // 
            this.myRadioButton2.BackColor = System.Drawing.Color.Transparent;
            this.myRadioButton2.Checked = false;
            this.myRadioButton2.ForeColor = System.Drawing.Color.White;
            this.myRadioButton2.IcoHeight = 20;
            this.myRadioButton2.Location = new System.Drawing.Point(80, 49);
            this.myRadioButton2.Name = "myRadioButton2";
            this.myRadioButton2.Size = new System.Drawing.Size(80, 24);
            this.myRadioButton2.TabIndex = 38;
            this.myRadioButton2.tText = "预设";
            // 
            // AnimationDownCtl
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.myRadioButton1);
            this.Controls.Add(this.myCombox3);
            this.Controls.Add(this.myCombox2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.myCombox1);
            this.Controls.Add(this.myRadioButton2);
            this.Name = "AnimationDownCtl";
            this.Size = new System.Drawing.Size(448, 112);
            this.ResumeLayout(false);

        }

        #endregion

        private MyRadioButton myRadioButton2;
        private MyRadioButton myRadioButton1;
        private MyCombox myCombox1;
        private System.Windows.Forms.Label label4;
        private MyCombox myCombox2;
        private MyCombox myCombox3;
        private System.Windows.Forms.Label label1;
    }
}

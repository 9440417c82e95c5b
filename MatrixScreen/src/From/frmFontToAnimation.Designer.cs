namespace MatrixScreen.From
{
    partial class frmFontToAnimation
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFontToAnimation));
            this.picEdit2 = new System.Windows.Forms.PictureBox();
            this.picEdit1 = new System.Windows.Forms.PictureBox();
            this.txtInput = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.la_op1 = new System.Windows.Forms.Label();
            this.la_op2 = new System.Windows.Forms.Label();
            this.la_op3 = new System.Windows.Forms.Label();
            this.la_op4 = new System.Windows.Forms.Label();
            this.la_op0 = new System.Windows.Forms.Label();
            this.panel1_1 = new System.Windows.Forms.Panel();
            this.button2 = new System.Windows.Forms.Button();
            this.myButton1 = new MatrixScreen.MyControls.MyButton();
            this.editAnimation2 = new MatrixScreen.MyControls.EditAnimation();
            this.editAnimation1 = new MatrixScreen.MyControls.EditAnimation();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit1)).BeginInit();
            this.panel1_1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picEdit2
            // 
            this.picEdit2.Image = global::MatrixScreen.Properties.Resources.bg_16x16;
            this.picEdit2.Location = new System.Drawing.Point(324, 81);
            this.picEdit2.Name = "picEdit2";
            this.picEdit2.Size = new System.Drawing.Size(360, 360);
            this.picEdit2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEdit2.TabIndex = 4;
            this.picEdit2.TabStop = false;
            // 
            // picEdit1
            // 
            this.picEdit1.Image = ((System.Drawing.Image)(resources.GetObject("picEdit1.Image")));
            this.picEdit1.Location = new System.Drawing.Point(146, 98);
            this.picEdit1.Name = "picEdit1";
            this.picEdit1.Size = new System.Drawing.Size(689, 209);
            this.picEdit1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEdit1.TabIndex = 5;
            this.picEdit1.TabStop = false;
            // 
            // txtInput
            // 
            this.txtInput.Location = new System.Drawing.Point(195, 517);
            this.txtInput.Name = "txtInput";
            this.txtInput.Size = new System.Drawing.Size(611, 21);
            this.txtInput.TabIndex = 7;
            this.txtInput.TextChanged += new System.EventHandler(this.txtInput_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(827, 515);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(101, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "预览";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(168, 43);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(75, 23);
            this.button4.TabIndex = 11;
            this.button4.Text = "字体选择";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(23, 43);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(112, 23);
            this.button5.TabIndex = 12;
            this.button5.Text = "颜色选择";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // la_op1
            // 
            this.la_op1.ForeColor = System.Drawing.Color.White;
            this.la_op1.Location = new System.Drawing.Point(123, 5);
            this.la_op1.Name = "la_op1";
            this.la_op1.Size = new System.Drawing.Size(120, 23);
            this.la_op1.TabIndex = 13;
            this.la_op1.Text = "从左往右";
            this.la_op1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_op2
            // 
            this.la_op2.ForeColor = System.Drawing.Color.White;
            this.la_op2.Location = new System.Drawing.Point(231, 5);
            this.la_op2.Name = "la_op2";
            this.la_op2.Size = new System.Drawing.Size(120, 23);
            this.la_op2.TabIndex = 13;
            this.la_op2.Text = "从右往左";
            this.la_op2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_op3
            // 
            this.la_op3.ForeColor = System.Drawing.Color.White;
            this.la_op3.Location = new System.Drawing.Point(339, 5);
            this.la_op3.Name = "la_op3";
            this.la_op3.Size = new System.Drawing.Size(120, 23);
            this.la_op3.TabIndex = 13;
            this.la_op3.Text = "从上往下";
            this.la_op3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_op4
            // 
            this.la_op4.ForeColor = System.Drawing.Color.White;
            this.la_op4.Location = new System.Drawing.Point(447, 5);
            this.la_op4.Name = "la_op4";
            this.la_op4.Size = new System.Drawing.Size(120, 23);
            this.la_op4.TabIndex = 13;
            this.la_op4.Text = "从下往上";
            this.la_op4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // la_op0
            // 
            this.la_op0.ForeColor = System.Drawing.Color.White;
            this.la_op0.Location = new System.Drawing.Point(15, 5);
            this.la_op0.Name = "la_op0";
            this.la_op0.Size = new System.Drawing.Size(120, 23);
            this.la_op0.TabIndex = 13;
            this.la_op0.Text = "不移动";
            this.la_op0.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1_1
            // 
            this.panel1_1.BackColor = System.Drawing.Color.Black;
            this.panel1_1.Controls.Add(this.la_op3);
            this.panel1_1.Controls.Add(this.button4);
            this.panel1_1.Controls.Add(this.button5);
            this.panel1_1.Controls.Add(this.la_op4);
            this.panel1_1.Controls.Add(this.la_op1);
            this.panel1_1.Controls.Add(this.la_op0);
            this.panel1_1.Controls.Add(this.la_op2);
            this.panel1_1.Location = new System.Drawing.Point(195, 544);
            this.panel1_1.Name = "panel1_1";
            this.panel1_1.Size = new System.Drawing.Size(611, 77);
            this.panel1_1.TabIndex = 14;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(827, 549);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(101, 23);
            this.button2.TabIndex = 15;
            this.button2.Text = "保存";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // myButton1
            // 
            this.myButton1.BackColor = System.Drawing.Color.Transparent;
            this.myButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.myButton1.ForeColor = System.Drawing.Color.White;
            this.myButton1.IsRoundCorner = true;
            this.myButton1.Location = new System.Drawing.Point(36, 27);
            this.myButton1.Name = "myButton1";
            this.myButton1.RoundRadius = 10;
            this.myButton1.Size = new System.Drawing.Size(64, 25);
            this.myButton1.TabIndex = 6;
            this.myButton1.Text = "<   返回";
            this.myButton1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.myButton1.Click += new System.EventHandler(this.myButton1_Click);
            // 
            // editAnimation2
            // 
            this.editAnimation2.Alpha = 255;
            this.editAnimation2.BackColor = System.Drawing.Color.Transparent;
            this.editAnimation2.Column = 16;
            this.editAnimation2.FillSize = 1;
            this.editAnimation2.GridColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.editAnimation2.LineColor = System.Drawing.Color.FromArgb(45, 49, 51);
            this.editAnimation2.Location = new System.Drawing.Point(339, 81);
            this.editAnimation2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 6);
            this.editAnimation2.Mode = MatrixScreen.MyControls.EditAnimation.DrawMode.None;
            this.editAnimation2.Name = "editAnimation2";
            this.editAnimation2.Row = 16;
            this.editAnimation2.Size = new System.Drawing.Size(320, 320);
            this.editAnimation2.TabIndex = 2;
            // 
            // editAnimation1
            // 
            this.editAnimation1.Alpha = 255;
            this.editAnimation1.BackColor = System.Drawing.Color.Transparent;
            this.editAnimation1.Column = 28;
            this.editAnimation1.FillSize = 1;
            this.editAnimation1.GridColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.editAnimation1.LineColor = System.Drawing.Color.FromArgb(45, 49, 51);
            this.editAnimation1.Location = new System.Drawing.Point(180, 115);
            this.editAnimation1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.editAnimation1.Mode = MatrixScreen.MyControls.EditAnimation.DrawMode.None;
            this.editAnimation1.Name = "editAnimation1";
            this.editAnimation1.Row = 8;
            this.editAnimation1.Size = new System.Drawing.Size(617, 177);
            this.editAnimation1.TabIndex = 3;
            // 
            // frmFontToAnimation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(26, 26, 26);
            this.ClientSize = new System.Drawing.Size(1012, 764);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.panel1_1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.txtInput);
            this.Controls.Add(this.myButton1);
            this.Controls.Add(this.editAnimation2);
            this.Controls.Add(this.picEdit2);
            this.Controls.Add(this.editAnimation1);
            this.Controls.Add(this.picEdit1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmFontToAnimation";
            this.Text = "frmFontToAnimation";
            ((System.ComponentModel.ISupportInitialize)(this.picEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picEdit1)).EndInit();
            this.panel1_1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MatrixScreen.MyControls.EditAnimation editAnimation2;
        private System.Windows.Forms.PictureBox picEdit2;
        private MatrixScreen.MyControls.EditAnimation editAnimation1;
        private System.Windows.Forms.PictureBox picEdit1;
        private MatrixScreen.MyControls.MyButton myButton1;
        private System.Windows.Forms.TextBox txtInput;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label la_op1;
        private System.Windows.Forms.Label la_op2;
        private System.Windows.Forms.Label la_op3;
        private System.Windows.Forms.Label la_op4;
        private System.Windows.Forms.Label la_op0;
        private System.Windows.Forms.Panel panel1_1;
        private System.Windows.Forms.Button button2;
    }
}

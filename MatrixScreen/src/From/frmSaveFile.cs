/*
 * Asks for the name of a new animation file. OK is enabled only for a name FileBar.IndexOfInvalidChar
 * accepts that is not yet taken in FilePath; FileName is that name with ".ani".
 */
using System;
using System.IO;
using System.Windows.Forms;
using CydaTro;
using MatrixScreen.MyControls;

namespace MatrixScreen.From
{
    public class frmSaveFile : Form
    {
        private MyTextBox myTextBox1;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// 保存的文件夹
        /// </summary>
        public string FilePath { get; set; } = "";
        /// <summary>
        /// 文件名（含 .ani）
        /// </summary>
        public string FileName
        {
            get { return myTextBox1.Text + ".ani"; }
        }

        public frmSaveFile()
        {
            myTextBox1 = new MyTextBox { Location = new System.Drawing.Point(20, 20), Width = 260 };
            btnOK = new Button { Location = new System.Drawing.Point(110, 60), DialogResult = DialogResult.OK, Enabled = false };
            btnCancel = new Button { Location = new System.Drawing.Point(200, 60), DialogResult = DialogResult.Cancel };
            btnOK.Text = ReadWriteINI.ReadIniData(GetType().Name, "btnOK", "确定", Program.languagePath);
            btnCancel.Text = ReadWriteINI.ReadIniData(GetType().Name, "btnCancel", "取消", Program.languagePath);
            myTextBox1.TextChanged += (sender, e) =>
            {
                string name = myTextBox1.Text;
                btnOK.Enabled = name.Trim().Length > 0 && FileBar.IndexOfInvalidChar(name) < 0 && !File.Exists(Path.Combine(FilePath, FileName));
            };
            Text = "MatrixScreen";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(300, 100);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { myTextBox1, btnOK, btnCancel });
        }
    }
}

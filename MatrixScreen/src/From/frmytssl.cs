/*
 * Previews and sends animations for the connected 16×16 panels. The constructor collects the
 * online panels of matching size and shows the first frame of the selected preset, but does not
 * play it. When the selector control reports a change, the old preview is dropped and the new one
 * is shown: either a frame file stepped by timer1, or a realtime source that pushes colours. If
 * sending is requested, the settings are stored on each product and sent as one JSON download. An
 * angle change reuses the settings saved on the first product and sends them again, and clicking
 * the grid pauses or resumes the frame preview.
 */
using MatrixScreen.Class;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MIVEVOHelpLib;
using CydaTro.Animation;
using CydaTro;

namespace MatrixScreen.From
{
  public class frmytssl : Form
  {
    /// <summary>
    /// Online products whose reported row and column match the selector's grid. It is either null
    /// or non-empty, because LoadProductInfo clears it on any failure.
    /// </summary>
    private ProductInfo[] _products;
    /// <summary>
    /// Built up by DeviceHelp.AddChannel once per product in _products, and reset to 0 whenever the
    /// list is rebuilt or cleared.
    /// </summary>
    private uint channels;
    private AnimationFrame _openAni;
    private AnimationRealtime _openAniReal;
    /// <summary>
    /// Index of the frame last shown by timer1_Tick. It is -1 after a full pass, so the next tick
    /// starts again at play frame 0.
    /// </summary>
    private int _openFrameIndex;
    private IContainer components;
    private MyControls.EditAnimation editAnimation1;
    private PictureBox pictureBox1;
    private MyControls.AnimationDownCtl animationDownCtl1;
    private Timer timer1;

    public frmytssl()
    {
      this.InitializeComponent();
      // Parenting the grid to the picture box lets it draw over the box image. The next line
      // centres it: (420 - 352) / 2 = 34 on both axes.
      this.pictureBox1.Controls.Add(this.editAnimation1);
      this.editAnimation1.Location = new Point((this.pictureBox1.Width - this.editAnimation1.Width) / 2, (this.pictureBox1.Height - this.editAnimation1.Height) / 2);
      this.BackgroundImageLayout = ImageLayout.Stretch;
      this.BackgroundImage = Properties.Resources.底色;
      this.editAnimation1.SetEditAnimation(16, 16);
      this.animationDownCtl1.valuesChanged += new Action<MyControls.AnimationDownCtl, bool>(this.animationDownCtl1_ValuesChanged);
      this.animationDownCtl1.angleChanged += new Action<MyControls.AnimationDownCtl, int>(this.animationDownCtl1_angleChanged);
      // LoadCombox runs before SetInfo and GetAnimation so that the selector's lists are filled
      // when they are read.
      this.animationDownCtl1.LoadCombox();
      this.LoadProductInfo();
      // Applied after InitializeComponent so that the designer fonts resolve against the private
      // font collection.
      this.LoadControlsFont();
      if (this._products != null && this._products.Length > 0)
        this.animationDownCtl1.SetInfo(this._products[0]);
      else
        this.animationDownCtl1.SetInfo((ProductInfo) null);
      this._openAni = this.animationDownCtl1.GetAnimation();
      if (this._openAni == null)
      {
        this.editAnimation1.WriteData(null);
      }
      else
      {
        this.editAnimation1.Alpha = this._openAni.light;
        this.editAnimation1.WriteData(this._openAni.GetFrame(0));
        this._openFrameIndex = 0;
        // The interval is set but the timer is not started here, so the first frame stays still
        // until the grid is clicked.
        this.timer1.Interval = this._openAni.speed;
      }
    }

    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);
      // Only the realtime animation needs disposing; the frame animation is simply dropped.
      if (this._openAniReal == null)
        return;
      this._openAniReal.Dispose();
      this._openAniReal = null;
    }

    /// <summary>
    /// Failures are thrown into the local catch, which leaves no products and zero channels, so the
    /// form still opens and passes null to SetInfo.
    /// </summary>
    private void LoadProductInfo()
    {
      try
      {
        if (DeviceHelp.Instance.deviceInfo == null)
          throw new Exception("设备信息读取失败");
        List<ProductInfo> productInfoList = new List<ProductInfo>();
        foreach (ProductInfo product in ProductInfo.GetAllProduct())
        {
          // A product is kept only when it is online and its screen size equals the selector's Row
          // and Col, which the designer sets to 16 × 16.
          if (DeviceHelp.Instance.GetDeviceState(product.No) && DeviceHelp.Instance.GetScreenRow(product.No) == this.animationDownCtl1.Row && DeviceHelp.Instance.GetScreenCol(product.No) == this.animationDownCtl1.Col)
            productInfoList.Add(product);
        }
        if (productInfoList.Count <= 0)
          throw new Exception("没有设备上线");
        this._products = productInfoList.ToArray();
        this.channels = 0U;
        foreach (ProductInfo product in this._products)
          DeviceHelp.AddChannel(ref this.channels, product.No);
      }
      catch
      {
        this._products = null;
        this.channels = 0U;
      }
    }

    private void animationDownCtl1_ValuesChanged(object sender, bool isSend)
    {
      try
      {
        int mode = this.animationDownCtl1.Mode;
        string fileName = "";
        // Stopping first keeps a pending tick from stepping a frame animation that is about to be
        // replaced.
        this.timer1.Stop();
        if (this._openAni != null)
          this._openAni = null;
        if (this._openAniReal != null)
        {
          this._openAniReal.Dispose();
          this._openAniReal = null;
        }
        if (this.animationDownCtl1.Mode == 1)
        {
          this._openAni = this.animationDownCtl1.GetAnimation();
          if (this._openAni == null)
          {
            this.editAnimation1.WriteData(null);
            return;
          }
          fileName = Path.GetFileNameWithoutExtension(this.animationDownCtl1.Animation);
          this.editAnimation1.Alpha = this._openAni.light;
          this.editAnimation1.WriteData(this._openAni.GetFrame(0));
          this._openFrameIndex = 0;
          this.timer1.Interval = this._openAni.speed;
          this.timer1.Start();
        }
        else
        {
          this._openAniReal = this.animationDownCtl1.GetAnimationRealtime();
          if (this._openAniReal != null)
          {
            // The realtime source pushes each new colour grid through this handler. Disposing it
            // on the next change or on close ends the updates.
            this._openAniReal.WriteData += colors => this.editAnimation1.WriteData(colors);
            this._openAniReal.Play();
          }
        }
        // Without isSend, or with no online product, the change only updates the preview.
        if (!isSend || this._products == null || this._products.Length < 1)
          return;
        int ledcolor = 7;
        int light;
        int speed;
        if (mode == 1)
        {
          // Scales the file's light, out of 255, to the device default. A file light of 255 gives
          // defauleLight, and 128 gives about half of it.
          light = (int) ((float) MyControls.AnimationDownCtl.defauleLight / byte.MaxValue * this._openAni.light);
          // Converts the preview interval in milliseconds to the device speed value: 100 ms gives
          // 5.
          speed = (int) (this._openAni.speed / 20f);
          ledcolor = 7;
        }
        else
        {
          ledcolor = this.animationDownCtl1.LedColor;
          light = MyControls.AnimationDownCtl.defauleLight;
          speed = this.animationDownCtl1.Speed;
        }
        // The choices are stored on each product so that animationDownCtl1_angleChanged can resend
        // them later.
        foreach (ProductInfo product in this._products)
        {
          product.AnimationType = mode;
          product.AnimationColor = ledcolor;
          product.AnimationName = fileName;
        }
        // Products keep the bare file name, but the download receives the full path. In realtime
        // mode the path stays empty.
        if (mode == 1)
          fileName = this.animationDownCtl1.Animation;
        JObject dodwnData = Program.GetDodwnData(this._products, mode, light, speed, ledcolor, fileName);
        HardwareData.Instance.DownloadResources(dodwnData.ToString(Newtonsoft.Json.Formatting.None), 0);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void animationDownCtl1_angleChanged(object sender, int angle)
    {
      try
      {
        if (this._products == null || this._products.Length <= 0)
          return;
        // Set when at least one product's angle actually changed; with no change nothing is sent.
        bool changed = false;
        foreach (ProductInfo product in this._products)
        {
          if (product.RotationAngle != angle)
          {
            product.RotationAngle = angle;
            changed = true;
          }
        }
        if (!changed)
          return;
        // The first product stands for all of them, since ValuesChanged set every product to the
        // same values.
        int animationType = this._products[0].AnimationType;
        int light;
        int speed;
        int ledcolor;
        string path;
        if (animationType == 1)
        {
          // The file is reloaded from the local folder for this screen size, using the stored bare
          // name plus .ani. A missing file throws into the catch, which shows the error, so
          // nothing is sent, although the angles stay updated.
          path = Path.Combine(AnimationFrame.GetLocalPath(DeviceHelp.Instance.GetScreenRow(this._products[0].No), DeviceHelp.Instance.GetScreenCol(this._products[0].No)), this._products[0].AnimationName + ".ani");
          AnimationFrame animationFrame = AnimationFrame.LoadFile(path);
          // Light is scaled here by a fixed factor, not by the defauleLight / 255 ratio that
          // ValuesChanged uses. Speed uses the same milliseconds / 20 conversion.
          light = (int) (0.05882353f * animationFrame.light);
          speed = (int) (animationFrame.speed / 20f);
          ledcolor = 7;
        }
        else
        {
          ledcolor = this._products[0].AnimationColor;
          light = MyControls.AnimationDownCtl.defauleLight;
          speed = this.animationDownCtl1.Speed;
          // Realtime animations are sent with an empty path.
          path = "";
        }
        JObject dodwnData = Program.GetDodwnData(this._products, animationType, light, speed, ledcolor, path);
        HardwareData.Instance.DownloadResources(dodwnData.ToString(Newtonsoft.Json.Formatting.None), 0);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
    }

    private void timer1_Tick(object sender, EventArgs e)
    {
      try
      {
        if (this._openAni == null)
        {
          this.timer1.Stop();
        }
        else
        {
          ++this._openFrameIndex;
          // Example with PlayFrameCount 3: the ticks show play frames 1 and 2. The third tick
          // reaches 3, shows frame 0 again and stops.
          if (this._openFrameIndex >= this._openAni.PlayFrameCount())
          {
            // Set to -1 so that a resume increments it to 0.
            this._openFrameIndex = -1;
            this.editAnimation1.WriteData(this._openAni.GetFrame(0));
            this.timer1.Stop();
          }
          else
            this.editAnimation1.WriteData(this._openAni.GetPlayFrame(this._openFrameIndex, 0));
        }
      }
      catch (Exception ex)
      {
      }
    }

    private void editAnimation1_Click(object sender, EventArgs e)
    {
      try
      {
        // Toggling the timer pauses or resumes the preview. With no frame animation loaded, the
        // next tick stops the timer again.
        this.timer1.Enabled = !this.timer1.Enabled;
      }
      catch
      {
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The grid position set here is overridden by the centring in the
    /// constructor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.pictureBox1 = new PictureBox();
      this.editAnimation1 = new MyControls.EditAnimation();
      this.animationDownCtl1 = new MyControls.AnimationDownCtl();
      this.timer1 = new Timer(this.components);
      ((ISupportInitialize) this.pictureBox1).BeginInit();
      this.SuspendLayout();
      this.pictureBox1.BackColor = Color.Transparent;
      this.pictureBox1.Image = Properties.Resources.bg_16x16;
      this.pictureBox1.Location = new Point(300, 70);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new Size(420, 420);
      this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
      this.pictureBox1.TabIndex = 8;
      this.pictureBox1.TabStop = false;
      this.editAnimation1.Alpha = byte.MaxValue;
      this.editAnimation1.BackColor = Color.Transparent;
      this.editAnimation1.Column = 16;
      this.editAnimation1.FillSize = 0;
      this.editAnimation1.GridColor = Color.FromArgb(94, 94, 94);
      this.editAnimation1.LineColor = Color.FromArgb(45, 49, 51);
      this.editAnimation1.Location = new Point(334, 108);
      this.editAnimation1.Margin = new Padding(3, 4, 3, 4);
      this.editAnimation1.Mode = MyControls.EditAnimation.DrawMode.None;
      this.editAnimation1.Name = "editAnimation1";
      this.editAnimation1.Row = 16;
      this.editAnimation1.Size = new Size(352, 352);
      this.editAnimation1.TabIndex = 7;
      this.editAnimation1.Click += new EventHandler(this.editAnimation1_Click);
      this.animationDownCtl1.Angle = 0;
      this.animationDownCtl1.BackColor = Color.Transparent;
      this.animationDownCtl1.Col = 16;
      this.animationDownCtl1.DropDownHeight0 = 100;
      this.animationDownCtl1.DropDownHeight1 = 80;
      this.animationDownCtl1.IsAngle = true;
      this.animationDownCtl1.LedColor = -1;
      this.animationDownCtl1.Location = new Point(362, 508);
      this.animationDownCtl1.Mode = 1;
      this.animationDownCtl1.Name = "animationDownCtl1";
      this.animationDownCtl1.Row = 16;
      this.animationDownCtl1.Size = new Size(297, 112);
      this.animationDownCtl1.TabIndex = 38;
      this.timer1.Tick += new EventHandler(this.timer1_Tick);
      this.BackgroundImage = Properties.Resources.底色;
      this.BackgroundImageLayout = ImageLayout.Stretch;
      this.ClientSize = new Size(1020, 700);
      this.Controls.Add(this.animationDownCtl1);
      this.Controls.Add(this.editAnimation1);
      this.Controls.Add(this.pictureBox1);
      this.DoubleBuffered = true;
      this.Font = new Font("思源黑体", 8.999999f);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Margin = new Padding(3, 4, 3, 4);
      this.Name = nameof (frmytssl);
      this.Text = nameof (frmytssl);
      ((ISupportInitialize) this.pictureBox1).EndInit();
      this.ResumeLayout(false);
    }
  }
}

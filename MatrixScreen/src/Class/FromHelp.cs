/*
 * Extension and static helpers shared by the forms. Fonts follow one path:
 * LoadPrivateFontCollection fills the static fontCollection. Every SetFont and LoadControlsFont
 * call then goes to LoadFont, which prefers a family from that collection over a system font of
 * the same name, so the collection must be loaded before any font is set. The other helpers give
 * windows rounded regions, take dimmed screenshots of a control, swap hover images and keep a
 * control proportional to its parent. They also blank the cut-off corner cells of a preview grid
 * for specific panel sizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MatrixScreen;
using MatrixScreen.Class;

namespace MatrixScreen.Class
{
    public static class FromHelp
    {
        /// <summary>
        /// Win32 hit-test codes for window edges and corners.
        /// </summary>
        public const int HTLEFT = 10;
        public const int HTRIGHT = 11;
        public const int HTTOP = 12;
        public const int HTTOPLEFT = 13;
        public const int HTTOPRIGHT = 14;
        public const int HTBOTTOM = 15;
        public const int HTBOTTOMLEFT = 16;
        public const int HTBOTTOMRIGHT = 17;
        /// <summary>
        /// Null until LoadPrivateFontCollection runs. Both LoadFont overloads read its Families
        /// without a null check, so they throw if called before then.
        /// </summary>
        public static System.Drawing.Text.PrivateFontCollection fontCollection;
        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        public static extern void ReleaseCapture();
        [System.Runtime.InteropServices.DllImport("user32.DLL", EntryPoint = "SendMessage")]
        public static extern void SendMessage(System.IntPtr hWnd, int wMsg, int wParam, int lParam);

        /// <summary>
        /// A radiusY of 0 gives circular corners that use radiusX. rx and ry hold the inner start,
        /// the inner end and the far edge along each axis. The far edge is Width - 1 (or Height -
        /// 1) so the outline stays on the last pixel. Example: rectangle 0,0,100,50 with radius 10
        /// gives rx {10, 89, 99} and ry {10, 39, 49}.
        /// </summary>
        public static void DrawRoundRectangle(this Graphics graphics, Pen pen, RectangleF rectangle, float radiusX, float radiusY = 0)
        {
            if (radiusY == 0)
            {
                radiusY = radiusX;
            }
            GraphicsPath path = new GraphicsPath();
            float[] rx = new float[3] { rectangle.X + radiusX, rectangle.X + rectangle.Width - 1 - radiusX, rectangle.X + rectangle.Width - 1 };
            float[] ry = new float[3] { rectangle.Y + radiusY, rectangle.Y + rectangle.Height - 1 - radiusY, rectangle.Y + rectangle.Height - 1 };
            // The path runs clockwise from the left edge. Each straight side is followed by the
            // arc of the next corner, drawn in a box twice the radius in size.
            path.AddLine(rectangle.X, ry[1], rectangle.X, ry[0]);
            path.AddArc(rectangle.X, rectangle.Y, 2 * radiusX, 2 * radiusY, 180, 90);
            path.AddLine(rx[0], rectangle.Y, rx[1], rectangle.Y);
            path.AddArc(rx[1] - radiusX, rectangle.Y, 2 * radiusX, 2 * radiusY, -90, 90);
            path.AddLine(rx[2], ry[0], rx[2], ry[1]);
            path.AddArc(rx[1] - radiusX, ry[1] - radiusY, 2 * radiusX, 2 * radiusY, 0, 90);
            path.AddLine(rx[1], ry[2], rx[0], ry[2]);
            path.AddArc(rectangle.X, ry[1] - radiusY, 2 * radiusX, 2 * radiusY, 90, 90);
            // The interior is always filled red whatever the pen is; the pen only draws the
            // outline on top.
            graphics.FillPath(Brushes.Red, path);
            graphics.DrawPath(pen, path);
            path.Dispose();
        }

        private static void ReadIniConfig(Control ctl)
        {
        }
        /// <summary>
        /// Builds a key of ancestor names joined by underscores and ending in the control's name.
        /// The outermost ancestor is left out because the loop starts at Count - 2. Example: btnOk
        /// in panel1 on Form1 gives parents [panel1, Form1] and the key panel1_btnOk. Only controls
        /// that have text and are not forms get a key.
        /// </summary>
        private static void WriteIniConfig(Control ctl)
        {
            List<string> parents = new List<string>();
            if (!string.IsNullOrEmpty(ctl.Text) && !(ctl is Form))
            {
                Control p = ctl.Parent;
                while (p != null)
                {
                    parents.Add(p.Name);
                    p = p.Parent;
                }
                string key = "";
                for (int i = parents.Count - 2; i >= 0; i--)
                {
                    key += parents[i] + "_";
                }
                key += ctl.Name;

                if (parents[0] == "myCombox1")
                {
                    Console.WriteLine("xxxx");
                }
                if (ctl is MyControls.MyCombox)
                {
                    MyControls.MyCombox comb = ctl as MyControls.MyCombox;
                    for (int i = 0; i < comb.Items.Count; i++)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Re-creates the font of a control and all its descendants through SetFont, so that a
        /// family from the private collection replaces whatever GDI+ substituted. OriginalFontName
        /// is tried first because it keeps the requested name when the family is not installed,
        /// while Name then holds the substitute.
        /// </summary>
        public static void LoadControlsFont(this Control ctl)
        {
            if (!string.IsNullOrEmpty(ctl.Font.OriginalFontName))
            {
                ctl.SetFont(ctl.Font.OriginalFontName, ctl.Font.Size, ctl.Font.Style);
            }
            else if (!string.IsNullOrEmpty(ctl.Font.Name))
            {

                ctl.SetFont(ctl.Font.Name, ctl.Font.Size, ctl.Font.Style);
            }
            ReadIniConfig(ctl);
            foreach (Control c in ctl.Controls)
            {
                string fontName;
                // A child with no usable font name is skipped together with its whole subtree.
                if (!string.IsNullOrEmpty(c.Font.OriginalFontName))
                    fontName = c.Font.OriginalFontName;
                else if (!string.IsNullOrEmpty(c.Font.Name))
                    fontName = c.Font.Name;
                else
                    continue;
                // Containers are handled recursively first. The child's own font is then set
                // again, using the name captured before the recursion.
                if (c.Controls.Count > 0)
                {
                    LoadControlsFont(c);
                }
                c.SetFont(fontName, c.Font.Size, c.Font.Style);
                ReadIniConfig(ctl);
            }
        }
        public static Bitmap GetFormScreen(this Control ctl)
        {
            // The default overlay is black at alpha 100 of 255, which darkens the captured image.
            return GetFormScreen(ctl, System.Drawing.Color.FromArgb(100, 0, 0, 0));
        }
        public static Bitmap GetFormScreen(this Control ctl, Color color)
        {
            try
            {
                // Copies what is actually on screen over the client area, so any window covering
                // the control is captured too. The caller owns the new bitmap, and any failure
                // returns null.
                Rectangle showForm_rect = ctl.RectangleToScreen(ctl.ClientRectangle);
                Bitmap result = new Bitmap(ctl.ClientSize.Width, ctl.ClientSize.Height);
                using (Graphics gFilter = Graphics.FromImage(result))
                {
                    gFilter.CopyFromScreen(showForm_rect.X, showForm_rect.Y, 0, 0, result.Size, System.Drawing.CopyPixelOperation.SourceCopy);
                    // A fully transparent colour skips the overlay and returns the plain capture.
                    if (color.A > 0)
                    {
                        using (SolidBrush brush = new SolidBrush(color))
                        {
                            gFilter.FillRectangle(brush, 0, 0, result.Width, result.Height);
                        }
                    }
                    gFilter.Save();
                }
                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Replaces the region with a rounded rectangle built from the current size, so it must be
        /// called again after a resize. roundRadius is the side of each corner's arc box. Example:
        /// a 200×100 control with 20 gives Bounds -1,-1 at 201×100, with Right 200 and Bottom 99.
        /// The top-right box sits at X 180, and the bottom boxes sit at Y 79 and are grown to
        /// 21×21.
        /// </summary>
        public static void SetWindowR(this Control ctl, int roundRadius = 20)
        {
            // Starting at -1,-1 moves the region one pixel outward on the left and top, and the
            // extra width does the same on the right.
            Rectangle Bounds = new Rectangle(-1, -1, ctl.Width + 1, ctl.Height);
            Rectangle ArcRectangle = new Rectangle(Bounds.Location, new Size(roundRadius, roundRadius));
            GraphicsPath path = new GraphicsPath();
            path.AddArc(ArcRectangle, 180, 90);//左上角
            ArcRectangle.X = Bounds.Right - roundRadius;
            path.AddArc(ArcRectangle, 270, 90);//右上角
            ArcRectangle.Y = Bounds.Bottom - roundRadius;
            // The boxes for the bottom corners are one pixel larger in each direction than the top
            // ones.
            ArcRectangle.Width++;
            ArcRectangle.Height++;
            path.AddArc(ArcRectangle, 360, 90);//右下角
            ArcRectangle.X = Bounds.Left;
            path.AddArc(ArcRectangle, 90, 90);//左下角
            path.CloseFigure();
            Region oldRegion = ctl.Region;
            ctl.Region = new Region(path);
            oldRegion?.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// The leave image is shown at once. Each call adds another pair of handlers and never
        /// removes earlier ones.
        /// </summary>
        public static void SetControlBackImage(this Control ctl, Bitmap enter, Bitmap leave)
        {
            ctl.BackgroundImage = leave;
            ctl.MouseEnter += (sender, e) => { ctl.BackgroundImage = enter; };
            ctl.MouseLeave += (sender, e) => { ctl.BackgroundImage = leave; };
        }
        /// <summary>
        /// Parent must be set when this is called. Stores location and size as fractions of the
        /// parent and reapplies them whenever the parent resizes. Example: in a parent 400 wide, a
        /// control at X 100 with width 80 stores 0.25 and 0.2. When the parent grows to 800, it
        /// moves to X 200 with width 160.
        /// </summary>
        public static void ChangeLocationSizeByParent(this Control control)
        {
            PointF locationPF = new PointF();
            locationPF.X = (float)control.Location.X / (float)control.Parent.Width;
            locationPF.Y = (float)control.Location.Y / (float)control.Parent.Height;

            PointF sizePF = new PointF();
            sizePF.X = (float)control.Width / (float)control.Parent.Width;
            sizePF.Y = (float)control.Height / (float)control.Parent.Height;

            Size parentOldSize = control.Parent.Size;

            control.LocationChanged += (o, e) =>
            {
                // The fractions are refreshed only while the parent size equals the size seen at
                // the last resize. This keeps moves made by the user. It also stops the moves made
                // by the parent's resize handler, when the parent size has already changed but
                // parentOldSize has not, from overwriting the fractions with rounded values.
                if (control.Parent != null && parentOldSize.Equals(control.Parent.Size))
                {
                    locationPF.X = (float)control.Location.X / (float)control.Parent.Width;
                    locationPF.Y = (float)control.Location.Y / (float)control.Parent.Height;
                }
            };
            control.SizeChanged += (o, e) =>
            {
                if (control.Parent != null && parentOldSize.Equals(control.Parent.Size))
                {
                    sizePF.X = (float)control.Width / (float)control.Parent.Width;
                    sizePF.Y = (float)control.Height / (float)control.Parent.Height;
                }
            };

            // After reparenting, the fractions are measured against the new parent, but the resize
            // handler below stays bound to the parent present when this method ran.
            control.ParentChanged += (o, e) =>
            {
                if (control.Parent == null)
                {
                    return;
                }
                locationPF.X = (float)control.Location.X / (float)control.Parent.Width;
                locationPF.Y = (float)control.Location.Y / (float)control.Parent.Height;

                sizePF.X = (float)control.Width / (float)control.Parent.Width;
                sizePF.Y = (float)control.Height / (float)control.Parent.Height;

            };

            control.Parent.SizeChanged += (po, pe) =>
            {
                Control par = (Control)po;
                int x = (int)(par.Width * locationPF.X);
                int y = (int)(par.Height * locationPF.Y);
                control.Location = new Point(x, y);
                int width = (int)(par.Width * sizePF.X);
                int height = (int)(par.Height * sizePF.Y);
                control.Size = new Size(width, height);
                control.Refresh();
                // Recorded last so that the Location and Size changes above count as caused by the
                // resize.
                parentOldSize = par.Size;
            };
        }

        public static void SetFont(this Control ctl, FontFamily family, float emSize, FontStyle style)
        {
            ctl.Font = LoadFont(family, emSize, style);
        }
        public static void SetFont(this Control ctl, string family, float emSize, FontStyle style)
        {
            ctl.Font = LoadFont(family, emSize, style);
        }
        /// <summary>
        /// Sets the cells cut off on each panel shape to state false; sizes that are not listed
        /// leave the grid unchanged. The first branch matches a 16×16 grid, the size frmytssl
        /// passes.
        /// </summary>
        public static void SetEditAnimation(this MyControls.EditAnimation editAnimation,int row,int col)
        {
            if (row == 16 && col == 16)
            {
                // Each corner loses its corner cell plus the two cells beside it, 12 cells in all,
                // for example (0,0), (0,1) and (1,0) at the top-left.
                editAnimation.SetGridState(0, 0, false);
                editAnimation.SetGridState(0, 1, false);
                editAnimation.SetGridState(0, editAnimation.Column - 1, false);
                editAnimation.SetGridState(0, editAnimation.Column - 2, false);
                editAnimation.SetGridState(1, 0, false);
                editAnimation.SetGridState(1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 2, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 2, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 2, false);
            }
            else if (row == 8 && col == 28)
            {
                editAnimation.SetGridState(0, 0, false);
                editAnimation.SetGridState(0, 1, false);
                editAnimation.SetGridState(0, editAnimation.Column - 1, false);
                editAnimation.SetGridState(0, editAnimation.Column - 2, false);
                editAnimation.SetGridState(1, 0, false);
                editAnimation.SetGridState(1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 2, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 2, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 2, false);
            }
            else if (row == 27 && col == 27)
            {
                // Only the four corner cells are cleared; 26 is the last index of a grid 27 cells
                // wide.
                editAnimation.SetGridState(0, 0, false);
                editAnimation.SetGridState(26, 0, false);
                editAnimation.SetGridState(0, 26, false);
                editAnimation.SetGridState(26, 26, false);
            }
            else if (row == 16 && col == 50)
            {
                // For 16×50, each corner loses a three-step shape: three cells along the edge row,
                // two in the next row and one in the third, 24 cells in all.
                editAnimation.SetGridState(0, 0, false);
                editAnimation.SetGridState(0, 1, false);
                editAnimation.SetGridState(0, 2, false);
                editAnimation.SetGridState(0, editAnimation.Column - 1, false);
                editAnimation.SetGridState(0, editAnimation.Column - 2, false);
                editAnimation.SetGridState(0, editAnimation.Column - 3, false);
                editAnimation.SetGridState(1, 0, false);
                editAnimation.SetGridState(1, 1, false);
                editAnimation.SetGridState(1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(1, editAnimation.Column - 2, false);
                editAnimation.SetGridState(2, 0, false);
                editAnimation.SetGridState(2, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 3, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 3, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 2, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 2, 1, false);
                editAnimation.SetGridState(editAnimation.Row - 2, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 2, editAnimation.Column - 2, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 0, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, 2, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 1, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 2, false);
                editAnimation.SetGridState(editAnimation.Row - 1, editAnimation.Column - 3, false);
            }
        }

        /// <summary>
        /// Replaces the collection on each call, adding .otf files and then .ttf files. The
        /// collection is assigned before the folder is read, so a missing folder leaves an empty
        /// collection rather than null. Errors are swallowed, and any fonts already added stay.
        /// </summary>
        public static void LoadPrivateFontCollection(string path)
        {
            try
            {
                fontCollection = new System.Drawing.Text.PrivateFontCollection();
                foreach (string file in Directory.GetFiles(path, "*.otf"))
                {
                    fontCollection.AddFontFile(file);
                }
                foreach (string file in Directory.GetFiles(path, "*.ttf"))
                {
                    fontCollection.AddFontFile(file);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Returns a font built on the collection's family when one compares equal with ==;
        /// otherwise the font is built on the given family.
        /// </summary>
        public static Font LoadFont(System.Drawing.FontFamily family, float emSize, System.Drawing.FontStyle style)
        {
            foreach (FontFamily fm1 in fontCollection.Families)
            {
                if (fm1 == family)
                {
                    return new Font(fm1, emSize, style);
                }
            }
            return new Font(family, emSize, style);
        }
        /// <summary>
        /// Matches by family name, and the first match wins. Otherwise it falls back to the system
        /// font of that name, which GDI+ substitutes when it is not installed.
        /// </summary>
        public static Font LoadFont(string family, float emSize, System.Drawing.FontStyle style)
        {
            foreach (FontFamily fm1 in fontCollection.Families)
            {
                if (fm1.Name == family)
                {
                    return new Font(fm1, emSize, style);
                }
            }
            return new Font(family, emSize, style);
        }
    }

}

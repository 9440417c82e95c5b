/*
 * The client's images. The art is missing, so every image is a blank placeholder bitmap; colorSelect,
 * whose pixels the colour pickers read, has the size it is shown at (195 x 195).
 */
using System.Drawing;

namespace MatrixScreen.Properties
{
    /// <summary>
    /// Each property calls Blank on every read and keeps nothing, so two reads of the same property
    /// return two separate bitmaps, and drawing on one leaves the other unchanged.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Both sizes default to 16, so a call with no arguments gives a 16 x 16 bitmap. The Bitmap
        /// constructor throws an ArgumentException when either size is zero or negative.
        /// </summary>
        static Bitmap Blank(int width = 16, int height = 16)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// This is the only property that passes a size. Because nothing is cached, each read
        /// allocates a fresh 195 x 195 bitmap, and code that reads this property repeatedly pays
        /// for that allocation each time.
        /// </summary>
        internal static Bitmap colorSelect { get { return Blank(195, 195); } }
        /// <summary>
        /// This property and all the ones below use Blank's defaults, so each is 16 x 16, whatever
        /// size the control showing it has.
        /// </summary>
        internal static Bitmap bg_16x16 { get { return Blank(); } }
        internal static Bitmap bg_animationgroup0 { get { return Blank(); } }
        internal static Bitmap bg_animationgroup1 { get { return Blank(); } }
        internal static Bitmap bg_colorValue { get { return Blank(); } }
        internal static Bitmap bg_ctl { get { return Blank(); } }
        internal static Bitmap bg_dian0 { get { return Blank(); } }
        internal static Bitmap bg_dian1 { get { return Blank(); } }
        internal static Bitmap bg_edit { get { return Blank(); } }
        /// <summary>
        /// Names in numbered pairs, such as these, RadioButton0 and RadioButton1, return identical
        /// blank bitmaps, so switching from one image of a pair to the other shows no visible
        /// change.
        /// </summary>
        internal static Bitmap bg_产品图片0 { get { return Blank(); } }
        internal static Bitmap bg_产品图片1 { get { return Blank(); } }
        internal static Bitmap la_delete { get { return Blank(); } }
        internal static Bitmap la_rename { get { return Blank(); } }
        internal static Bitmap 上一帧 { get { return Blank(); } }
        internal static Bitmap 下一帧 { get { return Blank(); } }
        internal static Bitmap 保存 { get { return Blank(); } }
        internal static Bitmap 全部删除 { get { return Blank(); } }
        internal static Bitmap 删除帧 { get { return Blank(); } }
        internal static Bitmap 动画选择0 { get { return Blank(); } }
        internal static Bitmap 动画选择1 { get { return Blank(); } }
        internal static Bitmap 另存为 { get { return Blank(); } }
        internal static Bitmap 吸管 { get { return Blank(); } }
        internal static Bitmap 导入 { get { return Blank(); } }
        internal static Bitmap 导出 { get { return Blank(); } }
        internal static Bitmap 底色 { get { return Blank(); } }
        internal static Bitmap 撤销 { get { return Blank(); } }
        internal static Bitmap 播放 { get { return Blank(); } }
        internal static Bitmap 新建 { get { return Blank(); } }
        internal static Bitmap 暂停 { get { return Blank(); } }
        internal static Bitmap 框选 { get { return Blank(); } }
        internal static Bitmap 添加帧 { get { return Blank(); } }
        internal static Bitmap 点整编辑器0 { get { return Blank(); } }
        internal static Bitmap 点整编辑器1 { get { return Blank(); } }
        internal static Bitmap 硬件信息图标1 { get { return Blank(); } }
        internal static Bitmap 调节曲线 { get { return Blank(); } }
        internal static Bitmap 调节曲线1 { get { return Blank(); } }
        internal static Bitmap RadioButton0 { get { return Blank(); } }
        internal static Bitmap RadioButton1 { get { return Blank(); } }
        internal static Bitmap 选择 { get { return Blank(); } }
        internal static Bitmap 重新检测0 { get { return Blank(); } }
        internal static Bitmap 重新检测1 { get { return Blank(); } }
    }
}

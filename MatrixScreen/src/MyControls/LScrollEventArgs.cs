/*
 * Carries a scrollbar's slider position and the value it displays to Scroll event handlers, as a
 * pair of mutable floats.
 */
using System;

namespace MatrixScreen.MyControls
{
    /// <summary>
    /// Arguments for the Scroll event.
    /// </summary>
    public class LScrollEventArgs : EventArgs
    {
        /// <summary>
        /// Initialize the event args.
        /// </summary>
        public LScrollEventArgs(float sliderPosition, float showPosition)
        {
            // Both values are stored exactly as passed, with no range check or link between them.
            this.SliderPosition = sliderPosition;
            this.ShowPosition = showPosition;
        }

        /// <summary>
        /// The position of the slider.
        /// </summary>
        public float SliderPosition { get; set; }
        /// <summary>
        /// The value showed on the scrollbar
        /// </summary>
        public float ShowPosition { get; set; }

    }
}

using System;

namespace Welvevio.DataRecall.UI
{
    /// <summary>
    /// Carries a virtual keyboard key press: the key's caption and whether Caps or Shift was on.
    /// </summary>
    public class VkEventArgs : EventArgs
    {
        private readonly string _keyText;
        private readonly bool _shift;

        /// <summary>
        /// Creates a new instance of the <see cref="VkEventArgs"/> class.
        /// </summary>
        public VkEventArgs(string keyText, bool shift)
        {
            _keyText = keyText;
            _shift = shift;
        }

        /// <summary>
        /// Gets the caption of the key pressed.
        /// </summary>
        public string KeyText
        {
            get { return _keyText; }
        }

        /// <summary>
        /// Gets whether Caps or Shift was on.
        /// </summary>
        public bool Shift
        {
            get { return _shift; }
        }
    }
}

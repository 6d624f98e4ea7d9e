using System.Drawing;

namespace DRAVOVAN
{
    /// <summary>
    /// The enter button's art is missing: blank placeholder images of the button's size.
    /// </summary>
    internal static class Resource1
    {
        internal static Bitmap enter_enter
        {
            get { return new Bitmap(110, 40); }
        }

        internal static Bitmap enter_leave
        {
            get { return new Bitmap(110, 40); }
        }
    }
}

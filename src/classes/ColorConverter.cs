namespace Scully.classes
{
    /// <summary>
    /// Turns the System.Drawing colours kept in the settings into WPF colours and back, keeping
    /// alpha, red, green and blue as they are.
    /// </summary>
    public static class ColorConverter
    {
        public static System.Windows.Media.Color ToMediaColor(System.Drawing.Color color)
        {
            return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
        }

        public static System.Drawing.Color ToDrawingColor(System.Windows.Media.Color color)
        {
            return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}

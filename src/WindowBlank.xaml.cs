/*
 * A borderless, maximized, non-resizable window that passes activation back to its Owner whenever
 * it loads or gets focus. Owner must be set before the window is shown, because focusOwner
 * dereferences it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Scully;

namespace Scully
{
    public partial class WindowBlank : Window
    {
        public WindowBlank()
        {
            InitializeComponent();
        }
        public void focusOwner()
        {
            this.Owner.Activate();
        }

        private void windowBlank_GotFocus(object sender, RoutedEventArgs e)
        {
            focusOwner();
        }

        private void windowBlank_StateChanged(object sender, EventArgs e)
        {
        }

        private void windowBlank_Loaded(object sender, RoutedEventArgs e)
        {
            // Chrome and sizing are set in code at load time, and then the Owner is activated in
            // front of this window.
            this.BorderThickness = new Thickness(0);
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStyle = WindowStyle.None;
            //focusable must be FALSE for modeless live scrolling to work.
            this.Focusable = false;
            this.WindowState = WindowState.Maximized;

            focusOwner();
        }
    }
}

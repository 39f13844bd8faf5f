/*
 * Shows a popup listing keyboard and mouse shortcuts, styled from the dialog color and infobar
 * font settings and sized to fit the list. Any mouse press, key press or loss of activation closes
 * it after reactivating the owner window. HelpboxItem supplies each row's text and brushes, and
 * FindVisualChildren lets the window restyle every Label in its visual tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Scully.Properties;
using Scully.classes;
using ColorConverter = Scully.classes.ColorConverter;

namespace Scully
{
    public partial class WindowHelp : Window
    {
        Grid grid;
        Label title;
        List<HelpboxItem> items;

        public WindowHelp()
        {
            InitializeComponent();
            title = labelTitleBar;
            grid = HelpGrid;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
            // The order matters: UpdateDimensions needs the items from PopulateShortcuts and the
            // font size set by SetAppearance.
            this.PopulateShortcuts();
            this.SetAppearance();
            this.UpdateDimensions();
        }

        /// <summary>
        /// Walks the tree depth-first, yielding each match before searching its children, so nested
        /// matches are found too. A null start yields nothing, and results are produced lazily as
        /// the caller iterates.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj) 
            where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        private void doClose()
        {
            // The owner is activated before closing so that focus goes back to it.
            this.Owner.Activate();
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            doClose();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            doClose();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            doClose();
        }


        private void PopulateShortcuts()
        {
            // Holds thirteen entries; this list drives both the ListBox contents and the window
            // height.
            items = new List<HelpboxItem> {
                new HelpboxItem() { Shortcut = "F1", Description = "This Window"},
                new HelpboxItem() { Shortcut = "F2", Description = "Insert Date"},
                new HelpboxItem() { Shortcut = "F3", Description = "Insert Time"},
                new HelpboxItem() { Shortcut = "F5", Description = "Increase editor page width"},
                new HelpboxItem() { Shortcut = "F6", Description = "Decrease editor page width"},
                new HelpboxItem() { Shortcut = "F8", Description = "Toggle page bounds display"},
                new HelpboxItem() { Shortcut = "F9", Description = "Toggle info bar"},
                new HelpboxItem() { Shortcut = "F11", Description = "Toggle Full Screen"},
                new HelpboxItem() { Shortcut = "CTRL-Plus", Description = "Increase editor font size"},
                new HelpboxItem() { Shortcut = "CTRL-Minus", Description = "Decrease editor font size"},
                new HelpboxItem() { Shortcut = "CTRL+Mouse-Wheel-Up", Description = "Increase editor font size"},
                new HelpboxItem() { Shortcut = "CTRL+Mouse-Wheel-Dn", Description = "Decrease editor font size"},
                new HelpboxItem() { Shortcut = "MouseMiddleClick", Description = "Reset editor font size"}
            };
            helpListBox.ItemsSource = items;
        }

        public void UpdateDimensions()
        {
            int itemsCount = items.Count;
            int extras = 2;
            // Each row is 1.4 times the font size, and the window adds two extra rows. For
            // example, 13 items at size 12 give rows of 16.8, a window of 252 and a list of 218.4.
            double newHeight = helpListBox.FontSize*1.4;
            this.Height = (itemsCount + extras)*newHeight;
            helpListBox.Height = (itemsCount)*newHeight;
        }

        public void SetAppearance()
        {
            // The window uses the default dialog background setting, while the grid uses the
            // current one.
            this.Background = new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogBgDefault));
            HelpGrid.Background = new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogBg));
            helpListBox.Foreground = new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogFg));
            helpListBox.FontFamily = (System.Windows.Media.FontFamily)this.FindResource("FontBar");
            helpListBox.FontSize = Settings.Default.fontsizeInfobar;

            // This runs from the Loaded handler, so the visual tree exists and the labels can be
            // found.
            var labels = FindVisualChildren<Label>(this);            

            foreach (Label child in labels)
            {
                child.Foreground = new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogEmphasis));
                child.FontFamily = (System.Windows.Media.FontFamily)this.FindResource("FontBar");
                child.FontSize = Settings.Default.fontsizeInfobar;
            }

            // A null background lets the grid's brush show through the list.
            helpListBox.Background = null;
            
        }
    }

   public class HelpboxItem
    {
        public String Shortcut
        {
            get
            {
                // Wraps the stored text, so "F1" reads back as "<F1> ".
                return "<" + shortcut + "> ";
            }
            set
            {
                this.shortcut = value;
            }
        }
        public Brush ShortcutFg
        {
            get
            {
                // A new brush is built from the current setting on every read.
                return new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogEmphasis));
            }
        }


        public Brush DescFg
        {
            get
            {
                return new SolidColorBrush(ColorConverter.ToMediaColor(Settings.Default.brushDialogFg));
            }
        }
        public String Description { get; set; }
        String shortcut;

    }
}

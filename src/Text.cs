/*
 * Holds a string and pushes it into a TextBox when constructed; nothing here copies later TextBox
 * edits back into content.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Scully
{
    public class Text
    {
        private System.Windows.Controls.TextBox textbox;
        public String content;

        public Text(System.Windows.Controls.TextBox textbox_)
        {
            textbox = textbox_;
            // The one-argument form clears the TextBox.
            content = "";
            UpdateContent();
        }

        public Text(System.Windows.Controls.TextBox textbox_, String content_)
        {
            textbox = textbox_;
            content = content_;
            UpdateContent();
        }

        private void UpdateContent()
        {
            textbox.Text = content;
        }
    }
}

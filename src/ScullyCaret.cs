/*
 * Draws a custom caret as a Rectangle on a Canvas laid over the editor TextBox, placing it from
 * the TextBox's character geometry. Insert mode shows a tall bar starting at the character's top;
 * otherwise a thin bar sits at its bottom as an underline. The size comes from the font's line
 * spacing and baseline, scaled by font size and by the screen DPI read once in the constructor.
 * SetCaret must be called before the other members, because they use the stored rectangle.
 */
using System;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Reflection;

namespace Scully
{
    class ScullyCaret
    {
        private System.Windows.Shapes.Rectangle myCaret;
        private Brush caretBrush;
        private System.Windows.Controls.Canvas canvas;
        private bool isInsert;
        private double dpiX, dpiY;

        public ScullyCaret()
        {
            // DpiX and Dpi are non-public static properties of SystemParameters, read through
            // reflection and unboxed as int.
            PropertyInfo propertyX = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static);
            PropertyInfo propertyY = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);
            dpiX = (int)propertyX.GetValue(null, null);
            dpiY = (int)propertyY.GetValue(null, null);
        }

        public void SetCaret(System.Windows.Shapes.Rectangle caret_, TextBox textbox_, Canvas canvas_)
        {
            myCaret = caret_;
            // The rectangle is stored first because ResizeCanvas reads its height.
            ResizeCanvas(canvas_, textbox_);
        }

        public System.Windows.Shapes.Rectangle GetCaret()
        {
            return myCaret;
        }

        public void SetBrush(Brush brush)
        {
            caretBrush = brush;
            myCaret.Fill = caretBrush;
        }

        public Brush GetBrush()
        {
            return caretBrush;
        }

        public void SetInsert(bool insert)
        {
            isInsert = insert;
        }

        public bool GetInsert()
        {
            return isInsert;
        }

        public Vector GetPosition()
        {
            return new Vector(Canvas.GetLeft(myCaret), Canvas.GetTop(myCaret));
        }

        public void UpdatePosition(TextBox textbox)
        {
            Rect rectangle;
            // If either coordinate of the rectangle is infinite, the caret is left where it was on
            // that axis.
            rectangle = textbox.GetRectFromCharacterIndex(textbox.CaretIndex);
            if (!Double.IsInfinity(rectangle.X))
            {
                Canvas.SetLeft(myCaret, rectangle.X);
            }
            if (!Double.IsInfinity(rectangle.Y))
            {
                if (isInsert)
                {
                    Canvas.SetTop(myCaret, rectangle.Top);
                }
                else
                {
                    Canvas.SetTop(myCaret, rectangle.Bottom);
                }
            }
        }

        public Vector GetDimensions()
        {
            return new Vector(myCaret.Width, myCaret.Height);
        }

        public void SetDimensions(TextBox textbox, FontFamily myFont, double fontsize)
        {
            // Converts to WPF's 96-per-inch units: at 96 DPI the scale is 1, and at 144 DPI it is
            // about 0.667.
            double dpiScale = 96 / dpiX;
            double LineSpacing = myFont.LineSpacing * fontsize * dpiScale;
            double Baseline = myFont.Baseline * fontsize * dpiScale;
            // At scale 1, a font with line spacing 1.2 and baseline 0.9 at size 20 gives a line
            // spacing of 24, a height of 4, a width of 11.88, and an offsetY of -4 that lifts the
            // bar onto the line.
            double newHeight = LineSpacing / 6;
            double newWidth = Baseline * 0.66;
            double offsetY = -newHeight;            

            if (isInsert)
            {
                // The offset uses the underline height before it is replaced, so the example above
                // gives an offset of -1 and a height of 30.
                offsetY = -newHeight * 0.25;
                newHeight = LineSpacing * 1.25;
            }

            myCaret.Width = (newWidth);
            myCaret.Height = (newHeight);
            myCaret.Margin = new Thickness(0, offsetY, 0, 0);

            UpdatePosition(textbox);

        }

        public void ResizeCanvas(Canvas canvas_, TextBox textbox_)
        {
            if (canvas_ == null)
            {
                canvas_ = canvas;
            }
            var cTop = Canvas.GetTop(textbox_);
            var cLeft = Canvas.GetLeft(textbox_);
            // The canvas is taller than the TextBox by 1.2 caret heights, so a caret at the bottom
            // of the last line still falls on the canvas.
            double offsetY = GetCaret().Height * 1.2;

            canvas_.Width = textbox_.Width;
            canvas_.Height = textbox_.Height + offsetY;
            canvas_.VerticalAlignment = textbox_.VerticalAlignment;
            canvas_.HorizontalAlignment = textbox_.HorizontalAlignment;
            canvas_.Margin = 
                new Thickness(textbox_.Margin.Left, textbox_.Margin.Top, textbox_.Margin.Right, textbox_.Margin.Bottom);
            Canvas.SetTop(canvas_, cTop);
            Canvas.SetLeft(canvas_, cLeft);
        }

        public void Hide()
        {
            myCaret.Visibility = Visibility.Hidden;
        }

        public void Show()
        {
            myCaret.Visibility = Visibility.Visible;
        }

        public int GetRow(TextBox textbox)
        {
            // The line index is zero-based, so the first line reports 1.
            return textbox.GetLineIndexFromCharacterIndex(textbox.CaretIndex) + 1;
        }

        public int GetColumn(TextBox textbox)
        {
            int rowIndex = textbox.GetLineIndexFromCharacterIndex(textbox.SelectionStart);
            // Uses SelectionStart rather than CaretIndex. The column is the offset from the line's
            // first character, plus one.
            int colIndex = textbox.SelectionStart - textbox.GetCharacterIndexFromLineIndex(rowIndex);
            
            return colIndex+1; //(charindex - charindex of first character of the line);
        }

        public void HideSystemCaret(TextBox textbox)
        {
            // The fully transparent brush leaves the native caret working but invisible, so the
            // custom rectangle is the caret the user sees.
            textbox.CaretBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
        }
    }
}

/*
 * Runs the editor window: the constructor binds fields and fonts, hooks text, selection, size and
 * key events, and binds the file, help, font-size and line commands. Display state lives in
 * Properties.Settings.Default, so key, wheel and reset handlers change a setting first. They then
 * call resizeDimensions, which reapplies colours, fonts, page size, borders and the custom caret
 * from those settings. That method and the insert-key handler do nothing until onLoaded sets
 * is_loaded. Text changes mark pending changes and refresh the counts and the caret-position
 * label, which also carries the changes marker.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

// this namespace is for the blank windows on multiple monitors,
// to fill out non used screen area with 
// transparent windows that let the mouse click through
using WF = System.Windows.Forms;
using Dr = System.Drawing;


namespace Scully
{

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Mirrors the Insert key toggle as read in KeyboardInsertKeyHandling; performInsert reads
        /// it to overwrite rather than insert.
        /// </summary>
        public bool isInsertMode = false;
        /// <summary>
        /// Set by onLoaded just before its closing resize; while false, resizeDimensions and
        /// KeyboardInsertKeyHandling return at once, so early size or key events touch nothing.
        /// </summary>
        private bool is_loaded = false;

        public float page_width = 0.5f;
        public double margin_top = 10, margin_bottom = 10;
        public double infobar_height = 34;

        /// <summary>
        /// Holds the latest count written to the status bar; the character and the word updates
        /// both overwrite it.
        /// </summary>
        int charcount = 0;

        // simple counter for chars & words
        NullSafeStringCounter myCounter = new NullSafeStringCounter();

        /// <summary>
        /// Created in loadPreferences around the text box; resizeDimensions and the F5/F6 keys size
        /// the page through it.
        /// </summary>
        public ScPage page;
        TextBox textbox;
        Grid infobar;
        Grid backdrop;

        // preferences and fonts
        FontFamily canvasFont;
        FontFamily infobarFont;

        public int fontSizeStep_normal = 1;
        public int fontSizeStep_big = 2;

        // changes indicator: * means pending changes
        public Saving save = new Saving();
        /// <summary>
        /// Prefixed to the caret-position label; it stays empty until the first indicator update
        /// sets it to "*" or a space.
        /// </summary>
        string changesIndicator = "";

        /// <summary>
        /// Set up, moved and resized only while the useSystemCaret setting is false.
        /// </summary>
        ScullyCaret sCaret = new ScullyCaret();

        // colors
        public SolidColorBrush brushWindowBg;

        public SolidColorBrush brushCanvasFg;
        public SolidColorBrush brushCanvasBg;

        // canvas highlighting
        public SolidColorBrush brushCanvasHighlight;
        public SolidColorBrush brushCanvasHighlightFg;
        public SolidColorBrush brushCanvasBounds;

        // caret
        public SolidColorBrush brushCaret;

        // infobar
        public SolidColorBrush brushInfobarFg;
        public SolidColorBrush brushInfobarBg;

        public MainWindow()
        {
            InitializeComponent();

            // window title
            string isBeta = "";
            // The title gets " (BETA)" appended, while the status bar below gets only a trailing
            // "b" after the short version.
            if(AppGlobals.appIsBeta)
            { isBeta = " (BETA)"; }
            this.Title = AppGlobals.appNameShort + " " + AppGlobals.appVersion + isBeta ;

            // labels in statusbar
            if (AppGlobals.appIsBeta) { isBeta = "b"; } else { isBeta = ""; }
            this.labelBarVersionInfo.Content = AppGlobals.appNameShort.ToUpper() + " " + AppGlobals.appVersionShort() + isBeta ;

            // Must run before the event hookups below, because it assigns the textbox field they
            // subscribe to.
            loadPreferences();


            // system caret show or hide
            if (Properties.Settings.Default.useSystemCaret == false)
            {
                // The custom caret follows every selection move and is hidden while the text box
                // lacks focus.
                textbox.SelectionChanged += (sender, e) => { this.caret_UpdatePosition(); };
                textbox.LostFocus += (sender, e) => { sCaret.GetCaret().Visibility = Visibility.Hidden; };
                textbox.GotFocus += (sender, e) => { sCaret.GetCaret().Visibility = Visibility.Visible; };
            }

            // Every text change goes through TextChanged and marks pending changes, including text
            // set by a drop or an insert command.
            textbox.TextChanged += (sender, e) => { this.TextChanged(); };

            // setting up, dependencies, bindings, etc.
            this.Loaded += (sender, e) => { this.onLoaded(); };
            this.KeyDown += new KeyEventHandler(MainWindow_KeyDown);

            // Keeps the column, row and line count in the status bar current as the caret moves,
            // whichever caret is in use.
            textbox.SelectionChanged += (sender, e) => { this.bar_updateCaretPosition(); };
            this.SizeChanged += (sender, e) => { resizeDimensions(); };
            // Size-change handlers run in subscription order, so resizeDimensions runs from both
            // this and the previous handler on each size change.
            this.SizeChanged += new SizeChangedEventHandler(MainWindow_Maximize);   // need to resize the objects on maximization
            // The insert mode is re-read before each key and when keyboard focus returns, so a
            // toggle made elsewhere is picked up.
            this.PreviewKeyDown += (sender, e) => { this.KeyboardInsertKeyHandling(); };
            this.GotKeyboardFocus += (sender, e) => { this.KeyboardInsertKeyHandling(); };


            
            

            // Bindings in the window's XAML resolve against this window itself.
            this.DataContext = this;

            // commands: save, save as, open, increase/decrease font size
            
            // SAVE FILE / ctrl S
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Save, (sender, e) =>
            {
                performSave();
            }));
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.Save, new KeyGesture(Key.S, ModifierKeys.Control)));


            // SAVE AS / ctrl shift S
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.SaveAs, (sender, e) =>
            {
                performSaveAs();
            }));
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.SaveAs, new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift)));


            // OPEN FILE / ctrl O
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Open, (sender, e) =>
            {
                performOpen();
            }));
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.Open, new KeyGesture(Key.O, ModifierKeys.Control)));


            // HELP DIALOG / F1
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, (sender, e) =>
            {
                performHelp();
            }));
            this.InputBindings.Add(new KeyBinding(ApplicationCommands.Help, new KeyGesture(Key.F1)));
            

            // FONTSIZE: INCREASE / CTRL +
            this.CommandBindings.Add(new CommandBinding(EditingCommands.IncreaseFontSize, (sender, e) =>
            {
                textFontMainIncrease(fontSizeStep_normal);
            }));
            this.InputBindings.Add(new KeyBinding(EditingCommands.IncreaseFontSize, new KeyGesture(Key.OemPlus, ModifierKeys.Control)));


            // FONTSIZE: DECREASE / CTRL -
            this.CommandBindings.Add(new CommandBinding(EditingCommands.DecreaseFontSize, (sender, e) =>
            {
                textFontMainDecrease(fontSizeStep_normal);
            }));
            this.InputBindings.Add(new KeyBinding(EditingCommands.DecreaseFontSize, new KeyGesture(Key.OemMinus, ModifierKeys.Control)));


            // INSERT HORIZONTAL LINE / CTRL _
            this.CommandBindings.Add(new CommandBinding(EditingCommands.ToggleSubscript, (sender, e) =>
            {
                InsertLineSingle(textbox);
            }));
            // ToggleSubscript only serves as the command that carries the line insertion; its
            // formatting meaning plays no part here.
            this.InputBindings.Add(new KeyBinding(EditingCommands.ToggleSubscript, new KeyGesture(Key.OemMinus, ModifierKeys.Control | ModifierKeys.Shift)));


        }

        /// <summary>
        /// Acts only while Ctrl is held. A negative Delta shrinks the font by one normal step, and
        /// any other Delta, zero included, grows it.
        /// </summary>
        private void Zoom_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // control key check
            if ((Keyboard.Modifiers & ModifierKeys.Control) <= 0) { return; }


            // zoom in/out depending on scrolling wheel direction
            if (e.Delta < 0)
            {   textFontMainDecrease(fontSizeStep_normal);  }
            else
            {   textFontMainIncrease(fontSizeStep_normal);  }
        }

        /// <summary>
        /// Hooked on both the window and its background grid; a middle click sets both font sizes
        /// back to their defaults.
        /// </summary>
        private void MainWindow1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // reset text size with middle button click
            if (e.ChangedButton == MouseButton.Middle)
            {   resetEditorSize();  }

        }

        /// <summary>
        /// Each layout key changes a setting or the page width and then calls resizeDimensions so
        /// the change shows.
        /// </summary>
        private void MainWindow_KeyDown(Object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.F2:
                    InsertTextDate(textbox);
                    break;
                case Key.F3:
                    InsertTextTime(textbox);
                    break;
                case Key.F5:
                    // F5 widens the page by 20 px and F6 narrows it by 20; the page object applies
                    // the change.
                    page.ChangeWidthInPx(20);
                    this.resizeDimensions();
                    break;
                case Key.F6:
                    page.ChangeWidthInPx(-20);
                    this.resizeDimensions();
                    break;
                case Key.F8:
                    Properties.Settings.Default.displayPageBounds = !Properties.Settings.Default.displayPageBounds;
                    this.resizeDimensions();
                    break;
                case Key.F9:
                    Properties.Settings.Default.displayInfoBar = !Properties.Settings.Default.displayInfoBar;
                    resizeDimensions();
                    break;
                case Key.F11:
                    // Entering full screen removes the border before maximizing, resizes, then
                    // covers other monitors with blank windows. Leaving closes those windows
                    // before the border comes back.
                    // Only full screen has no border, so a window maximized by its title bar enters
                    // it too; it is restored first so that maximizing again covers the taskbar.
                    if (this.WindowStyle != WindowStyle.None)
                    {
                    this.WindowStyle = WindowStyle.None;
                    this.WindowState = WindowState.Normal;
                    this.WindowState = WindowState.Maximized;
                    this.resizeDimensions();
                    blankWindowsCreate();
                    }
                    else
                    {
                    // Closes every window this one owns, so an open help window is closed as well.
                    blankWindowsClose();
                    this.WindowState = WindowState.Normal;
                    this.WindowStyle = WindowStyle.SingleBorderWindow;
                    resizeDimensions();
                    }
                    break;
            }
        }

        /// <summary>
        /// Only resets the settings; resizeDimensions then reapplies fonts, page and caret from
        /// them.
        /// </summary>
        private void resetEditorSize()
        {
            Properties.Settings.Default.fontsizeCanvas = Properties.Settings.Default.fontsizeCanvasDefault;
            Properties.Settings.Default.fontsizeInfobar = Properties.Settings.Default.fontsizeInfobarDefault;
            this.resizeDimensions();


        }




        /// <summary>
        /// Binds the fields to the named XAML elements and builds the page, so it must come before
        /// anything uses textbox. FindResource throws if a font resource is not defined.
        /// </summary>
        private void loadPreferences()
        {
            textbox = textCanvas;
            infobar = infoBar;
            backdrop = windowPageBackground;

            page = new ScPage(textbox, this);

            // loading in fonts from preferences
            canvasFont = (FontFamily)this.FindResource("FontText");
            infobarFont = (FontFamily)this.FindResource("FontBar");

            // setting general thickness for border of page
            // 1 equals 1/16 of current font height
            thicknessPageBounds = (Double)TryFindResource("PageBoundsThicknessModifier");
        }

        private void performSave()
        {
            // The changes marker is refreshed only when the save reports success.
            if (save.PerformSave(textbox.Text))
            {   bar_updateChangesIndicator();   }
        }
        private void performSaveAs()
        {
            // The marker is refreshed whatever the save-as outcome.
            save.PerformSaveAs(textbox.Text);
            bar_updateChangesIndicator();
        }
        private void performOpen()
        {
            // Any text change fires TextChanged, which sets pendingChanges; clearing the flag
            // after a successful open keeps the opened file from showing as changed.
            if (save.PerformOpen(textbox))
            {   save.pendingChanges = false;   }
            bar_updateChangesIndicator();
        }

        private void performHelp()
        {
            var helpWindow = new WindowHelp();
            helpWindow.Owner = this;
            // Shown without blocking and owned by this window, so it closes when full screen is
            // left.
            helpWindow.Show();
        }


        private void TextChanged()
        {
            // Counts and the marker are all redrawn on every keystroke or text replacement.
            save.pendingChanges = true;
            bar_updateCharCount();
            bar_updateWordCount();
            bar_updateChangesIndicator();
        }

        private void onLoaded()
        {
            // caret rectangle
            if (Properties.Settings.Default.useSystemCaret == false)
            {
                // The custom caret is wired to its rectangle, text box and canvas, sized from the
                // canvas font, and the system caret is hidden.
                sCaret.SetCaret(rectangleCaret, textbox, canvasCaret);
                sCaret.SetBrush(brushCaret); // no dependency
                sCaret.SetDimensions(textbox, canvasFont, Properties.Settings.Default.fontsizeCanvas); // no dependency
                sCaret.Show();
                sCaret.HideSystemCaret(textbox);
            }

            // setting up infobar contents
            bar_updateCaretPosition();
            bar_updateCharCount();
            bar_updateWordCount();

            // Focus lands in the text box so typing can start at once.
            textbox.Focus();

            is_loaded = true;

            // The first resizeDimensions call that does any work, applying all colours, fonts and
            // sizes now that is_loaded is true.
            resizeDimensions();
        }

        // do something when pressing the insert key, or selecting something in the canvas
        // update caret and selection highlight accordingly
        private void KeyboardInsertKeyHandling()
        {
            // Skipped before loading because the custom caret is not set up yet.
            if (!this.is_loaded)
            {
                return;
            }

            // set insert mode by changing caret
            if (Keyboard.IsKeyToggled(Key.Insert))
            {
                // IsKeyToggled reports the keyboard's Insert toggle state, so the mode follows the
                // key itself rather than a flag kept here.
                sCaret.SetInsert(true);
                    this.isInsertMode = true;
            }
            else
            {
                sCaret.SetInsert(false);
                    this.isInsertMode = false;
            }
            sCaret.SetDimensions(textbox, canvasFont, Properties.Settings.Default.fontsizeCanvas); // insert mode may toggle the font width
        }

        // if maximizing the window, because this results in updated dimensions
        private void MainWindow_Maximize(object sender, SizeChangedEventArgs e)
        {
            // Calls resizeDimensions on any size change, not only on maximizing.
            this.resizeDimensions();
        }

        // file drops via dragging and dropping when hovering
        private void TextCanvas_PreviewDragEnter(object sender, DragEventArgs e)
        {
            // check if files meet our requirements
            bool acceptFile = true;

            // A drag without a file list leaves acceptFile true. One path that fails File.Exists,
            // such as a folder, or that has the extension ".*" rejects the whole drop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, true);

                foreach (string file in files)
                {
                    // check for file existence
                    if (!File.Exists(file))
                    {
                        acceptFile = false;
                        break;
                    }

                    // extension check
                    FileInfo fileinfo = new FileInfo(file);

                    if (fileinfo.Extension == ".*") // skip on wildcard extension
                    {
                        acceptFile = false; // do not accept
                        break;
                    }
                }
            }

            // effects
            if (acceptFile)
            {   e.Effects = DragDropEffects.All;    }
            else
            {   e.Effects = DragDropEffects.None;   }

            // Marking the preview event handled keeps the text box from running its own drag
            // handling; the window also routes PreviewDragOver here.
            e.Handled = true;
        }

        // load the contents of the dropped files
        private void TextCanvas_PreviewDrop(object sender, DragEventArgs e)
        {

            // Each file is read as UTF-8 and replaces the whole text, so with several files only
            // the last one's contents remain. A file that can't be read, e.g. one locked by
            // another program or deleted after the drag check, is skipped.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop, true);

            if (files != null)
            {
                foreach (string file in files)
                {
                    try
                    {
                        string fileContentsUTF8 = File.ReadAllText(file, Encoding.UTF8);
                        textbox.Text = fileContentsUTF8;
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) { }
                }
            }
            e.Handled = true;
        }

        // FUNCTIONS TO INSERT STUFF
        //############################################
        private void performInsert(TextBox textbox_, string insertionString, bool highlightNewText)
        {
            // cache caret position
            int caret_position = textbox_.CaretIndex;

            // deletion handling and highlight selection
            if (isInsertMode == true) // insert mode and no selection
            {
                // In insert mode with no selection, as many characters after the caret as the new
                // text holds are selected so they get overwritten. Inserting 6 chars at index 0 of
                // "abcdefgh" replaces "abcdef".
                if (textbox_.SelectedText.Length < 1)
                {   textbox_.Select(caret_position, insertionString.Length);    } // not supposed to use setsel for this --> use Select instead
            }

            // clear selection
            if (textbox_.SelectedText.Length > 0) // delete selected portions
            {
                // Any selection, whether the user's or the one made above, is deleted before
                // inserting at the cached caret index.
                textbox_.SelectedText = "";
            }

            // inserting stuff, position caret accordingly
            if (highlightNewText == true)
            {
                int count = insertionString.Length;
                // The whole text is reassigned, firing TextChanged once; the new range is then
                // selected so it shows highlighted.
                textbox_.Text = textbox_.Text.Insert(caret_position, insertionString);
                textbox_.Select(caret_position, count); // highlight selection
            }
            else
            {
                // Without highlighting, the caret is placed right after the insertion, for example
                // 11 characters further for a date.
                textbox_.Text = textbox_.Text.Insert(caret_position, insertionString);

                // position caret at the end of the inserted string
                textbox_.CaretIndex = caret_position + insertionString.Length;
            }
        }

        /// <summary>
        /// Builds a run of dashes as long as GetLineLength reports for the caret's line and inserts
        /// it highlighted. In insert mode at a line start the dashes overwrite that line's own
        /// characters; an empty line yields nothing.
        /// </summary>
        private void InsertLineSingle(TextBox textbox_)
        {
            // caret must be placed on a line start for the graphic to work

            // get length of current line
            int lineLength = textbox_.GetLineLength(textbox_.GetLineIndexFromCharacterIndex(textbox_.CaretIndex));

            // create line
            string insertString = "";
            for (int i=0; i < lineLength; i++)
            {   insertString += "-";    }

            performInsert(textbox_, insertString,true);
        }

        private void InsertTextDate(TextBox textbox_)
        {
            // "yyyy-MM-dd" plus the space is always 11 characters.
            string stringToInsert = DateTime.Now.ToString("yyyy-MM-dd") + " ";
            performInsert(textbox_, stringToInsert,false);
        }

        private void InsertTextTime(TextBox textbox_)
        {
            // 24-hour hours and minutes plus a space, always 6 characters.
            string stringToInsert = DateTime.Now.ToString("HH:mm") + " ";
            performInsert(textbox_, stringToInsert,false);
        }

        //
        // FONTSIZE CHANGING
        //

        public void textFontMainIncrease(int step_size)
        {
            // Both sizes grow by the same step with no upper limit; the caret is moved before it
            // is resized to the new font.
            Properties.Settings.Default.fontsizeCanvas += step_size;
            Properties.Settings.Default.fontsizeInfobar += step_size;
            this.resizeDimensions();
            this.caret_UpdatePosition();
            this.resizeCaret();
        }
        public void textFontMainDecrease(int step_size)
        {
            // nothing done if font size is too small
            if (Properties.Settings.Default.fontsizeCanvas > 5)
            {
                // The limit is checked before subtracting, so with step 1 the canvas size stops at
                // 5 (6 becomes 5, then nothing). The status bar size shrinks by the same step
                // while it stays above 0, as a font size of 0 or less throws.
                Properties.Settings.Default.fontsizeCanvas -= step_size;
                if (Properties.Settings.Default.fontsizeInfobar > step_size)
                {   Properties.Settings.Default.fontsizeInfobar -= step_size;   }
                this.resizeDimensions();
                this.caret_UpdatePosition();
                this.resizeCaret();
            }
        }

        double thicknessPageBounds;

        /// <summary>
        /// Reapplies every visual property from the settings and brushes in one pass, so any
        /// setting change needs only this call to show.
        /// </summary>
        private void resizeDimensions()
        {
            if (!is_loaded)
            {   return; }

            // window background no longer resources but given in preferences
            backdrop.Background = brushWindowBg;

            // The bar is 1.2 times its font size tall, e.g. 24 for size 20, and each label gets
            // the font size itself as its height.
            infobar.Background = brushInfobarBg;

            // size updates for the status bar
            infobar.Height = (Properties.Settings.Default.fontsizeInfobar * 1.2);
            // refreshing dimension of in infobar
            foreach (Label label in infobar.Children)
            {
                label.FontSize = Properties.Settings.Default.fontsizeInfobar;
                label.FontFamily = infobarFont;
                label.Height = Properties.Settings.Default.fontsizeInfobar * 1.0;
                label.Foreground = brushInfobarFg;
                label.MinHeight = Properties.Settings.Default.fontsizeInfobar;
            }

            // display or hide infobar
            if(Properties.Settings.Default.displayInfoBar)
            {infobar.Visibility = Visibility.Visible; }
            else { infobar.Visibility = Visibility.Hidden; }

            // page size and bounds
            if (Properties.Settings.Default.displayInfoBar)
            {
                // With the bar shown, the page height is the maximum less 2.5 bar heights, e.g. 60
                // less for a 24-high bar; otherwise the full height is restored.
                page.SetHeight(page.GetMaxHeight() - infobar.Height*2.5);
            }
            else
            {   page.ResetHeight();  }

            page.UpdateDimensions();

            // show or hide page border
            
            if (Properties.Settings.Default.displayPageBounds)
            {
                textbox.BorderBrush = brushCanvasBounds;
                // Only the left and right borders are drawn; a modifier of 2 at font size 16 gives
                // a thickness of 2.
                double thickness = thicknessPageBounds * Properties.Settings.Default.fontsizeCanvas * 1.0 / 16.0;
                textbox.BorderThickness = new Thickness(thickness, 0, thickness, 0);
            }
            else
            {   textbox.BorderThickness = new Thickness(0, 0, 0, 0);    }
            

            // text box properties update
            textbox.FontSize = Properties.Settings.Default.fontsizeCanvas;
            textbox.FontFamily = canvasFont;
            textbox.Foreground = brushCanvasFg;
            textbox.Background = brushCanvasBg;
            textbox.SelectionBrush = brushCanvasHighlight;

            // caret
            if (Properties.Settings.Default.useSystemCaret == false)
            {
                // caret update        
                sCaret.SetDimensions(textbox, canvasFont, Properties.Settings.Default.fontsizeCanvas);
                // The caret canvas follows the resized text box before the caret is placed again.
                sCaret.ResizeCanvas(canvasCaret, textbox);
                this.caret_UpdatePosition();
            }
        }
        /// <summary>
        /// Same caret steps as the end of resizeDimensions but without the is_loaded check, so font
        /// changes resize the caret even when that method returned early.
        /// </summary>
        private void resizeCaret()
        {
            if (Properties.Settings.Default.useSystemCaret == false)
            {
                // caret update        
                sCaret.SetDimensions(textbox, canvasFont, Properties.Settings.Default.fontsizeCanvas);
                sCaret.ResizeCanvas(canvasCaret, textbox);
            }
        }

        private void blankWindowsCreateNew()
        {

        }

        private void blankWindowsCreate()
        {
            // number of screens
            WF.Screen[] screens = WF.Screen.AllScreens;

            // no blank windows for just one screen
            if (screens.Length <= 1) { return; }

            // Screen bounds are in pixels and window positions in device-independent units, so
            // both positions below are converted with the display's scale.
            CompositionTarget display = PresentationSource.FromVisual(this).CompositionTarget;

            // set up a test position that is inside the active screen
            Point insideInPixels = display.TransformToDevice.Transform(new Point(this.Left + 50.0, this.Top + 50.0));
            Dr.Point testPositionInside = new Dr.Point(Convert.ToInt32(insideInPixels.X), Convert.ToInt32(insideInPixels.Y));

            // A point 50 units inside the window's top-left corner identifies its own screen,
            // which is skipped; every other screen gets an owned blank window at its top-left
            // corner.
            for (int i=0;i < screens.Length; i++)
            {
                var screen = screens[i];

                // get screen dimensions
                Dr.Rectangle screenBounds = screen.Bounds;

                // dismiss window creation, when active screen is found
                if (screenBounds.Contains(testPositionInside))
                {
                    continue;
                }

                // create blank window
                var windowBlank = new WindowBlank();
                Point screenCorner = display.TransformFromDevice.Transform(new Point(screenBounds.Left, screenBounds.Top));
                windowBlank.Left = screenCorner.X;
                windowBlank.Top = screenCorner.Y;
                windowBlank.Owner = this;
                windowBlank.AllowsTransparency = true; // apparently, need this to avoid weird left-aligned flashing of the window on creation
                windowBlank.Background = brushWindowBg;
                windowBlank.Show();
            }
        }

        private void blankWindowsClose()
        {
            // Closes all owned windows, not only the blank ones.
            foreach (Window window in this.OwnedWindows)
            {   window.Close();  }
        }

        //
        // UPDATE VISUAL ELEMENTS
        //

        private void caret_UpdatePosition()
        {
            // only active if custom caret and selection highlight is on
            if (Properties.Settings.Default.useSystemCaret) { return; }

            // The custom caret is moved to the text box's current caret index.
            sCaret.UpdatePosition(textbox);
        }
        private void bar_updateChangesIndicator()
        {
            // "*" while changes are pending, otherwise a space so the label keeps its width; the
            // caret label is rebuilt to show it.
            if (save.pendingChanges)  changesIndicator = "*"; else  changesIndicator = " ";
            this.bar_updateCaretPosition();
        }
        /// <summary>
        /// The label shows marker, column, colon, row, "of" and line count, e.g. "*3:12 of 40" for
        /// column 3 on row 12 of 40 lines; the custom caret is then moved.
        /// </summary>
        private void bar_updateCaretPosition()
        {
            // caret info 
            string separator = ":";
            string joinString = "of";


            // caret position
            string caretRow = Convert.ToString(sCaret.GetRow(textbox));
            string caretColumn = Convert.ToString(sCaret.GetColumn(textbox));
            string lineCount = textbox.LineCount.ToString();

            // write the current infos into the string and update the label
            string outputstring = changesIndicator + caretColumn + separator + caretRow + ' ' + joinString + ' ' + lineCount;
            this.labelCaretPosition.Content = outputstring;

            caret_UpdatePosition();
        }
        private void bar_updateCharCount()
        {
            if (countValue == null) return;
            // The "chars" figure excludes space characters but counts tabs and line breaks.
            charcount = myCounter.countCharsWithoutSpaces(textbox.Text);
            countValue.Content = charcount.ToString();
        }

        private void bar_updateWordCount()
        {
            if(countValue == null) { return; }
            // Words are counted as whitespace-separated runs and written to the words label.
            charcount = myCounter.countWords(textbox.Text);
            countWordsValue.Content = charcount.ToString();
        }
    }
}

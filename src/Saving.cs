/*
 * Handles saving and opening plain text through the Win32 file dialogs. The last saved or opened
 * path is kept in activeFilePath so that later saves skip the dialog. PerformSave falls back to
 * PerformSaveAs while no path is set; PerformSaveAs asks for a path and then writes through
 * saveActiveFile. PerformOpen first offers to save when pendingChanges is set, then loads the
 * chosen file into the given TextBox. Files are read and written as UTF-8, and IO or access errors
 * come back as a false return instead of being thrown.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Scully
{
    public class Saving
    {
        private String activeFilePath = null;
        private String filename;
        private String defaultExtension = ".txt";
        private String defaultFilter = "Text |*.txt";
        private String warningTitle = AppGlobals.appNameShort + " Notice";
        private String warningUnsavedChanges = "There are unsaved changes in the file. Save?";
        /// <summary>
        /// Starts true so the unsaved-changes prompt appears until a save succeeds. saveActiveFile
        /// is the one place here that clears it.
        /// </summary>
        public Boolean pendingChanges = true;

        public Boolean PerformSave(String textToSave)
        {
            if (activeFilePath == null)
            {
                // With no path yet, the dialog chooses one; cancelling it makes the whole save
                // return false.
                if (PerformSaveAs(textToSave))
                {
                    return true;
                }
            }
            else if (saveActiveFile(textToSave))
            {
                return true;
            }

            return false;
        }

        public Boolean PerformSaveAs(String textToSave)
        {
            if (saveTextFileDialog() && saveActiveFile(textToSave))
            {
                return true;
            }
            return false;
        }

        public Boolean saveActiveFile(String textToSave)
        {
            if (activeFilePath == null)
            {
                return false;
            }

            try
            {
                // Exception types other than the two caught below are not handled here and
                // propagate to the caller.
                File.WriteAllText(activeFilePath, textToSave, Encoding.UTF8);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }

            // The write is confirmed by checking that the file exists before pendingChanges is
            // cleared.
            if (File.Exists(activeFilePath))
            {
                pendingChanges = false;
                return true;
            }

            return false;
        }

        public Boolean saveTextFileDialog()
        {
            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            if (activeFilePath == null)
            {
                // A first save suggests a timestamped name from getDefaultFilename; later saves
                // suggest the current file's name.
                saveFileDialog1.FileName = Path.GetFileName(getDefaultFilename());
            } else
            {
                saveFileDialog1.FileName = Path.GetFileName(activeFilePath);
            }
                
            saveFileDialog1.DefaultExt = defaultExtension;
            saveFileDialog1.Filter = defaultFilter;

            // ShowDialog returns bool?, so comparing with true treats both false (cancel) and null
            // as no choice.
            if (saveFileDialog1.ShowDialog() == true)
            {
                filename = saveFileDialog1.FileName;
                if (filename == null)
                {
                    return false;
                }
                setActiveFilepath(filename);

                return true;
            }
            return false;

        }

        public Boolean PerformOpen(TextBox textbox)
        {
            var textToSave = textbox.Text;

            if (pendingChanges == true)
            {
                // Yes saves and then opens, No falls through to the plain open below, and Cancel
                // aborts. If the save fails or its dialog is cancelled, the open is abandoned too.
                MessageBoxResult resultUnsavedChanges = MessageBox.Show(warningUnsavedChanges, warningTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
                switch (resultUnsavedChanges)
                {
                    case MessageBoxResult.Cancel:
                        return false;
                    case MessageBoxResult.Yes:
                        if(PerformSave(textToSave))
                        {
                            if(openTextFileDialog(textbox))
                            {
                                return true;
                            }
                        }
                        return false;
                    default:
                        break;
                }
            }

            if (openTextFileDialog(textbox))
            {
                return true;
            }

            return false;
        }

        public Boolean openTextFileDialog(TextBox targetTextBox)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
            openFileDialog1.FileName = "";
            openFileDialog1.DefaultExt = defaultExtension;
            openFileDialog1.Filter = defaultFilter;

            if (openFileDialog1.ShowDialog() == true)
            {
                filename = openFileDialog1.FileName;
                if (filename == null)
                {
                    return false;
                }
                try
                {
                    // The path is adopted only after a successful read, so a failed open leaves
                    // the previous activeFilePath in place.
                    targetTextBox.Text = System.IO.File.ReadAllText(filename, Encoding.UTF8);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return false;
                }
                setActiveFilepath(filename);

                return true;
            }
            return false;

        }

        private String getDefaultFilename()
        {
            return getDateTime(System.DateTime.Now) + AppGlobals.appNameInternal + "_file";
        }

        private String getDateTime(System.DateTime datetime)
        {
            var datetimeDate = datetime.ToString("yyyy-MM-dd");
            var datetimeTime = datetime.ToString("HH-mm-ss");
            var underscore = "_";

            // Produces yyyy-MM-dd_HH-mm-ss_ with 24-hour time and dashes in place of colons, so
            // the result can be used in a file name.
            return datetimeDate + underscore + datetimeTime + underscore;
        }

        private Boolean setActiveFilepath(String filename)
        {
            activeFilePath = filename;
            return true;
        }

        private String getActiveFilepath()
        {
            return activeFilePath;
        }
    }
}

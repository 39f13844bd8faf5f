/*
 * Counts characters and words of a possibly null string for the status bar. Every method returns 0
 * on null, and the word count treats any run of whitespace as one separator.
 */
namespace Scully
{
    class NullSafeStringCounter
    {
        public int countChars(string string_)
        {
            if (string_ == null) { return 0; }
            else { return string_.Length; }
        }

        public int countCharsWithoutSpaces(string string_)
        {
            if (string_ == null) { return 0; }
            else
            {
                string_ = string_.Trim();
                // Only the space character is removed, so tabs and line breaks inside the text
                // still count; the Trim above already dropped all outer whitespace.
                string_ = string_.Replace(" ", "");
                return string_.Length;
            }
        }

        public int countWords(string string_)
        {
            if (string_ == null) { return 0; }

            // string needs to be trimmed, otherwise it is miscalculated
            string_ = string_.Trim();

            int s_length = string_.Length;
            char char_ = '_';
            char char_helper = '_';
            int counter = 0;

            if (s_length > 0)
            {
                counter = 1;
            }

            // Starting from 1, each whitespace char that follows a non-whitespace char adds one.
            // For "a  b" the first space gives 2 and the second adds nothing.
            for (int i=0; i < s_length; i++)
            {
                char_ = string_[i];
                if (i==0)
                {
                    char_helper = char_;
                }

                // if current char is whitespace following a non-whitespace char, increment counter
                if (char.IsWhiteSpace(char_) && !char.IsWhiteSpace(char_helper))
                {
                    counter += 1;
                }
                char_helper = char_;
            }

            return counter;
        }
    }
}

/*
 * Declares three plain data classes for command-line switch parsing, with public fields and no
 * behaviour beyond constructors that set starting values; PostStrings starts as an empty list.
 */
namespace SevenZip.CommandLineParser {
    public class SwitchResult {
        public bool ThereIs;
        public bool WithMinus;
        public System.Collections.ArrayList PostStrings = new System.Collections.ArrayList();
        public int PostCharIndex;
        public SwitchResult() {
            ThereIs = false;
        }
    }

    public class CommandForm {
        public string IDString = "";
        public bool PostStringMode;
        public CommandForm(string idString, bool postStringMode) {
            IDString = idString;
            PostStringMode = postStringMode;
        }
    }

    class CommandSubCharsSet {
        public string Chars = "";
        public bool EmptyAllowed;
    }

}

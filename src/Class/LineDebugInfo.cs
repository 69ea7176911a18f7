/*
 * Holds one line of text with a list of unsigned addresses and a list of inner lines. Both lists
 * start empty and are handed out by reference, so callers fill them in place.
 */
namespace CPSim.Class
{
    using System.Collections.Generic;

    public class LineDebugInfo
    {
        private List<uint> addresses;

        public List<uint> Addresses
        {
            get { return addresses; }
        }
        private string line;
        private List<string> innerLines = new List<string>();

        public string LineText
        {
            get { return line; }
            set { line = value; }
        }

        public LineDebugInfo()
        {
            this.addresses = new List<uint>();
            this.line = string.Empty;         
        }

        public List<string> InnerLines
        {
            get { return innerLines; }
        }
    }
}

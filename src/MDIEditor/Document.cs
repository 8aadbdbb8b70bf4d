/*
 * Plain holder pairing a document's file path with its text.
 */
namespace MDIEditor
{
    public class Document
    {
        public string FilePath { get; set; }
        public string Text { get; set; }

        public Document() { }
    }

}

namespace MDIEditor
{
    /// <summary>
    /// Button images as Base64 PNGs; each is a blank 16x16 placeholder.
    /// </summary>
    public static class DataHelpers
    {
        private const string blank16 = "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAYAAAAf8/9hAAAAEklEQVQ4y2NgGAWjYBSMAggAAAQQAAGFP6pyAAAAAElFTkSuQmCC";

        public static readonly string btnPlay = blank16;
        public static readonly string btnStop = blank16;
        public static readonly string btnExport = blank16;
        public static readonly string btnHistory = blank16;
    }
}

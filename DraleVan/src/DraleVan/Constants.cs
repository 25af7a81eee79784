namespace DraleVan
{
    /// <summary>
    /// Fixed values shared by the engine's classes.
    /// </summary>
    public static class Constants
    {
        //- The language used when no other one is chosen
        public const string DEFAULTLANGUAGE = "en";

        //- At most this many text blocks are kept by the text autosave; the count is stored in one byte
        public const int MAXTEXTBLOCKCOUNTOTSAVE = 50;

        //- Marks a value past the last command or direction; no response uses it
        public const string STRINGREPLACE = "[STRINGREPLACE]";

        //- The number of letters that is enough to name a command or direction ("exa", "nor")
        public const int MINIMUMPARTIALCOMMANDLENGTH = 3;

        //- The text autosave file, kept from one session to the next
        public const string TEXTAUTOSAVEFILENAME = "TextBlocks.dat";
    }
}

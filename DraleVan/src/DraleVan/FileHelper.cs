using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace DraleVan
{
    /// <summary>
    /// A text autosave file is available to preserve the text display
    /// from one session to the next.  To keep people from easily editing that
    /// data, it is stored in binary form.
    /// </summary>
    public class FileHelper
    {
        public FileHelper()
        {}

       /// <summary>
       /// File existence check.
       /// </summary>
       /// <param name="FileName">Full filename of file.</param>
       /// <returns>True if the file exists.</returns>
        public bool DoesFileExists(string FileName)
        {
            bool fileFound = File.Exists(FileName);
            return fileFound;
        }

        /// <summary>
        /// Deletes the last automatically saved text block data.
        /// </summary>
        public void DeleteAutoSaved()
        {
            File.Delete(Constants.TEXTAUTOSAVEFILENAME);
        }

        /// <summary>
        /// Saves the current text blocks to the autosave file.
        /// </summary>
        /// <param name="CurrentTextBlocks">Current text blocks list</param>
        public void SaveCurrentTextBlocks(List<TextBlockItem> CurrentTextBlocks) 
        {
            SetFileByBytes(GetTextBlocksByteArray(CurrentTextBlocks), Constants.TEXTAUTOSAVEFILENAME);
        }

        /// <summary>
        /// Used at program startup to retrieve any previously saved set of text blocks
        /// </summary>
        /// <returns>List of text blocks; with no saved data available this is empty.</returns>
        public List<TextBlockItem> GetSavedTextBlocks()
        {
            byte[] SavedBytes = GetFileBytes(Constants.TEXTAUTOSAVEFILENAME);
            return LoadTextBlocksFromByteArray(SavedBytes);
        }

        /// <summary>
        /// Reads the layout written by GetTextBlocksByteArray: one count byte, then per block a
        /// 4-byte length, one type byte and that many UTF-16 bytes. Any read past the end lands in
        /// the catch and yields an empty list, so partial data never produces a partial list.
        /// </summary>
        private List<TextBlockItem> LoadTextBlocksFromByteArray(byte[] Bytes)
        {
            List<TextBlockItem> Output = new List<TextBlockItem>();
            if (Bytes != null)
            {
                try
                {
                    int Offset = 0;
                    // An empty array throws here and falls to the catch, giving an empty list.
                    byte ListCount = Bytes[Offset];
                    Offset++;

                    // A count of zero or above MAXTEXTBLOCKCOUNTOTSAVE is treated as bad data and
                    // nothing is loaded.
                    if (ListCount > 0 && ListCount < Constants.MAXTEXTBLOCKCOUNTOTSAVE + 1)
                    {
                        for (int i = 0; i < ListCount; i++)
                        {
                            string TextToAdd = string.Empty;
                            TextType TypeToAdd = TextType.Story;

                            // The length counts bytes, not characters: "Hi" is stored as 4, since
                            // Encoding.Unicode uses two bytes per character here.
                            int TextLength = BitConverter.ToInt32(Bytes, Offset);
                            Offset += 4;

                            // The type byte is cast without a range check, so an unknown value
                            // still becomes a TextType.
                            TypeToAdd = (TextType)Bytes[Offset];
                            Offset++;

                            TextToAdd =  Encoding.Unicode.GetString(Bytes, Offset, TextLength);
                            Offset += TextLength;

                            Output.Add(new TextBlockItem(TextToAdd, TypeToAdd));
                        }
                    }
                    else
                    {
                        Output = new List<TextBlockItem> ();
                    }
                }
                catch (Exception)
                {
                    Output = new List<TextBlockItem>();
                }
            }           

            return Output;
        }

        /// <summary>
        /// Produces the layout read by LoadTextBlocksFromByteArray. A null list gives an empty
        /// array, while an empty list or any failure gives null.
        /// </summary>
        private byte[] GetTextBlocksByteArray(List<TextBlockItem> TextBlocks)
        {
            List<byte> ByteList = new List<byte>();
            
            if(TextBlocks != null)
            {            
                try
                {
                    //Don't save too many!
                    if (TextBlocks.Count > Constants.MAXTEXTBLOCKCOUNTOTSAVE)
                    {
                        // Trims the caller's own list, dropping the oldest entries at the front.
                        // With a limit of 50 and 60 blocks, the first 10 are removed and the last
                        // 50 kept.
                        TextBlocks.RemoveRange(0, TextBlocks.Count - Constants.MAXTEXTBLOCKCOUNTOTSAVE);
                    }

                    if (TextBlocks.Count == 0) { return null; }

                    // Convert.ToByte throws above 255, and the catch then returns null, so the
                    // save limit has to stay at 255 or below for the count to fit in one byte.
                    ByteList.Add(Convert.ToByte(TextBlocks.Count));
                    foreach(TextBlockItem i in TextBlocks)
                    {
                        //the basics of this method
                        //1.  First store the number of bytes that make up the text to be saved.
                        //2.  Second, store the knowledge of the Text Type as support for the Text Block operation.
                        //3.  Third, store the associated text.

                        byte[] textBytes = Encoding.Unicode.GetBytes(i.Text);
                        int textCount = textBytes.Count();
                        // BitConverter uses the machine's byte order, and the reader uses the same
                        // call, so both sides have to run on machines with the same order.
                        byte[] textCountBytes = BitConverter.GetBytes(textCount);
                        byte textType = (byte)i.Type;

                        ByteList.AddRange(textCountBytes);
                        ByteList.Add(textType);
                        ByteList.AddRange(textBytes);
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return ByteList.ToArray();
        }

        /// <summary>
        /// Any read failure, including a missing file, is reported as null rather than thrown.
        /// </summary>
        public byte[] GetFileBytes ( string FileName )
        {
            try
            {
                byte[] fileByes = File.ReadAllBytes(FileName);
                return fileByes;
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false on any write failure instead of throwing.
        /// </summary>
        public bool SetFileByBytes ( byte[] Bytes, string Filename )
        {
            bool succeeded = false;

            try
            {
                File.WriteAllBytes(Filename, Bytes);
                succeeded = true;
            }
            catch
            {}

            return succeeded;
        }


        /// <summary>
        /// This method obtains the responses filename for the currently selected language.
        /// </summary>
        /// <param name="LanguageExtension">The two digit extension for the language
        /// gotten from the CultureInfo.CurrentUICulture.TwoLetterISOLanguageName function.</param>
        /// <returns>Returns the string version of the file name</returns>
        public string GetResponsesFileName ( string LanguageExtension )
        {
            // The source name is a fixed prefix with the language code appended directly, with no
            // separator added, so the caller's code has to arrive in the form the files use.
            string SaveFilename = StringLookup.DecodeString(948923576) + LanguageExtension;
            return SaveFilename;
        }


        /// <summary>
        /// Converts the passed in resource name into a byte array.
        /// </summary>
        /// <param name="ResourceName">Name of the resource.</param>
        /// <returns>Byte array version of the resource.</returns>
        public byte[] ResourceToByteArray(string ResourceName)
        {
            byte[] result;
            // This throws if the file is missing, since nothing here catches it.
            using (System.IO.BinaryReader binReader = new System.IO.BinaryReader(System.IO.File.OpenRead(ResourceName)))
            {
                result = binReader.ReadBytes((int)binReader.BaseStream.Length);
            }
            return result;
        }


        /// <summary>
        /// This method loads the current responses.dat file into a dictionary containing a ushort to define the response number,
        /// and a string which is the contents of the response.  This method is used during startup to load responses into memory.
        /// </summary>
        /// <param name="AllMappings">The response mappings definition of the responses file.  This structure
        /// tells us where each response is located in the file.</param>
        /// <returns>Returns a dictionary of the responses.</returns>
        public Dictionary<ushort, string> LoadAllResponsesFromFile(Dictionary<ushort, ResponseMapping> AllMappings)
        {
            Dictionary<ushort, string> ResponseDictionary = new Dictionary<ushort, string> ();

            //Responses file location
            string ResponsesFilename = StringLookup.DecodeString(948923525);

            if (System.IO.File.Exists(ResponsesFilename) == true)
            {
                using (FileStream TextFile = File.OpenRead(ResponsesFilename))
                {
                    foreach (KeyValuePair<ushort, ResponseMapping> responseMap in AllMappings)
                    {
                        byte[] Buffer = new byte[responseMap.Value.GetLength()];
                        TextFile.Seek(responseMap.Value.GetOffset(), System.IO.SeekOrigin.Begin);
                        TextFile.Read(Buffer, 0, responseMap.Value.GetLength());
                        string response = Encoding.Unicode.GetString(Buffer, 0, Buffer.Length);
                        // Add throws on a duplicate key, but AllMappings is itself a dictionary,
                        // so its keys are already unique.
                        ResponseDictionary.Add(responseMap.Key, response);
                        response = null;
                    }
                    TextFile.Close();
                }
            }
            return ResponseDictionary;
        }

        /// <summary>
        /// When called, this method checks for the presence of the local responses.dat file.  If the file does not exist, it
        /// is created by a straight copy of the resource file responses.dat* ( * = language extension.)
        /// </summary>
        /// <param name="ForceOverwrite">If True, this checks forces the file to be overwritten by the current resource version
        /// of the responses.dat file.</param>
        /// <param name="LanguageExtension">The two digit language extension from CultureInfo.CurrentUICulture.TwoLetterISOLanguageName</param>
        /// <returns>Returns true if successful, or false if not.</returns>
        public bool CreateLocalDataFile( bool ForceOverwrite, string LanguageExtension)
        {
         
            bool DidFileCreationSucceed = false;
            
            //set the save filename.            
            string SaveFilename = StringLookup.DecodeString(948923525);
            if (System.IO.File.Exists(SaveFilename) == true)
            {
                //If the file exists already, set return true to begin.
                DidFileCreationSucceed = true;
            }

            if (System.IO.File.Exists(SaveFilename) == false || ForceOverwrite == true)
            {
                //Get the resource source filename for this file
                
                string ResponsesResourceName = StringLookup.DecodeString(948923576) + LanguageExtension;
                
                //get the contents of the local resources file as a byte array, or null when it can't be read.
                byte[] SourceBytes = GetFileBytes(ResponsesResourceName);

                //if the local responses file currently exists and its source was read, delete it so we can create a new one.
                if (System.IO.File.Exists(SaveFilename) == true && SourceBytes != null)
                {
                    // The old file is deleted first because File.Copy without an overwrite flag
                    // throws if the target exists.
                    System.IO.File.Delete(SaveFilename);
                }

                if (SourceBytes != null)
                {
                    try
                    {
                        // Success for a file that did not exist before depends only on this copy.
                        System.IO.File.Copy(ResponsesResourceName, SaveFilename);
                        DidFileCreationSucceed = true;
                    }
                    catch
                    {
                        DidFileCreationSucceed = false;
                    }
                }
                else
                {
                    DidFileCreationSucceed = false;
                }
                SourceBytes = null;
            }

            return DidFileCreationSucceed;
        }
    }
}

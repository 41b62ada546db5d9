/*
 * Saves objects as XML, optionally gzip-compressed, inside an envelope that also records metadata
 * taken from the entry assembly, and reads such files back. It also writes and reads plain text
 * files, clones objects through a temporary XML file, and copies unknown XML elements between
 * objects. The readers look at the start of the file to decide whether to decompress, so a file's
 * format does not need to be known ahead of time. No method throws for the I/O errors it lists:
 * each logs the exception, shows a modal error box and returns a negative code, and 0 means
 * success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using evreVo;
using System.Xml;
using System.Xml.Serialization;

namespace FileUtils
{
    public enum FileOverwriteMode { AskUser, OverwriteExisting, KeepExisting, OverwriteOlder, OverwriteNewer }

    public class FileHandling
    {
        /// <summary>
        /// Holds metadata about the program that wrote a file. Inside FileHandling the name
        /// FileInfo means this nested type and not System.IO.FileInfo, so code here that needs the
        /// IO type must name it in full.
        /// </summary>
        [Serializable()]
        public class FileInfo
        {
            public string Titel;
            public string Description;
            public string Company;
            public string Product;
            public string Copyright;
            public string Trademark;
            public string AssemblyVersion;
            /// <summary>
            /// Set from DateTime.Now.ToString() using the writer's current culture, so the text
            /// format depends on that machine's culture settings and may not parse elsewhere.
            /// </summary>
            public string FileCreated;
        }

        /// <summary>
        /// The root object of every XML file this class writes: the metadata in Info plus the
        /// payload in Data.
        /// </summary>
        [Serializable()]
        public class FileData
        {
            public FileInfo Info;
            /// <summary>
            /// Declared as object, so XmlSerializer writes the payload with an xsi:type. The
            /// payload's runtime type must be among the serializer's extra types on both write and
            /// read, which is why both methods add obj.GetType().
            /// </summary>
            public object Data;

            /// <summary>
            /// On read, XmlAnyElement collects child elements that match no member here, and
            /// writing the object again puts them back into the XML.
            /// </summary>
            [XmlAnyElement]
            public XmlElement[] FutureElements;

            /// <summary>
            /// XmlSerializer needs this parameterless constructor. It also means Info is never
            /// null, so the writer can set its fields at once.
            /// </summary>
            public FileData()
            {
                Info = new FileInfo();
            }
        }

        /// <summary>
        /// Returns 0 on success, or -1 access denied, -2 bad argument, -4 missing directory, -5
        /// path too long, -6 other IO error, -7 security error, -8 unsupported path format. An
        /// existing file is overwritten. Exceptions outside these types, such as
        /// InvalidOperationException from XmlSerializer when the payload cannot be serialized, are
        /// not caught and reach the caller. A null obj causes a NullReferenceException at
        /// obj.GetType(), which is outside the try block.
        /// </summary>
        public static int WriteObjectToFile(object obj, string filename, bool zipFile = false)
        {
            FileData fileData = new FileData();
            // Each attribute lookup is cast and dereferenced directly, so the entry assembly must
            // declare all six attributes. If one is missing, the .Title, .Description and similar
            // accesses throw before the try block is reached.
            fileData.Info.Titel = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTitleAttribute), false)).Title;
            fileData.Info.Description = ((AssemblyDescriptionAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyDescriptionAttribute), false)).Description;
            fileData.Info.Company = ((AssemblyCompanyAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCompanyAttribute), false)).Company;
            fileData.Info.Product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyProductAttribute), false)).Product;
            fileData.Info.Copyright = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyCopyrightAttribute), false)).Copyright;
            fileData.Info.Trademark = ((AssemblyTrademarkAttribute)Attribute.GetCustomAttribute(Assembly.GetEntryAssembly(), typeof(AssemblyTrademarkAttribute), false)).Trademark;
            fileData.Info.AssemblyVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            fileData.Info.FileCreated = DateTime.Now.ToString();

            fileData.Data = obj;

            // Listing obj.GetType() lets the serializer write the concrete payload type into the
            // object-typed Data field. Without it, serializing a custom type fails.
            Type[] extraTypes = { typeof(FileHandling.FileData), typeof(FileInfo), obj.GetType() };

            try
            {
                // This is a plain serializer with no overrides, unlike the readers, which use
                // CreateOverrideSerializer.
                XmlSerializer serializer = new XmlSerializer(fileData.GetType(), extraTypes);

                if (zipFile)
                {
                    // File.Create truncates any existing file. The serializer writes straight into
                    // the GZipStream, and disposing that stream before the file stream writes the
                    // gzip trailer.
                    using (FileStream compressedFilestream = File.Create(filename))
                    {
                        using (GZipStream comprStream = new GZipStream(compressedFilestream, CompressionMode.Compress))
                        {
                            serializer.Serialize(comprStream, fileData);
                        }
                    }
                }
                else
                {
                    // With append set to false the file is replaced. StreamWriter's default
                    // encoding is UTF-8.
                    using (TextWriter writer = new StreamWriter(filename, false))
                    {
                        serializer.Serialize(writer, fileData);
                        writer.Close();
                    }
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -1;
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -2;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (PathTooLongException ptle)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ptle, message);
                ShowErrorMessageBox(ptle, message);
                return -5;
            }
            catch (IOException ioe)
            {
                // DirectoryNotFoundException and PathTooLongException derive from IOException and
                // are caught above, so this handler gets only the remaining IO errors. The order
                // of these catch blocks decides which code a caller sees.
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (System.Security.SecurityException se)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(se, message);
                ShowErrorMessageBox(se, message);
                return -7;
            }
            catch (NotSupportedException nse)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(nse, message);
                ShowErrorMessageBox(nse, message);
                return -8;
            }

            // Reached only if no handler ran. Code -3 is never returned by this method.
            return 0;
        }

        /// <summary>
        /// obj must not be null. Its runtime type tells the serializer which concrete type may
        /// appear in Data, and on success obj is replaced by the deserialized payload. The codes
        /// are 0 on success and -1..-7 on failure.
        /// </summary>
        public static int ReadObjectFromFile(ref object obj, string filename, out FileInfo fileInfo)
        {
            FileData fileData = new FileData();
            // Stays null on every failure path, because it is assigned only after deserialization
            // succeeds.
            fileInfo = null;

            Type[] extraTypes = { typeof(FileHandling.FileData), typeof(FileInfo), obj.GetType() };

            try
            {
                // Readers use the override serializer. The payload type is included in extraTypes
                // so that Data can be rebuilt with its concrete type.
                XmlSerializer serializer = CreateOverrideSerializer(fileData.GetType(), extraTypes);

                using (FileStream checkFs = File.OpenRead(filename))
                {
                    // isPossiblyGZipped puts the stream position back where it was, so both
                    // branches start deserializing from the beginning of the file.
                    if (isPossiblyGZipped(checkFs))
                    {
                        using (GZipStream s = new GZipStream(checkFs, CompressionMode.Decompress))
                        {
                            // A gzip stream with a broken body shows up here as
                            // InvalidDataException, which returns -7. XML that cannot be parsed
                            // comes back as InvalidOperationException, which returns -6.
                            fileData = (FileData)serializer.Deserialize(s);
                        }
                    }
                    else
                    {
                        fileData = (FileData)serializer.Deserialize(checkFs);
                    }
                }

                // Both outputs are assigned only here, after a successful read. If any handler
                // returns, obj keeps the value the caller passed in.
                fileInfo = fileData.Info;
                obj = fileData.Data;
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -1;
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -2;
            }
            catch (FileNotFoundException fnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(fnfe, message);
                ShowErrorMessageBox(fnfe, message);
                return -3;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (IOException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -5;
            }
            catch (InvalidOperationException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (InvalidDataException ide)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ide, message);
                ShowErrorMessageBox(ide, message);
                return -7;
            }

            return 0;
        }

        /// <summary>
        /// Same codes and side effects as the full overload, but the metadata is discarded.
        /// </summary>
        public static int ReadObjectFromFile(ref object obj, string filename)
        {
            return ReadObjectFromFile(ref obj, filename, out FileInfo _);
        }

        /// <summary>
        /// Deserializes the whole envelope but hands back only Info, and reports through isGZipped
        /// which branch was taken. Its return codes match ReadObjectFromFile.
        /// </summary>
        public static int ReadFileInfo(string filename, out FileInfo fileInfo, out bool isGZipped)
        {
            isGZipped = false;
            FileData fileData = new FileData();
            fileInfo = null;

            // No payload type is listed here, unlike ReadObjectFromFile, because the caller
            // supplies no object whose type could be added.
            Type[] extraTypes = { typeof(FileHandling.FileData), typeof(FileInfo) };

            try
            {
                XmlSerializer serializer = CreateOverrideSerializer(fileData.GetType(), extraTypes);

                using (FileStream checkFs = File.OpenRead(filename))
                {
                    if (isPossiblyGZipped(checkFs))
                    {
                        // Set before decompressing, so on a failure return this flag can still be
                        // true while fileInfo is null.
                        isGZipped = true;
                        using (GZipStream s = new GZipStream(checkFs, CompressionMode.Decompress))
                        {
                            fileData = (FileData)serializer.Deserialize(s);
                        }
                    }
                    else
                    {
                        fileData = (FileData)serializer.Deserialize(checkFs);
                    }
                }

                fileInfo = fileData.Info;
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -1;
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -2;
            }
            catch (FileNotFoundException fnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(fnfe, message);
                ShowErrorMessageBox(fnfe, message);
                return -3;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (IOException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -5;
            }
            catch (InvalidOperationException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (InvalidDataException ide)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ide, message);
                ShowErrorMessageBox(ide, message);
                return -7;
            }

            return 0;
        }

        /// <summary>
        /// Deep-copies source by writing it to a temporary XML file and reading it back, so only
        /// what XmlSerializer writes survives the copy. T needs a parameterless constructor both
        /// here and for deserialization. Failures inside the write or read still show their error
        /// boxes.
        /// </summary>
        public static T CloneUsingXML<T>(T source) where T : new()
        {
            // Path.GetTempFileName creates an empty file with a unique name, and WriteObjectToFile
            // then overwrites it.
            string tempFile = Path.GetTempFileName();

            // The return code is ignored. Success is judged only from the object read back below.
            WriteObjectToFile(source, tempFile);

            T dest = new T();
            object obj = dest;

            ReadObjectFromFile(ref obj, tempFile);
            // If the read fails, obj still holds the new T() from above, which passes this check,
            // so the caller gets a default-constructed instance. The else branch runs only when
            // the file's Data is null or has a type other than exactly T; a subclass instance also
            // lands there.
            if (obj != null && obj.GetType() == typeof(T))
            {
                dest = (T)obj;
            }
            else
            {
                dest = default(T);
                DebugLog.WriteLogEntry("Error cloning " + typeof(T).ToString());
            }

            // Deletion errors are only logged, so a failed cleanup never changes the returned
            // clone.
            try
            {
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }
            catch (Exception e)
            {
                DebugLog.WriteLogException(e, "Error deleting temprary file for cloning FaderSaveData: " + tempFile);
            }

            return dest;
        }

        /// <summary>
        /// Builds the serializer the readers use: each type in extraTypes gets an XmlAnyElement
        /// override for a member named FutureObjects. The serializer is created with a blank
        /// XmlRootAttribute and an empty default namespace.
        /// </summary>
        private static XmlSerializer CreateOverrideSerializer(Type type, Type[] extraTypes)
        {
            XmlAnyElementAttribute attrib = new XmlAnyElementAttribute();
            XmlAttributeOverrides overrides = new XmlAttributeOverrides();
            XmlAttributes attribs = new XmlAttributes();
            attribs.XmlAnyElements.Add(attrib);

            foreach (Type t in extraTypes)
            {
                overrides.Add(t, "FutureObjects", attribs);
            }

            XmlRootAttribute root = new XmlRootAttribute();

            return new XmlSerializer(type, overrides, extraTypes, root, "");
        }

        /// <summary>
        /// Gives dest its own copy of source's public FutureElements field, found by name through
        /// reflection so that any two types with such a field can be paired. If either object is
        /// null, either type lacks the field, or the source array is null, dest is left unchanged.
        /// </summary>
        public static void CloneFutureElements(object source, object dest)
        {
            if (source != null && dest != null)
            {
                FieldInfo fiSource = source.GetType().GetField("FutureElements");
                FieldInfo fiDest = dest.GetType().GetField("FutureElements");
                if (fiSource != null && fiDest != null)
                {
                    // The cast assumes the field is declared as XmlElement[] and throws
                    // InvalidCastException otherwise.
                    XmlElement[] futureElements = (XmlElement[])fiSource.GetValue(source);
                    if (futureElements != null)
                    {
                        XmlElement[] destFutureElements = new XmlElement[futureElements.Length];
                        for (int i = 0; i < futureElements.Length; i++)
                        {
                            // XmlNode.Clone makes a deep copy, so later edits to dest's elements
                            // do not affect source. The copies keep source's owner document.
                            destFutureElements[i] = (XmlElement)futureElements[i].Clone();
                        }
                        fiDest.SetValue(dest, destFutureElements);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each entry followed by a line break, including the last one, and replaces any
        /// existing file. Return codes match WriteObjectToFile except that -8 is not used. A null
        /// list throws NullReferenceException, which is not caught.
        /// </summary>
        public static int WriteLinesToTextFile(List<string> lines, string filename)
        {
            try
            {
                // Encoding.Default depends on the runtime and the system settings. It differs from
                // the UTF-8 used by the other writers in this class, so non-ASCII text may not
                // match what ReadFileToString decodes.
                using (TextWriter outFile = new StreamWriter(filename, false, Encoding.Default))
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        outFile.WriteLine(lines[i]);
                    }
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -1;
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -2;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (PathTooLongException ptle)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ptle, message);
                ShowErrorMessageBox(ptle, message);
                return -5;
            }
            catch (IOException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (System.Security.SecurityException se)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(se, message);
                ShowErrorMessageBox(se, message);
                return -7;
            }

            return 0;
        }

        /// <summary>
        /// Reads a whole file as text, decompressing first when the file starts like the gzip
        /// output of this class. text stays empty on failure. Return codes match
        /// ReadObjectFromFile.
        /// </summary>
        public static int ReadFileToString(string filename, out string text, out bool isGZipped)
        {
            isGZipped = false;
            text = string.Empty;
            try
            {
                using (FileStream checkFs = File.OpenRead(filename))
                {
                    if (isPossiblyGZipped(checkFs))
                    {
                        isGZipped = true;
                        using (GZipStream comprStream = new GZipStream(checkFs, CompressionMode.Decompress))
                        {
                            // StreamReader detects a byte order mark and otherwise decodes as
                            // UTF-8, which matches what WriteStringToFile writes.
                            using (StreamReader reader = new StreamReader(comprStream))
                            {
                                text = reader.ReadToEnd();
                            }
                        }
                    }
                    else
                    {
                        using (StreamReader reader = new StreamReader(checkFs))
                        {
                            text = reader.ReadToEnd();
                        }
                    }
                }
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -1;
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -2;
            }
            catch (FileNotFoundException fnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(fnfe, message);
                ShowErrorMessageBox(fnfe, message);
                return -3;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (IOException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -5;
            }
            catch (InvalidOperationException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (InvalidDataException ide)
            {
                string message = "Datei \"" + filename + "\" konnte nicht gelesen werden...!";
                DebugLog.WriteLogException(ide, message);
                ShowErrorMessageBox(ide, message);
                return -7;
            }

            return 0;
        }

        /// <summary>
        /// Writes text as UTF-8, gzip-compressed when zipFile is true, replacing any existing file.
        /// Return codes match WriteObjectToFile.
        /// </summary>
        public static int WriteStringToFile(string filename, string text, bool zipFile = false)
        {
            try
            {
                if (zipFile)
                {
                    using (FileStream compressedFilestream = File.Create(filename))
                    {
                        using (GZipStream comprStream = new GZipStream(compressedFilestream, CompressionMode.Compress))
                        {
                            // Closing the writer also closes the GZipStream and the file stream
                            // beneath it, which writes the gzip trailer. The outer using blocks
                            // then dispose streams that are already closed.
                            using (TextWriter writer = new StreamWriter(comprStream))
                            {
                                writer.Write(text);
                                writer.Close();
                            }
                        }
                    }
                }
                else
                {
                    using (TextWriter writer = new StreamWriter(filename, false))
                    {
                        writer.Write(text);
                        writer.Close();
                    }
                }
            }
            catch (UnauthorizedAccessException uae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(uae, message);
                ShowErrorMessageBox(uae, message);
                return -1;
            }
            catch (ArgumentException ae)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ae, message);
                ShowErrorMessageBox(ae, message);
                return -2;
            }
            catch (DirectoryNotFoundException dnfe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(dnfe, message);
                ShowErrorMessageBox(dnfe, message);
                return -4;
            }
            catch (PathTooLongException ptle)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ptle, message);
                ShowErrorMessageBox(ptle, message);
                return -5;
            }
            catch (IOException ioe)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(ioe, message);
                ShowErrorMessageBox(ioe, message);
                return -6;
            }
            catch (System.Security.SecurityException se)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(se, message);
                ShowErrorMessageBox(se, message);
                return -7;
            }
            catch (NotSupportedException nse)
            {
                string message = "Datei \"" + filename + "\" konnte nicht geschrieben werden...!";
                DebugLog.WriteLogException(nse, message);
                ShowErrorMessageBox(nse, message);
                return -8;
            }

            return 0;
        }

        /// <summary>
        /// Shows a modal dialog and blocks the calling thread until the user clicks OK. Every
        /// handler in this class calls it, so the read and write methods above are suited to code
        /// that runs where a WinForms dialog can be shown. The text includes exc.ToString(), so the
        /// full stack trace is shown.
        /// </summary>
        public static void ShowErrorMessageBox(Exception exc, string message = "Es ist ein Fehler aufgetreten...", string title = "Error")
        {
            // Layout: message, a blank line, the label "Grund:", then the exception text.
            MessageBox.Show(message + Environment.NewLine + Environment.NewLine + "Grund:" + Environment.NewLine + exc.ToString(), title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Removes the nine characters \ / : * ? " &lt; &gt; |, so "a:b?.txt" becomes "ab.txt".
        /// Other characters that file names cannot contain, such as control characters, are kept,
        /// and a null Input throws ArgumentNullException.
        /// </summary>
        public static string CleanFilename(string Input)
        {
            return Regex.Replace(Input, @"[\\/:*?""<>|]", string.Empty);
        }

        /// <summary>
        /// Compares the first eight bytes of the file with the fixed header that the gzip writers
        /// in this class produce. A gzip file with a name field or a nonzero timestamp, as other
        /// gzip tools often write, is therefore treated as not compressed. fs must be seekable.
        /// </summary>
        public static bool isPossiblyGZipped(FileStream fs)
        {
            /*
             * http://www.zlib.org/rfc-gzip.html
             * ID1 = 31 ID2 = 139 CM=8 FLG=0
             */

            // sichert den Originalwert der Position von FileStream
            long tmpPosition = fs.Position;

            byte[] normalGzipHeader = { 0x1f, 0x8b, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x04, 0x00 };
            byte[] skypeGzipHeader = { 0x1f, 0x8b, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x02, 0x00 };

            // Reads from the start of the file whatever the caller's current position, so callers
            // do not have to rewind first.
            fs.Position = 0;

            byte[] bytes = new byte[normalGzipHeader.Length];

            // For a file shorter than the array, Read fills fewer bytes and the rest stay zero.
            fs.Read(bytes, 0, bytes.Length);

            // Starts as true and is cleared at the first byte that does not match, which also ends
            // the loop.
            bool isGZipped = true;

            // XFL (8) and OS (9) depend on the writer's platform (Mono writes 0x00 0x03), so
            // only the bytes before them are compared.
            for (int i = 0; i < 8; i++)
            {
                if (i == 8)
                {
                    // 8 = XFL = Extra flags depending on compression method
                    if (bytes[i] != normalGzipHeader[i] && bytes[i] != skypeGzipHeader[i])
                    {
                        isGZipped = false;
                        break;
                    }
                }
                else if (bytes[i] != normalGzipHeader[i])
                {
                    isGZipped = false;
                    break;
                }
            }

            // setzt den Wert der Position zurück
            fs.Position = tmpPosition;

            // The caller's position has already been restored, so the stream can be handed
            // straight to GZipStream or to the deserializer.
            return isGZipped;
        }
    }
}
